using UnityEngine;

public class MenuManager : MonoBehaviour {
	
	private Animator menuAnim;
	private bool gameStarted = false;
	private bool gamePaused = false;

	//Awake is always called before any Start functions
	void Awake()
	{
		// disable player from moving around at boot
		menuAnim = GetComponent<Animator>();
		// Movement starts disabled and is only enabled again by StartGame.
		GameObject.Find("player").GetComponent<PlayerController>().enabled = false;
	}

	public void StartGame() {

		//enable player movement
		GameObject.Find("player").GetComponent<PlayerController>().enabled = true;

		// initialise game start text
		if (gameStarted == false) {
			// The gameStarted flag keeps the wake-up text from running again when resuming after a
			// pause.
			StartCoroutine(GameObject.Find("player").GetComponent<Player>().startGame());
			gameStarted = true;
		}
		
	}

	public void pauseGame() {

		//disable player movement
		GameObject.Find("player").GetComponent<PlayerController>().enabled = false;
		
		FadeIn();
		// Lets the menu buttons respond again once the menu fades in.
		GetComponent<CanvasGroup>().interactable = true;
	}

	public void FadeOut() {
		menuAnim.SetTrigger("FadeOut");
	}

	public void FadeIn() {
		menuAnim.SetTrigger("FadeIn");
	}

	public void openWebsite() {
		Application.OpenURL ("http://www.pelviria.com");
	}
	
	public void quitGame() {
		Application.Quit ();
	}

	//pause when cancel is pressed
	public void Update() {
		
		// Cancel only pauses; resuming goes through StartGame.
		if (Input.GetButtonDown("Cancel")) {
			pauseGame();
		}
		
	}
	
}

/*
 * Shows timed messages in a UI panel: freezePlayerShowUIAndTypeText stops the player, fades the
 * panel in and starts typing. After doneTyping records the finish time, Update waits the given
 * delay, then fades the panel out, clears the text and lets the player move again.
 */
using UnityEngine;
using UnityEngine.UI; 

public class TextManager : MonoBehaviour {

	private AutoTypeText autoType;
	private GameObject textPanel;
	private Animator anim;
	private PlayerController playerController;
	private Animator playerAnim;

	private bool panelVisible = false;
	private bool isTyping = false;
	private float lastTextTime;
	private float panelHideWaitTime = 3.0f;
	
	// Use this for initialization
	void Start () {

		playerController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
		playerAnim = GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>();

		autoType = GetComponent<AutoTypeText>();
		textPanel = GameObject.Find("TextPanel");
		anim = textPanel.GetComponent<Animator>();

	}

	public void freezePlayerShowUIAndTypeText(string text, float delay) {
	
		panelHideWaitTime = delay;

		// Clearing the walking flags stops the walk animation, since PlayerController no longer
		// updates them while canMove is false.
		playerAnim.SetBool("walking_up", false);
		playerAnim.SetBool("walking_down", false);
		playerAnim.SetBool("walking_right", false);
		playerAnim.SetBool("walking_left", false);
		
		playerController.canMove = false;
		
		showUIAndTypeText(text);
	}

	private void showUIAndTypeText(string text) {

		isTyping = true;
		anim.SetTrigger("FadeIn");
		panelVisible = true;
		autoType.DisplayText(text);
		
	}

	public void doneTyping() {

		isTyping = false;
		lastTextTime = Time.time;

	}

	/// <summary>
	/// For example, with a delay of 3.0 and typing finished at 10.0 s, the panel hides on the first
	/// frame after 13.0 s.
	/// </summary>
	void Update() {

		// when all text is finished, hide the panel and reset the text
		if (panelVisible == true && isTyping == false && Time.time > lastTextTime + panelHideWaitTime) {
			
			if (playerController.canMove == false) {
				playerController.canMove = true;
			}
			
			anim.SetTrigger("FadeOut");
			
			panelVisible = false;
			autoType.ResetText();
			
			GameObject.Find("MainText").GetComponent<Text>().text = string.Empty;
		}
	}

}

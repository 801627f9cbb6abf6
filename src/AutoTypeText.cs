/*
 * Reveals a message one character at a time in the scene's MainText label and tells the
 * TextManager when typing ends. DisplayText starts the TypeText coroutine, OnGUI copies the
 * growing partial string to the label, and pressing Fire in Update stops typing and shows the
 * whole message. Awake needs objects named MainText and TextManager to exist.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class AutoTypeText : MonoBehaviour
{
	public float letterPause = 0.05f;
	public string message = string.Empty;

	private string partialMessage;
    private Text mainText;
    private TextManager textManager;
    
    void Awake()
    {
        mainText = GameObject.Find("MainText").GetComponent<Text>(); 
        textManager = GameObject.Find("TextManager").GetComponent<TextManager>();
    }
    
    public void ResetText()
    {
        message = string.Empty;
        partialMessage = string.Empty;
    }

    public void DisplayText( string theText)
	{
        message = theText;
        partialMessage = string.Empty;
        StartCoroutine(TypeText());
    }

    IEnumerator TypeText()
	{
		foreach (char letter in message.ToCharArray())
		{
			partialMessage += letter;
			// Yields one frame before the letterPause wait, so each letter takes one frame plus
			// letterPause.
			yield return 0;
			yield return new WaitForSeconds(letterPause);
		}
        textManager.doneTyping();
	}

	void OnGUI()
	{
		mainText.text = partialMessage;
	}

    void Update()
    {
        if (Input.GetButtonDown("Fire"))
        {
            StopAllCoroutines();
            partialMessage = message;
            textManager.doneTyping();
        }
    }
}

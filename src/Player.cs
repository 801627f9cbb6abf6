/*
 * Holds the player's pickup state and provides a coroutine that waits 1.5 seconds and then shows
 * the opening wake-up message.
 */
using UnityEngine;
using System.Collections;

public class Player : MonoBehaviour {

	public int foodEaten;
	public bool hasPotion;
	public bool hasMagic;
	
	public IEnumerator startGame() {
		yield return new WaitForSeconds(1.5f);
		GameObject.Find("TextManager").GetComponent<TextManager>().freezePlayerShowUIAndTypeText("*wakes up* Where am I? I was just eating some kibble and now it looks like I've been sent back through time!", 2.0f);
	}
}

/*
 * On player contact, shows a one-second message about the bones and removes the trigger so it only
 * fires once.
 */
using UnityEngine;

public class Skeletons : MonoBehaviour {
	private void OnTriggerEnter2D(Collider2D col2d) {
		if(col2d.gameObject.tag == "Player") {
			GameObject.Find("TextManager").GetComponent<TextManager>().freezePlayerShowUIAndTypeText("The amount of bones and skulls lying on the floor has you slightly concerned.", 1f);
			Destroy(this.gameObject);
		}
	}
}

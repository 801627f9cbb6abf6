/*
 * On player contact, shows a rat warning through TextManager, which freezes the player, then
 * removes the note so it triggers once.
 */
using UnityEngine;

public class MagicNote : MonoBehaviour {
	private void OnTriggerEnter2D(Collider2D col2d) {
		if(col2d.gameObject.tag == "Player") {
			GameObject.Find("TextManager").GetComponent<TextManager>().freezePlayerShowUIAndTypeText("This basement reeks of rats, better get ready to use your magic paws (shift/ctrl button). Dont let the rats touch you!!!", 3.0f);
			Destroy(this.gameObject);
		}
	}
}

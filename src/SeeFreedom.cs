/*
 * On player contact, shows a one-second stairway description through TextManager and removes the
 * trigger so it fires once.
 */
using UnityEngine;

public class SeeFreedom : MonoBehaviour {
	private void OnTriggerEnter2D(Collider2D col2d) {
		if(col2d.gameObject.tag == "Player") {
			GameObject.Find("TextManager").GetComponent<TextManager>().freezePlayerShowUIAndTypeText("Up ahead you see a broken stairway with a dim light at the top.", 1f);
			Destroy(this.gameObject);
		}
	}
}

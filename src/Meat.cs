/*
 * On player contact, shows an eating message for 2 seconds, increments the player's foodEaten
 * counter, and destroys the meat so it counts once.
 */
using UnityEngine;

public class Meat : MonoBehaviour {
	private void OnTriggerEnter2D(Collider2D col2d) {
		if(col2d.gameObject.tag == "Player") {
			GameObject.Find("TextManager").GetComponent<TextManager>().freezePlayerShowUIAndTypeText("You ate the meat so quickly that to an outside observer it would have appeared to vanish instantly.", 2.0f);
			Player player = col2d.gameObject.GetComponent<Player>();
			player.foodEaten ++;
			Destroy(this.gameObject);
		}
	}
}

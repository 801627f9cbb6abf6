/*
 * When the player enters the trigger, plays the pickup sound at 0.8 volume, shows a 3-second
 * message, sets the player's hasPotion flag and removes the bottle.
 */
using UnityEngine;

public class MagicBottle : MonoBehaviour {
	public AudioClip sound;
	private void OnTriggerEnter2D(Collider2D col2d) {
		if(col2d.gameObject.tag == "Player") {
			AudioSource audio = GameObject.Find("sfx").GetComponent<AudioSource>();
			audio.volume = 0.8f;
			audio.PlayOneShot(sound);

			GameObject.Find("TextManager").GetComponent<TextManager>().freezePlayerShowUIAndTypeText("You've picked up a sweet bottle, it appears to be full of magic.", 3.0f);

			Player player = col2d.gameObject.GetComponent<Player>();
			player.hasPotion = true;

			Destroy(this.gameObject);
		}
	}
}

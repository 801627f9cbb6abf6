/*
 * On player contact, shows an eating message, counts the food and removes the full table.
 */
using UnityEngine;

public class Table : MonoBehaviour {
	private void OnTriggerEnter2D(Collider2D col2d) {
		if(col2d.gameObject.tag == "Player") {

			GameObject.Find("TextManager").GetComponent<TextManager>().freezePlayerShowUIAndTypeText("The food appears to have been left several weeks ago, but you still somehow manage to eat it in record speed.", 2.0f);
			
			Player player = col2d.gameObject.GetComponent<Player>();
			player.foodEaten ++;

			Destroy(this.gameObject);
			// Destroy takes effect at frame end, so this still runs and reorders the empty_table
			// sprite.
			GameObject.Find("empty_table").GetComponent<SpriteRenderer>().sortingOrder = 19;
		}
	}
}

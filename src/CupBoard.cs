/*
 * When the player enters the trigger, the cupboard shows a message, adds one to the Player's
 * foodEaten count and destroys itself. It then sets every sprite under empty_cupboard to sorting
 * order 6.
 */
using UnityEngine;

public class CupBoard : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D col2d)
    {
        GameObject colliderGO = col2d.gameObject;

        if (colliderGO.tag == "Player")
        {
            GameObject.Find("TextManager").GetComponent<TextManager>().freezePlayerShowUIAndTypeText("You found some food and drinks in the cupboard, you shamelessly ate it all.", 2.0f);
            Player p = colliderGO.GetComponent<Player>();
            p.foodEaten++;
            // Destroy only takes effect at the end of the frame, so the sprite changes below still
            // run.
            Destroy(gameObject);

            GameObject empty_cupboard = GameObject.Find("empty_cupboard");
            SpriteRenderer[] sr = empty_cupboard.GetComponentsInChildren<SpriteRenderer>();
            for (int i = 0; i < sr.Length; i++)
            {
                sr[i].sortingOrder = 6;
            }
        }
    }
}

/*
 * When the player enters, shows the meal message, adds one to foodEaten, the count FloorCrack
 * compares with 4, and destroys the item so it counts once.
 */
using UnityEngine;

public class KitchenMeat : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D col2d)
    {
        GameObject colliderGO = col2d.gameObject;

        if (colliderGO.tag == "Player")
        {
            GameObject.Find("TextManager").GetComponent<TextManager>().freezePlayerShowUIAndTypeText("The fact that there is no gravy does not deter you from eating a whole turkey.", 2f);
            Player p = colliderGO.GetComponent<Player>();
            p.foodEaten++;
            Destroy(gameObject);
        }
    }
}

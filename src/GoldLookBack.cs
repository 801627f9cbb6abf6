/*
 * Shows a look-back message when the player enters the trigger, then destroys this object so the
 * message shows only once.
 */
using UnityEngine;

public class GoldLookBack : MonoBehaviour {

    void OnTriggerEnter2D(Collider2D col2d)
    {
        GameObject colliderGO = col2d.gameObject;

        if (colliderGO.tag == "Player")
        {
            GameObject.Find("TextManager").GetComponent<TextManager>().freezePlayerShowUIAndTypeText("Before leaving the chamber, you longingly look back at the piles of gold. Captain Kitten would have loved this.", 1.0f);
            Destroy(gameObject);
        }
    }
}

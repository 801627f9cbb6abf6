/*
 * Ends the game when the player enters the trigger: it disables the PlayerController on the object
 * named player, then calls EndGame on the GameEnd object's EndGameManager.
 */
using UnityEngine;

public class LevelExit : MonoBehaviour {

    void OnTriggerEnter2D(Collider2D col2d)
    {
        GameObject colliderGO = col2d.gameObject;

        if (colliderGO.tag == "Player")
        {
            GameObject player = GameObject.Find("player");
            PlayerController pc = player.GetComponent<PlayerController>();
            pc.enabled = false;
            GameObject theEndScreens = GameObject.Find("GameEnd");
            EndGameManager egm  = theEndScreens.GetComponent<EndGameManager>();
            egm.EndGame();
        }
    }
}

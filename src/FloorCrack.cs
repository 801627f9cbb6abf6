/*
 * Controls a warp through a cracked floor based on the player's state. With fewer than four food
 * eaten, or without magic, it only plays a creak and shows a hint. With both, it plays the break
 * sound, fades to black, moves the player and main camera to warpTarget, then fades back.
 */
using UnityEngine;
using System.Collections;

public class FloorCrack : MonoBehaviour
{
    public GameObject player;
    public Transform warpTarget;
    public AudioClip sound_creak;
    public AudioClip sound_break;

    /// <summary>
    /// Unity runs an IEnumerator OnTriggerEnter2D as a coroutine, which lets the warp wait for each
    /// fade to finish.
    /// </summary>
    IEnumerator OnTriggerEnter2D(Collider2D col2d)
    {
        GameObject colliderGO = col2d.gameObject;

        if (colliderGO.tag == "Player")
        {
            AudioSource sfxSrc = GameObject.Find("sfx").GetComponent<AudioSource>();
            Player p = colliderGO.GetComponent<Player>();

            // Example: with foodEaten at 3 the player gets the "heavier" hint whether or not they
            // have magic; at 4 or more, hasMagic is checked.
            if (p.foodEaten >= 4)
            {
                if (p.hasMagic)
                {
                    sfxSrc.volume = 0.8f;
                    sfxSrc.PlayOneShot(sound_break);
                    ScreenFader fader = GameObject.FindGameObjectWithTag("Fader").GetComponent<ScreenFader>();
                    yield return StartCoroutine(fader.FadeToBlack());
                    // Moves the assigned player field, not colliderGO. The camera takes
                    // warpTarget's full position, including z.
                    player.transform.position = warpTarget.position;
                    Camera.main.transform.position = warpTarget.position;
                    yield return StartCoroutine(fader.FadeToClear());
                }
                else
                {
                    sfxSrc.volume = 0.6f;
                    sfxSrc.PlayOneShot(sound_creak);
                    GameObject.Find("TextManager").GetComponent<TextManager>().freezePlayerShowUIAndTypeText("Deep from under the floorboards you hear ominous gnawing sounds. Better find a weapon first.", 2.0f);
                }
            }
            else
            {
                sfxSrc.volume = 0.6f;
                sfxSrc.PlayOneShot(sound_creak);
                GameObject.Find("TextManager").GetComponent<TextManager>().freezePlayerShowUIAndTypeText("The floorboard is severely damaged, if you were heavier you might fall through.", 1.0f);
            }
        }
    }
}

/*
 * Shows one of three messages when the player touches the fireplace, chosen by the Player's
 * hasPotion and hasMagic flags. With the potion but no magic yet, it grants magic, spawns the jolt
 * and flash effects at a fixed world point and plays the magic sound through the shared sfx
 * source.
 */
using UnityEngine;

public class Fire : MonoBehaviour
{
    public GameObject fireJoltEffect;
    public GameObject flashEffect;
    public AudioClip magicSound;

    void OnTriggerEnter2D(Collider2D col2d)
    {
        GameObject colliderGO = col2d.gameObject;

        if (colliderGO.tag == "Player")
        {
            Player p = colliderGO.GetComponent<Player>();
            if (p.hasPotion)
            {
                if (p.hasMagic)
                {
                    GameObject.Find("TextManager").GetComponent<TextManager>().freezePlayerShowUIAndTypeText("You look at the fiery catalyst of your transformation, pretty damn neat!", 2.0f);
                }
                else
                {
                    // Setting hasMagic here sends later touches to the first branch, so the
                    // effects and sound play only once.
                    p.hasMagic = true;
                    Instantiate(fireJoltEffect, new Vector2(33.24f, -2.62f), Quaternion.identity);
                    Instantiate(flashEffect, new Vector2(33.24f, -2.62f), Quaternion.identity);
                    AudioSource sfxSrc = GameObject.Find("sfx").GetComponent<AudioSource>();
                    // The volume is set on the shared source and stays at 0.8 for later one-shots
                    // until another script changes it.
                    sfxSrc.volume = 0.8f;
                    sfxSrc.PlayOneShot(magicSound);
                    GameObject.Find("TextManager").GetComponent<TextManager>().freezePlayerShowUIAndTypeText("You throw the magic potion in the fire, there is a bright flash and you feel your paws surge with magic.", 3.0f);
                }
            }
            else
            {
                GameObject.Find("TextManager").GetComponent<TextManager>().freezePlayerShowUIAndTypeText("Just an ordinary fireplace.... or is it?", 2.0f);
            }
        }
    }
}

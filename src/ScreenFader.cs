using System.Collections;
using UnityEngine;

/// <summary>
/// Sits on the full-screen black overlay tagged "Fader". FloorCrack waits on FadeToBlack before it
/// moves the player, and on FadeToClear after.
/// </summary>
[RequireComponent(typeof(CanvasGroup))]
public class ScreenFader : MonoBehaviour
{
    public float fadeTime = 0.5f;

    private CanvasGroup overlay;

    void Awake()
    {
        overlay = GetComponent<CanvasGroup>();
        // The overlay starts clear.
        overlay.alpha = 0f;
    }

    public IEnumerator FadeToBlack()
    {
        return Fade(1f);
    }

    public IEnumerator FadeToClear()
    {
        return Fade(0f);
    }

    /// <summary>
    /// Changes the opacity a frame at a time and ends only once it stands at the target.
    /// </summary>
    IEnumerator Fade(float targetAlpha)
    {
        while (overlay.alpha != targetAlpha)
        {
            overlay.alpha = Mathf.MoveTowards(overlay.alpha, targetAlpha, Time.deltaTime / fadeTime);
            yield return null;
        }
    }
}

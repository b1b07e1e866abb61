using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Yarn.Unity;

/// <summary>
/// Fades a full-screen Image between clear and black.
/// </summary>
public class FadeController : MonoBehaviour
{
    [SerializeField] Image image;

    [YarnCommand("Fade")]
    public void GoFade(float t)
    {
        // Overlapping calls start independent coroutines that fight over the same image colour.
        StartCoroutine(FadeNFadeOut(t));
    }

    public void GoOnlyFade(float t)
    {
        StartCoroutine(Fade(t));
    }

    IEnumerator FadeNFadeOut(float time)
    {
        float fadeTime = 1;
        float t = 0;
        // Fade length is fixed at one second; the argument sets only how long the screen stays
        // black.
        while (t < fadeTime)
        {
            t = Mathf.Clamp01(t);
            image.color = new Color(0, 0, 0, t / fadeTime);
            // Because the loop exits before drawing t >= 1, alpha may end just below 1 or above 0
            // unless the final frame lands exactly.
            yield return null;
            t += Time.deltaTime;
        }

        yield return new WaitForSeconds(time);

        t = 0;
        while (t < fadeTime)
        {
            t = Mathf.Clamp01(t);
            image.color = new Color(0, 0, 0, 1 - t / fadeTime);
            yield return null;
            t += Time.deltaTime;
        }
    }

    IEnumerator Fade(float time)
    {
        float fadeTime = 1;
        float t = 0;
        while (t < fadeTime)
        {
            t = Mathf.Clamp01(t);
            image.color = new Color(0, 0, 0, t / fadeTime);
            yield return null;
            t += Time.deltaTime;
        }
    }
}

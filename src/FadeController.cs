/*
 * Fades the assigned Image to opaque black over one second. GoFade, which is also the Yarn "Fade"
 * command, holds it black for t seconds and then fades it out over one second, while GoOnlyFade
 * leaves it black. Each call starts its own coroutine.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Yarn.Unity;

public class FadeController : MonoBehaviour
{
    [SerializeField] Image image;

    [YarnCommand("Fade")]
    public void GoFade(float t)
    {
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
        while (t < fadeTime)
        {
            t = Mathf.Clamp01(t);
            image.color = new Color(0, 0, 0, t / fadeTime);
            yield return null;
            t += Time.deltaTime;
        }
        // The loop exits on the first frame where t reaches fadeTime, before alpha is written as
        // 1, so full opacity is set here.
        image.color = new Color(0, 0, 0, 1);

        yield return new WaitForSeconds(time);

        t = 0;
        while (t < fadeTime)
        {
            t = Mathf.Clamp01(t);
            image.color = new Color(0, 0, 0, 1 - t / fadeTime);
            yield return null;
            t += Time.deltaTime;
        }
        // The same applies here: transparency is only exact after this line.
        image.color = new Color(0, 0, 0, 0);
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
        image.color = new Color(0, 0, 0, 1);
    }
}

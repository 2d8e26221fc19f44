/*
 * Fades a CanvasGroup's alpha linearly, frame by frame, from its current value to a target over
 * the given seconds. A new SetAlpha stops any running fade first; zero seconds sets the alpha at
 * once.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(CanvasGroup))]
public class FadeInOut : MonoBehaviour
{
    public void SetAlpha(float alpha, float seconds)
    {
        StopAllCoroutines();
        StartCoroutine(Fade(GetComponent<CanvasGroup>(), alpha, seconds));
    }

    IEnumerator Fade(CanvasGroup group, float alpha, float seconds)
    {
        float from = group.alpha;
        for (float t = 0; t < seconds; t += Time.deltaTime)
        {
            group.alpha = from + (alpha - from) * t / seconds;
            yield return null;
        }
        group.alpha = alpha;
    }
}

using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The dark panel behind a canvas: fades its image in to maxAlpha or out to clear.
/// </summary>
public class FadeControl : MonoBehaviour
{
    public float maxAlpha = 0.6f;

    public void FadeIn(float seconds)
    {
        gameObject.SetActive(true);
        Fade(maxAlpha, seconds);
    }

    public void FadeOut(float seconds)
    {
        Fade(0, seconds);
    }

    public void FadeNow()
    {
        gameObject.SetActive(true);
        SetAlpha(maxAlpha);
    }

    public void FadeOutNow()
    {
        SetAlpha(0);
    }

    private void Fade(float alpha, float seconds)
    {
        StopAllCoroutines();
        // A panel whose canvas is already hidden can't run a coroutine, so it changes at once.
        if (gameObject.activeInHierarchy && seconds > 0)
            StartCoroutine(FadeTo(alpha, seconds));
        else
            SetAlpha(alpha);
    }

    private IEnumerator FadeTo(float alpha, float seconds)
    {
        Image image = GetComponent<Image>();
        float from = image.color.a;
        for (float t = 0; t < seconds; t += Time.deltaTime)
        {
            SetAlpha(Mathf.Lerp(from, alpha, t / seconds));
            yield return null;
        }
        SetAlpha(alpha);
    }

    private void SetAlpha(float alpha)
    {
        Image image = GetComponent<Image>();
        Color color = image.color;
        color.a = alpha;
        image.color = color;
    }
}

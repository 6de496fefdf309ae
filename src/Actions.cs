/*
 * Coroutines that tween position, alpha or scale. Each one advances t from 0 by deltaTime over
 * duration per frame and sets the lerped value; after the loop it sets the target exactly, since t
 * rarely lands on 1.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Coroutines that tween an object over a duration and end exactly at the target.
/// </summary>
public static class Actions
{
    /// <summary>
    /// Moves localPosition along the same sine arc as Obstacle.Jump.
    /// </summary>
    public static IEnumerator JumpTo(Transform transform, Vector3 from, Vector3 to, float duration, float height)
    {
        // With duration 0.5 and 1/30 s frames, about 15 frames run; a zero duration makes t
        // infinite after one frame.
        for (float t = 0f; t < 1; t += Time.deltaTime / duration)
        {
            // The sine term peaks at height when t is 0.5 and is 0 at both ends.
            transform.localPosition = Vector3.Lerp(from, to, t) + Vector3.up * Mathf.Sin(Mathf.PI * t) * height;
            yield return null;
        }
        transform.localPosition = to;
    }

    public static IEnumerator FadeTo(Image image, float alpha, float duration)
    {
        float startAlpha = image.color.a;
        for (float t = 0f; t < 1; t += Time.deltaTime / duration)
        {
            image.color = new Color(image.color.r, image.color.g, image.color.b, Mathf.Lerp(startAlpha, alpha, t));
            yield return null;
        }
        image.color = new Color(image.color.r, image.color.g, image.color.b, alpha);
    }

    public static IEnumerator ZoomTo(GameObject gameObject, Vector3 scale, float duration)
    {
        Vector3 startScale = gameObject.transform.localScale;
        for (float t = 0f; t < 1; t += Time.deltaTime / duration)
        {
            gameObject.transform.localScale = Vector3.Lerp(startScale, scale, t);
            yield return null;
        }
        gameObject.transform.localScale = scale;
    }
}

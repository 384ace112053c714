using UnityEngine;
using System.Collections;

/// <summary>
/// Fades the CanvasGroup on this object in or out after a delay
/// </summary>
[RequireComponent(typeof(CanvasGroup))]
public class FadeOutIn : MonoBehaviour
{
	public float fadeDelay;
	public float fadeDuration = 1f;

	/// <summary>
	/// Moves the alpha to 1 (fade in) or 0 (fade out). A new call replaces a running fade.
	/// </summary>
	public void RunFade(bool fadeIn)
	{
		StopAllCoroutines();
		StartCoroutine(Fade(fadeIn ? 1f : 0f));
	}

	IEnumerator Fade(float targetAlpha)
	{
		if (fadeDelay > 0)
			yield return new WaitForSeconds(fadeDelay);

		CanvasGroup group = GetComponent<CanvasGroup>();
		float startAlpha = group.alpha;
		float startTime = Time.time;
		float percentageComplete;
		while ((percentageComplete = (Time.time - startTime) / fadeDuration) < 1f)
		{
			group.alpha = Mathf.Lerp(startAlpha, targetAlpha, percentageComplete);
			yield return null;
		}
		group.alpha = targetAlpha;
	}
}

/*
 * Popup that opens and closes by scaling a transform between 0 and 1 while it fades a CanvasGroup.
 * Both run over the same duration, each shaped by its own curve. Opening activates the group
 * before animating. Closing deactivates it only after the scale has finished.
 */
using UnityEngine;
using System.Collections;

public class ScaleFadePopup : FMPopup 
{
	public RectTransform scaleTransform;
	public CanvasGroup canvasGroup;
	public float duration;
	public AnimationCurve fadeCurve;
	public AnimationCurve scaleCurve;

	protected override void StartOpenAnimation ()
	{
		base.StartOpenAnimation ();
		StartCoroutine(OpenCoroutine());
	}

	protected override void StartClosingAnimation ()
	{
		base.StartClosingAnimation ();
		StartCoroutine(CloseCoroutine());
	}

	IEnumerator OpenCoroutine ()
	{
		canvasGroup.gameObject.SetActive (true);
		canvasGroup.alpha = 0f;
		// The fade is started, not yielded, so it runs alongside the scale. Only the scale is
		// awaited, and because both share the duration they end at about the same frame.
		StartCoroutine(FadeCoroutine(0f, 1f, duration, canvasGroup));
		yield return ScaleCoroutine(0, 1, duration, scaleTransform);
	}

	IEnumerator CloseCoroutine ()
	{
		canvasGroup.alpha = 1f;
		StartCoroutine(FadeCoroutine(1f, 0f, duration, canvasGroup));
		yield return ScaleCoroutine(1, 0, duration, scaleTransform);
		canvasGroup.gameObject.SetActive (false);
	}

	protected IEnumerator FadeCoroutine (float from, float to, float animDuration, CanvasGroup canvas)
	{
		float k = 0f;
		float currentTime = 0f;
		while (k <= 1) {
			currentTime += Time.deltaTime;
			k = currentTime / animDuration;
			// The curve reshapes progress before the lerp. Mathf.Lerp clamps its parameter, so
			// curve values outside 0..1 cannot overshoot from or to.
			canvas.alpha = Mathf.Lerp(from, to, fadeCurve.Evaluate(k));
			yield return 0;
		}
		canvas.alpha = to;
	}
	
	protected IEnumerator ScaleCoroutine (float from, float to, float animDuration, RectTransform tr)
	{
		float k = 0f;
		float currentTime = 0f;
		while (k <= 1) {
			currentTime += Time.deltaTime;
			k = currentTime / animDuration;
			float v = Mathf.Lerp(from, to, scaleCurve.Evaluate(k));
			tr.localScale = new Vector3(v, v, 1);
			yield return 0;
		}
		// Sets the exact end scale, because the last loop step lerps with k already past 1.
		tr.localScale = new Vector3(to, to, 1);
	}
}

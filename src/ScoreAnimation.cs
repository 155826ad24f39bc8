/*
 * Plays a one-shot intro on Start. It fades out a canvas group over 0.15 s and then hides it,
 * while the score panel moves to scorePosition. When that move ends, the label and value slide by
 * their offsets, and once all movement is done the score's RectMask2D is disabled.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ScoreAnimation : MonoBehaviour
{
	public CanvasGroup canvas;

	public float scoreMoveDuration;

	public AnimationCurve scoreMoveCurve;

	public RectTransform scoreRt;

	public float textSlideDuration;

	public Vector2 labelOffset;

	public RectTransform labelRt;

	public Vector2 valueOffset;

	public RectTransform valueRt;

    public Vector2 scorePosition;

	private void Start()
	{
		Play();
	}

	private void Play()
	{
		StartCoroutine(AnimCoroutine());
	}

	private IEnumerator AnimCoroutine()
	{
		// Both sequences start independently and run in parallel, while this coroutine itself ends
		// after one frame.
		StartCoroutine(LogoAnimCoroutine());
		StartCoroutine(ScoreAnimCoroutine());
		yield return null;
	}

	private IEnumerator LogoAnimCoroutine()
	{
		StartCoroutine(FadeCoroutine(1f, 0f, 0.15f, 0f, canvas));
		yield return new WaitForSeconds(0.15f);
		canvas.gameObject.SetActive(false);
	}

	private IEnumerator ScoreAnimCoroutine()
	{
		StartCoroutine(MoveCoroutine(scoreRt, scoreRt.anchoredPosition, scorePosition, scoreMoveDuration));
		// The label and value slides are delayed by scoreMoveDuration so they begin as the score
		// move ends; the wait below covers both durations.
		StartCoroutine(MoveCoroutine(labelRt, labelRt.anchoredPosition, labelRt.anchoredPosition + labelOffset, textSlideDuration, scoreMoveDuration));
		StartCoroutine(MoveCoroutine(valueRt, valueRt.anchoredPosition, valueRt.anchoredPosition + valueOffset, textSlideDuration, scoreMoveDuration));
		yield return new WaitForSeconds(scoreMoveDuration + textSlideDuration);
		scoreRt.GetComponent<RectMask2D>().enabled = false;
		yield return null;
	}

	protected IEnumerator FadeCoroutine(float from, float to, float animDuration, float delay, CanvasGroup canvas)
	{
		if (delay > 0f)
		{
			yield return new WaitForSeconds(delay);
		}
		float k = 0f;
		float currentTime = 0f;
		while (k <= 1f)
		{
			currentTime += Time.deltaTime;
			k = currentTime / animDuration;
			canvas.alpha = Mathf.Lerp(from, to, k);
			yield return null;
		}
		canvas.alpha = to;
	}

	protected IEnumerator MoveCoroutine(RectTransform rt, Vector2 from, Vector2 to, float animDuration, float delay = 0f)
	{
		if (delay > 0f)
		{
			yield return new WaitForSeconds(delay);
		}
		float k = 0f;
		float currentTime = 0f;
		while (k <= 1f)
		{
			currentTime += Time.deltaTime;
			k = currentTime / animDuration;
			// LerpUnclamped lets the curve overshoot from or to. The line after the loop snaps to
			// the exact target because the last sample may be taken with k above 1.
			rt.anchoredPosition = Vector2.LerpUnclamped(from, to, scoreMoveCurve.Evaluate(k));
			yield return null;
		}
		rt.anchoredPosition = Vector2.Lerp(from, to, 1f);
	}
}

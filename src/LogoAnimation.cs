/*
 * Switches a logo between a circle and a hexagon image by scaling the hexagon, and can run an
 * endless pulse on the circle. Only one transition coroutine runs at a time, because starting one
 * stops the previous one. Switching to the hexagon also stops the pulse and resets the circle's
 * scale.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LogoAnimation : MonoBehaviour
{
	[SerializeField]
	private RectTransform circleRt;

	[SerializeField]
	private RectTransform hexagonRt;

	[SerializeField]
	private AnimationCurve pulseCurve;

	private Coroutine transitCoroutine;

	private Coroutine pulseCoroutine;

	private float duration = 0.2f;

	private float minHexScale = 0.89f;

	public void TransitToHexagon(bool animated = true)
	{
		if (pulseCoroutine != null)
		{
			StopCoroutine(pulseCoroutine);
			circleRt.localScale = Vector3.one;
		}
		if (transitCoroutine != null)
		{
			StopCoroutine(transitCoroutine);
		}
		// Starting from the hexagon's current scale lets an interrupted transition continue from
		// where it stopped; with animated false the duration is 0.
		transitCoroutine = StartCoroutine(ToHexagonCoroutine(hexagonRt.localScale.x, 1f, animated ? duration : 0f));
	}

	public void TransitToCircle(bool animated = true)
	{
		if (transitCoroutine != null)
		{
			StopCoroutine(transitCoroutine);
		}
		// The hexagon shrinks to minHexScale before it is hidden, with the circle already shown
		// behind it.
		transitCoroutine = StartCoroutine(ToCircleCoroutine(hexagonRt.localScale.x, minHexScale, animated ? duration : 0f));
	}

	public void Pulse()
	{
		pulseCoroutine = StartCoroutine(LogoCirclePulse());
	}

	protected IEnumerator ToCircleCoroutine(float from, float to, float animDuration)
	{
		circleRt.gameObject.SetActive(true);
		yield return ScaleCoroutine(hexagonRt, from, to, animDuration);
		hexagonRt.localScale = new Vector3(to, to, to);
		hexagonRt.gameObject.SetActive(false);
	}

	protected IEnumerator ToHexagonCoroutine(float from, float to, float animDuration)
	{
		hexagonRt.gameObject.SetActive(true);
		yield return ScaleCoroutine(hexagonRt, from, to, animDuration);
		hexagonRt.localScale = Vector3.one;
		circleRt.gameObject.SetActive(false);
	}

	/// <summary>
	/// Each cycle waits 1.5 s, grows the circle to 1.02 and then to 1.05 with a 0.3 s pause
	/// between, shrinks it back to 1, clicks this object's ButtonAnimation, then waits 3.5 s.
	/// </summary>
	protected IEnumerator LogoCirclePulse()
	{
		while (true)
		{
			yield return new WaitForSeconds(1.5f);
			yield return ScaleCoroutine(circleRt, 1f, 1.02f, 0.15f);
			yield return new WaitForSeconds(0.3f);
			yield return ScaleCoroutine(circleRt, 1.02f, 1.05f, 0.15f);
			yield return ScaleCoroutine(circleRt, 1.05f, 1f, 0.15f);
			GetComponent<ButtonAnimation>().Click();
			yield return new WaitForSeconds(3.5f);
		}
	}

	protected IEnumerator ScaleCoroutine(RectTransform rt, float from, float to, float animDuration, AnimationCurve curve = null)
	{
		float k = 0f;
		float currentTime = 0f;
		while (k <= 1f)
		{
			currentTime += Time.deltaTime;
			// With animDuration 0 the division gives infinity, so Mathf.Lerp, which clamps k, sets
			// the final scale on the first frame and the loop ends.
			k = currentTime / animDuration;
			float scale = (curve != null) ? curve.Evaluate(k) : Mathf.Lerp(from, to, k);
			rt.localScale = new Vector3(scale, scale, 1f);
			yield return null;
		}
	}
}

/*
 * Scene cover that animates the size of a square rect. FadeIn blocks touches, waits fadeInDelay,
 * shows the rect and shrinks it from 2732 to 651. FadeOut grows it back and then hides it. Each
 * coroutine reports that it is done through the base class notifiers, and SceneLoader acts on
 * these.
 */
using UnityEngine;
using System.Collections;


public class MTenSceneLoadAnim : SceneLoadAnimation
{
	public float duration;
	public float fadeInDelay;
	
	public GameObject touchBlock;
	
	public RectTransform tr;
	readonly int minSize = 651;
	readonly int maxSize = 2732;
	
	public override void FadeIn ()
	{
		StartCoroutine(FadeInCoroutine());
	}
	
	public override void FadeOut ()
	{
		StartCoroutine(FadeOutCoroutine());
	}
	
	IEnumerator FadeInCoroutine ()
	{
		touchBlock.SetActive(true);
		yield return new WaitForSeconds(fadeInDelay);
		tr.gameObject.SetActive(true);
		yield return SizeCoroutine(maxSize, minSize, duration, tr);
		OnFadeInFinished ();
	}
	
	IEnumerator FadeOutCoroutine ()
	{
		yield return SizeCoroutine(minSize, maxSize, duration, tr);
		OnFadeOutFinished ();
		tr.gameObject.SetActive (false);
	}
	
	IEnumerator SizeCoroutine (float from, float to, float animDuration, RectTransform rt)
	{
		float k = 0f;
		float currentTime = 0f;
		// On the last frame k can pass 1. Mathf.Lerp clamps it, and the line after the loop sets
		// the exact end size.
		while (k <= 1) {
			currentTime += Time.deltaTime;
			k = currentTime / animDuration;
			float s = Mathf.Lerp(from, to, k);
			rt.sizeDelta = new Vector2(s, s);
			yield return 0;
		}
		rt.sizeDelta = new Vector2(to, to);
	}
	
	float Ease (float k) 
	{
		return k * k;
	}
}

/*
 * Animates one hexagon's UI rect. Awake records the root's starting size. Appearing grows the
 * object's own rect from zero to that size along appearCurve, and an animated colour change grows
 * an overlay image to that size before the body takes the new colour. Disappearing hands the
 * Hexagon component back to the HexContainer pool. Both animations are coroutines driven by frame
 * time.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HexAnimation : MonoBehaviour
{
	#region Inspector Bindings
	[SerializeField]
	private RectTransform rootRt;
	[SerializeField]
	private RectMask2D mask;
	[SerializeField]
	private Image bodyImg;
	[SerializeField]
	private Image bodyTransit;
	#endregion


	public AnimationCurve appearCurve;

	private Vector2 defSize;

	#region Unity Reflection
	private void Awake(){
		defSize = rootRt.sizeDelta;
	}

	#endregion

	#region Internal
	internal void Appear()
	{		
		StartCoroutine(AppearCoroutine(BoardConfig.appear_DEF_ANIM));
	}

	internal void Disappear()
	{
		Recycle();
	}

	internal void TransitColor(Color to, bool animated)
	{
		if(animated){
			StartCoroutine(TransitNumberCoroutine(bodyImg.color, to, BoardConfig.collect));
		}else{
			bodyImg.color = to;
		}
	}

	IEnumerator TransitNumberCoroutine(Color from, Color to, float duration)
	{
		// Moving to the last sibling index draws this hexagon above its siblings while the overlay
		// grows.
		transform.SetSiblingIndex(transform.parent.childCount-1);

		bodyTransit.rectTransform.sizeDelta = new Vector2(0, 0);

		bodyTransit.color = to;
		bodyTransit.gameObject.SetActive(true);

		float k = 0f;
		float currentTime = 0f;

		while(k <= 1)
		{
			currentTime += Time.deltaTime;
			// k can overshoot 1 on the final frame: with duration 0.15 and 0.16 seconds elapsed, k
			// is about 1.07. Vector2.Lerp clamps this to defSize before the loop exits.
			k = currentTime / duration;

			Vector2 s = Vector2.Lerp(Vector2.zero, defSize, k);
			bodyTransit.rectTransform.sizeDelta = s;

			yield return 0;
		}

		bodyTransit.gameObject.SetActive(false);
		bodyImg.color = to;
	}
	#endregion

	#region Private
	private IEnumerator AppearCoroutine(float duration)
	{
		float k = 0f;
		float currentTime = 0f;

		while(k <= 1)
		{
			currentTime += Time.deltaTime;
			k = currentTime / duration;
			Vector2 s = Vector2.Lerp(Vector2.zero, defSize, appearCurve.Evaluate(k));
			((RectTransform)transform).sizeDelta = s;
			yield return 0;
		}
		((RectTransform)transform).sizeDelta = defSize;
	}
	#endregion

	#region Handlers

	public void Click() {

	}

	private void Recycle() {
		if(HexContainer.Instance != null) {
			HexContainer.Instance.UnUseItem(GetComponent<Hexagon>());
		}
	}
	#endregion
}

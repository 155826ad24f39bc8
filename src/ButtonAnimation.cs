/*
 * Plays click feedback on a UI button. transitImage grows from zero size to the button's own rect
 * size while its color fades from clickColorFrom to clickColorTo over duration seconds, and the
 * optional mask is enabled only while this runs. Click restarts the animation if it is already
 * running.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ButtonAnimation : MonoBehaviour {

    public Image transitImage;
    public RectTransform transitRt;

	public RectMask2D mask;

    private Coroutine animCoroutine;

    private Vector2 size;

    public Color clickColorFrom;
    public Color clickColorTo;

    public float duration;

    void Awake () {
        // The size is read once here, so if the button is resized later the animation still grows
        // to the old size.
        size = this.transform.GetComponent<RectTransform>().rect.size;
    }

    public void Click () {
        if (animCoroutine != null) {
            // Stops the old coroutine so two loops do not drive the same image. The new run resets
            // position, size and color anyway.
            StopCoroutine(animCoroutine);
        }
        
        animCoroutine = StartCoroutine(ClickAnimationCoroutine(duration));
    }

    IEnumerator ClickAnimationCoroutine (float duration) {

		if (mask != null) {
			mask.enabled = true;
		}

        transitRt.anchoredPosition = Vector2.zero;
        transitRt.sizeDelta = Vector2.zero;
        transitImage.color = clickColorFrom;

        transitImage.gameObject.SetActive(true);

        float k = 0;
        float currentTime = 0f;

        // k can pass 1 on the last frame; Lerp clamps it, so that frame draws the full size and
        // the end color. With duration 0.3 and 0.1 s frames, k runs about 0.33, 0.67, 1.0, 1.33,
        // and the loop exits after that last frame.
        while (k <= 1) {
            currentTime += Time.deltaTime;
            k = currentTime / duration;

            transitRt.sizeDelta = Vector2.Lerp (Vector2.zero, size, k);
            transitImage.color = Color.Lerp (clickColorFrom, clickColorTo, k);

            // Waits one frame per step.
            yield return 0;
        }

        transitImage.gameObject.SetActive(false);

		if (mask != null) {
			mask.enabled = false;
		}
    }
}

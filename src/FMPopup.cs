/*
 * Base popup whose Open and Close set the countdown currentShowTime for auto-closing popups and
 * then call virtual animation hooks. Nothing here decrements the countdown.
 */
using UnityEngine;

public class FMPopup : MonoBehaviour {

    public bool IsAutoclosingPopup;
    public float showTime;
    [HideInInspector]
    public float currentShowTime;

    public void Open() {
        if (IsAutoclosingPopup) {
            currentShowTime = showTime;
        }

        StartOpenAnimation();
    }

    public void Close() {
        if (IsAutoclosingPopup) {
            currentShowTime = 0;
        }

        StartClosingAnimation();
    }

    /// <summary>
    /// Does nothing in the base class; subclasses override these hooks to animate.
    /// </summary>
    protected virtual void StartOpenAnimation() {

    }

    protected virtual void StartClosingAnimation() {

    }
}

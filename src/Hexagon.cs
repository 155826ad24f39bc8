/*
 * Draws the block on a cell: it shows Number as text on a theme colour and moves itself with
 * coroutines that interpolate its anchored position over a duration. MoveToMaster eases a merge
 * slide and can hand the block back to HexContainer, ApplyGravity follows gravityCurve for drops,
 * and PlayGameoverAnimation drops the block off screen while it turns. The connection masks hold
 * bit flags 1, 2, 4 and 8 for left, top, right and bottom, and ApplyConnections copies the queued
 * bits into the applied mask.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class Hexagon : MonoBehaviour {
    public int Number;
         
    [SerializeField]
    private Text debugStr;

    [SerializeField]
    private Text pointsText;

    public AnimationCurve gravityCurve;

    private const int defaultBorderSize = 20;
    private const int defaultConnectSize = 45;


    /// <summary>
    /// Fetched in Awake, so Init and every animation call must come after Awake has run.
    /// </summary>
    private HexAnimation anim;
    public int pendingConnectionMask = 0;
    public int connectionMask = 0;

    private void Awake()
    {
        this.anim = this.GetComponent<HexAnimation>();
    }

    public void Init(int number)
    {
        this.pointsText.text = string.Empty;
        this.Number = number;
        this.UpdateView(false);
        this.anim.Appear();
    }

    public void DebugSetIndex(CubeIndex index)
    {
        if (this.debugStr != null)
        {
            this.debugStr.text = index.ToString();
        }
    }

    public void IterateNumber()
    {
        this.Number += 1;
        this.UpdateView(true);
    }

    private void UpdateView(bool animated = false)
    {
        
        // Colours cycle through the theme array by Number modulo its length, so a number past the
        // end reuses the early colours.
        this.anim.TransitColor(ColorTheme.Instance.colors[this.Number % ColorTheme.Instance.colors.Length], animated);
        // Numbers 10 and above use the second text colour.
        if(this.Number < 10) {
            this.pointsText.color = ColorTheme.Instance.textOneToNine;
        }
        else {
            this.pointsText.color = ColorTheme.Instance.textTenPlus;
        }
        this.pointsText.text = this.Number.ToString();
    }

   public void QueueConnectLeft()
    {
        this.pendingConnectionMask += 1;
    }

    public void QueueConnectTop()
    {
        this.pendingConnectionMask += 2;
    }

    public void QueueConnectRight()
    {
        this.pendingConnectionMask += 4;
    }

    public void QueueConnectBottom()
    {
        this.pendingConnectionMask += 8;
    }

    public void ApplyConnections()
    {
        // Copies the queued bits, then clears the queue for the next grouping.
        this.connectionMask = this.pendingConnectionMask;
        ResetPendingConnections();
    }

    private void SetBorderSize(int mask, float value)
    {
    }

    public void ResetPendingConnections()
    {
        this.pendingConnectionMask = 0;
    }

    public void ResetBlockSize()
    {
        this.connectionMask = 0;
    }

    public void InstantResetSquareSize()
    {
        SetBorderSize(15, defaultBorderSize);
        this.transform.localEulerAngles = Vector3.zero;
    }

    public void Disappear()
    {
        this.anim.Disappear();
    }

    public void Click()
    {
        // Moving the block to the last sibling draws it above the other children of its parent.
        this.transform.SetSiblingIndex(this.transform.parent.childCount - 1);
        this.anim.Click();
    }

    public void ApplyGravity(Vector2 to)
    {
        // Slides from wherever the block is now to the cell position over BoardConfig.gravityDrop,
        // shaped by gravityCurve.
        StartCoroutine(this.GravityCoroutine(this.GetComponent<RectTransform>().anchoredPosition, to, BoardConfig.gravityDrop));
    }

    public void MoveToMaster(Vector2 to, bool recycle = true)
    {
        StartCoroutine(this.MoveToMasterCoroutine(this.GetComponent<RectTransform>().anchoredPosition, to, BoardConfig.collect, recycle));
    }

    /// <summary>
    /// k is elapsed time over duration. The loop also runs the first frame past k = 1, where
    /// EaseOutPower(1.2, 2) is 0.96, so the position is set to the exact target afterwards. When
    /// recycle is true, the block goes back to HexContainer on arrival.
    /// </summary>
    private IEnumerator MoveToMasterCoroutine(Vector2 from, Vector2 to, float duration, bool recycle)
    {
        float k = 0;
        float currentTime = 0;

        while (k <= 1)
        {
            currentTime += Time.deltaTime;
            k = currentTime / duration;

            this.GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(from, to, this.EaseOutPower(k, 2));

            yield return 0;
        }

        this.GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(from, to, 1);
        if (recycle)
        {
            HexContainer.Instance.UnUseItem(this);
        }
    }

    private IEnumerator GravityCoroutine(Vector2 from, Vector2 to, float duration)
    {
        float k = 0;
        float currentTime = 0;

        while (k <= 1)
        {
            currentTime += Time.deltaTime;
            k = currentTime / duration;

            this.GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(from, to, this.gravityCurve.Evaluate(k));

            yield return 0;
        }

        this.GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(from, to, 1);
    }

    internal void PlayGameoverAnimation()
    {
        Vector2 from = this.GetComponent<RectTransform>().anchoredPosition;
        Vector2 to = new Vector2(from.x, -1300);
        StartCoroutine(this.GameOverCoroutine(from, to));
    }

    /// <summary>
    /// Waits a random 0.3 to 0.8 seconds, so each block starts at its own time. It then drops to y
    /// -1300 along gravityCurve over 0.5 to 1.5 seconds, turning toward an int angle from -180 to
    /// 179.
    /// </summary>
    IEnumerator GameOverCoroutine(Vector2 from, Vector2 to)
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.3f, 0.8f));

        float duration = UnityEngine.Random.Range(0.5f, 1.5f);
        float angleOffset = UnityEngine.Random.Range(-180, 180);

        float k = 0;
        float currentTime = 0;

        while (k <= 1)
        {
            currentTime += Time.deltaTime;
            k = currentTime / duration;
            

            this.GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(from, to, this.gravityCurve.Evaluate(k));

            this.GetComponent<RectTransform>().localEulerAngles = Vector3.Lerp(Vector3.zero, new Vector3(0, 0, angleOffset), this.EaseInPower(k, 2));

            yield return 0;
        }

        this.GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(from, to, 1);
    }


    private float EaseCube(float k)
    {
        return k * k * k;
    }

    private float EaseCubeOut(float k)
    {
        return -1.0f * (k - 1) * (k - 1) * (k - 1) + 1;
    }

    /// <summary>
    /// Returns 1 - (1 - k)^p for even p and 1 + (k - 1)^p for odd p. Both go from 0 at k = 0 to 1
    /// at k = 1 and slow down near the end; for example, p = 2 gives 0.75 at k = 0.5.
    /// </summary>
    private float EaseOutPower(float k, int p)
    {
        int sign = p % 2 == 0 ? -1 : 1;
        return sign * Mathf.Pow(k - 1, p) + 1;
    }

    /// <summary>
    /// Starts slowly: p = 2 gives 0.25 at k = 0.5, which eases the game-over turn.
    /// </summary>
    private float EaseInPower(float k, int p)
    {
        return Mathf.Pow(k, p);
    }
}

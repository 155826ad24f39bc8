using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the game's points and highest number and plays the game-over sound. It opens openDelay
/// seconds after it is asked to, unless SetNoDelay was called.
/// </summary>
public class GameoverPopup : ScaleFadePopup
{
	public Text titleText;
	public Text pointsText;
	public Text numberText;
	public string timeoutTitle;
	public float openDelay;

	private bool noDelay;

	public void SetTimeoutText()
	{
		titleText.text = timeoutTitle;
	}

	public void SetNoDelay()
	{
		noDelay = true;
	}

	public void SetScore(int points, int number)
	{
		pointsText.text = points.ToString();
		numberText.text = number.ToString();
	}

	protected override void StartOpenAnimation()
	{
		StartCoroutine(DelayedOpenCoroutine());
	}

	IEnumerator DelayedOpenCoroutine()
	{
		if (!noDelay)
		{
			yield return new WaitForSeconds(openDelay);
		}
		AudioManager.Instance.Gameover();
		base.StartOpenAnimation();
	}
}

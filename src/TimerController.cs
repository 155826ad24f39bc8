/*
 * Counts down a 2-second limit per move, shown as a fill image whose colour shifts from from to
 * to, and raises Timeout once time runs out. Counting stops while a popup is open, while the timer
 * is paused, or before StartTimer.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TimerController : MonoBehaviour
{
	public GamePopupManager popupManager;

	public Image timeImage;

	public Color from;

	public Color to;

	public float currentTime;

	private bool isPaused;

	private bool isAnimating;

	private readonly float TIME_FOR_MOVE = 2f;

	private bool isLaunched;

	private bool IsActive
	{
		get
		{
			return !isPaused && isLaunched;
		}
	}

	public event Action Timeout;

	public void StartTimer()
	{
		isLaunched = true;
		currentTime = TIME_FOR_MOVE;
		UpdateView();
	}

	public void ResetCooldown()
	{
		currentTime = TIME_FOR_MOVE;
	}

	public void IsAnimating(bool value)
	{
		isAnimating = value;
	}

	private void Update()
	{
		if (popupManager.AnyPopupOpened())
		{
			return;
		}
		if (IsActive)
		{
			currentTime -= Time.deltaTime;
			UpdateView();
			// Raised on every frame while time stays at or below zero and no animation is running,
			// until ResetCooldown refills it.
			if (currentTime <= 0f && !isAnimating && this.Timeout != null)
			{
				this.Timeout();
			}
		}
	}

	private void UpdateView()
	{
		float timeLeft = Mathf.Clamp01(currentTime / TIME_FOR_MOVE);
		timeImage.fillAmount = timeLeft;
		// The blend uses 1 minus the squared fraction left: with 1 s of 2 left, timeLeft 0.5 gives
		// 0.75 of the way to the end colour.
		timeImage.color = Color.Lerp(from, to, 1f - timeLeft * timeLeft);
	}
}

/*
 * Tracks the highest number reached and the points gathered in the current game, and displays
 * them. It raises CompleteTen at most once per instance, and it writes new records to the hex or
 * regular high scores in GeneralSettings.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Score : MonoBehaviour
{
	[SerializeField]
	private Text numHighScore;

	[SerializeField]
	private Text pointsScore;

	private bool completeActionHandled;

	public int Number { get; private set; }

	public int Points { get; private set; }

	public event Action CompleteTen;

	private void Awake()
	{
		numHighScore.text = GameMod.HexagonMode ? GeneralSettings.HexHighScoreNumber.ToString() : GeneralSettings.HighScoreNumber.ToString();
	}

	public void UpdateScore(int number, int connections)
	{
		if (number > Number)
		{
			Number = number;
		}
		// Each update adds number times connections, so reaching 5 with 3 connections adds 15.
		Points += number * connections;
		pointsScore.text = Points.ToString();
		int highScoreNumber = GameMod.HexagonMode ? GeneralSettings.HexHighScoreNumber : GeneralSettings.HighScoreNumber;
		// Fires only the first time Number is exactly 10, and only if the stored high score for
		// the current mode is below 10.
		if (!completeActionHandled && Number == 10 && highScoreNumber < 10)
		{
			completeActionHandled = true;
			if (this.CompleteTen != null)
			{
				this.CompleteTen();
			}
		}
	}

	/// <summary>
	/// Each stored record is replaced only when it is exceeded, so the number record and the points
	/// record can come from different games.
	/// </summary>
	public void SaveScore()
	{
		if (GameMod.HexagonMode)
		{
			if (GeneralSettings.HexHighScoreNumber < Number)
			{
				GeneralSettings.HexHighScoreNumber = Number;
			}
			if (GeneralSettings.HexHighScorePoints < Points)
			{
				GeneralSettings.HexHighScorePoints = Points;
			}
		}
		else
		{
			if (GeneralSettings.HighScoreNumber < Number)
			{
				GeneralSettings.HighScoreNumber = Number;
			}
			if (GeneralSettings.HighScorePoints < Points)
			{
				GeneralSettings.HighScorePoints = Points;
			}
		}
	}
}

/*
 * Sends Unity Analytics custom events, each routed through one of the two Log overloads, which
 * drop the event when BuildConfig.DISABLE_ANALYTICS is set. Game-over events share one static
 * dictionary that is built on first use and overwritten on every later call.
 */
using System.Collections.Generic;
using UnityEngine.Analytics;

public class AnalyticsManager
{
	private const string scoreKey = "score_number";

	private const string timeKey = "time";

	/// <summary>
	/// Created lazily by Gameover or HexGameover with both keys pre-added, then reused, so each
	/// call overwrites the two entries instead of allocating a new dictionary.
	/// </summary>
	private static Dictionary<string, object> gameOverDict;

	public static void Log(string eventName)
	{
		if (!BuildConfig.DISABLE_ANALYTICS)
		{
			Analytics.CustomEvent(eventName);
		}
	}

	public static void Log(string eventName, Dictionary<string, object> dict)
	{
		if (!BuildConfig.DISABLE_ANALYTICS)
		{
			Analytics.CustomEvent(eventName, dict);
		}
	}

	/// <summary>
	/// This and both gameover methods send through Log, so nothing is sent when DISABLE_ANALYTICS
	/// is set.
	/// </summary>
	public static void GameStarted(bool hexagonMode, bool timeMod)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		string grid = hexagonMode ? "hex" : "square";
		string time = timeMod ? "on" : "off";
		dictionary["grid"] = grid;
		dictionary["time"] = time;
		// For hexagonMode true and timeMod false this gives "hex-off".
		dictionary["modeCombined"] = grid + "-" + time;
		Log("GameStart", dictionary);
	}

	public static void Gameover(int levelId, float time)
	{
		if (gameOverDict == null)
		{
			gameOverDict = new Dictionary<string, object>();
			gameOverDict.Add(scoreKey, null);
			gameOverDict.Add(timeKey, null);
		}
		// The score goes out as text, so levelId 7 is logged as "level7", while time is sent as
		// the raw float.
		gameOverDict[scoreKey] = "level" + levelId;
		gameOverDict[timeKey] = time;
		Log("Gameover", gameOverDict);
	}

	public static void HexGameover(int levelId, float time)
	{
		if (gameOverDict == null)
		{
			gameOverDict = new Dictionary<string, object>();
			gameOverDict.Add(scoreKey, null);
			gameOverDict.Add(timeKey, null);
		}
		gameOverDict[scoreKey] = "level" + levelId;
		gameOverDict[timeKey] = time;
		Log("HexGameover", gameOverDict);
	}

	public static void FsShow()
	{
		Log("InterstitialShow");
	}

	public static void RewardStartShow()
	{
		Log("RewardedVideoStartShow");
	}

	public static void RewardComplete()
	{
		Log("RewardedVideoComplete");
	}

	internal static void NonSkipVideoEnabled()
	{
		Log("NonSkipVideoEnabled");
	}

	public static void NonSkipVideoShow()
	{
		Log("NonSkipVideoShow");
	}
}

/*
 * Static settings stored in PlayerPrefs: high-score numbers and points for a normal and a hex
 * mode, launch counters, and the ads-removed flag. Most properties read or write PlayerPrefs on
 * every access. AdsDisabled instead caches the flag in a static int, and when it is turned on it
 * saves at once and tells AdsManager.
 */
using UnityEngine;

public static class GeneralSettings 
{
	private const string hsNumberKey = "highscoreNumber";
	private const string hsPointsKey = "highscorePoints";
	private const string hsHexNumberKey = "hexHighscoreNumber";
	private const string hsHexPointsKey = "hexHighscorePoints";
	private const string appLaunchCounterKey = "applaunchcounter";
	private const string gameboardLaunchCounterKey = "gblaunchcounter";
	private const string adsKey = "adsRemoved";

	public static bool ShowRevertConfirm = false;

	/// <summary>
	/// Time mode counts as unlocked once either high-score number reaches this; for example, normal
	/// 8 and hex 9 unlocks it.
	/// </summary>
	private static readonly int hsNumToUnlockTimeMode = 9;
	
	public static int HighScoreNumber {
		get { return PlayerPrefs.GetInt (hsNumberKey, 0); }
		set { PlayerPrefs.SetInt (hsNumberKey, value); }
	}

	public static int HexHighScoreNumber {
		get { return PlayerPrefs.GetInt (hsHexNumberKey, 0); }
		set { PlayerPrefs.SetInt (hsHexNumberKey, value); }
	}
	
	public static int HighScorePoints {
		get { return PlayerPrefs.GetInt (hsPointsKey, 0); }
		set { PlayerPrefs.SetInt (hsPointsKey, value); }
	}

	public static int HexHighScorePoints {
		get { return PlayerPrefs.GetInt (hsHexPointsKey, 0); }
		set { PlayerPrefs.SetInt (hsHexPointsKey, value); }
	}

	public static int GameboardLaunchCounter {
		get { return PlayerPrefs.GetInt (gameboardLaunchCounterKey, 0); }
		set { PlayerPrefs.SetInt (gameboardLaunchCounterKey, value); }
	}

	public static int AppLaunchCounter {
		get { return PlayerPrefs.GetInt (appLaunchCounterKey, 0); }
		set { PlayerPrefs.SetInt (appLaunchCounterKey, value); }
	}
	
	public static bool IsFirstRun {
		// True only while the counter is exactly 1; both 0 and 2 give false.
		get { return GameboardLaunchCounter == 1; }
	}

	public static bool IsTimeModeUnlocked {
		get {
			return (HighScoreNumber >= hsNumToUnlockTimeMode || HexHighScoreNumber >= hsNumToUnlockTimeMode);
		}
	}

	/// <summary>
	/// A value of -1 means not read yet; the first get loads it from prefs into 0 or 1.
	/// </summary>
	private static int adsDisabled = -1;
	public static bool AdsDisabled {
		get {
			if (adsDisabled == -1) {
				adsDisabled = AdsDisabledPrefs ? 1 : 0;
			}
			return adsDisabled == 1;
		}
		set {
			// Only a change to true does anything. Assigning false, or true when it is already
			// true, leaves the cache, the prefs and AdsManager untouched.
			if (value != (adsDisabled == 1) && value) {
				adsDisabled = value ? 1 : 0;
				AdsDisabledPrefs = value;
				AdsManager.Instance.DisableAds ();
			}
		}
	}
	private static bool AdsDisabledPrefs {
		get { return PlayerPrefs.GetInt (adsKey, 0) == 1; }
		set {
			PlayerPrefs.SetInt (adsKey, value ? 1 : 0);
			// Flushes to disk right away, so the flag is kept even if the app is killed rather
			// than quit normally.
			PlayerPrefs.Save ();
		}
	}
	public static void AppLaunchIterate() {
		int counter = AppLaunchCounter;
		counter++;
		AppLaunchCounter = counter;
	}
}

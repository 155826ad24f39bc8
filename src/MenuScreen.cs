/*
 * Main menu controller that sets up the sound, remove-ads and time-mode buttons from saved
 * settings and handles the Escape key. It starts a game in the scene that matches
 * GameMod.HexagonMode. The two play handlers differ only in the time-attack flag they set before
 * logging GameStart and loading the scene. Logo clicks flip the hexagon mode.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuScreen : MonoBehaviour
{
	[SerializeField]
	private GameObject timeModeLockButtonContent;

	[SerializeField]
	private Button timeModePlayButton;

	[SerializeField]
	private Toggle soundToggle;

	[SerializeField]
	private GameObject adsButton;

	[SerializeField]
	private GameObject rateButton;

	[SerializeField]
	private MenuPopupManager popupManager;

	[SerializeField]
	private GameMod gameMod;

	[SerializeField]
	private SceneLoader sceneLoader;

	private void Awake()
	{
		sceneLoader.SceneLoaded += OnSceneLoaded;
		// The toggle stands for mute, so it is on when sound is disabled; OnSoundToggleClick
		// inverts it back.
		soundToggle.isOn = !AudioManager.Instance.SoundEnabled;
		// When ads are already removed or in-app purchases are off, the remove-ads button is
		// replaced by the rate button.
		if (GeneralSettings.AdsDisabled || BuildConfig.INAPP_OFF)
		{
			DisableRemoveAdsButton();
		}
		if (GeneralSettings.IsTimeModeUnlocked)
		{
			UnlockTimeMode();
		}
	}

	private void OnEnable()
	{
		// Subscribed on enable and removed on disable, so a purchase completed while the menu is
		// inactive does not reach OnAdsRemoved.
		InAppPurchases.Instance.AdsRemoved += OnAdsRemoved;
	}

	private void OnDisable()
	{
		InAppPurchases.Instance.AdsRemoved -= OnAdsRemoved;
	}

	private void OnAdsRemoved()
	{
		DisableRemoveAdsButton();
		popupManager.OpenAdsRemoved();
	}

	private void DisableRemoveAdsButton()
	{
		adsButton.SetActive(false);
		rateButton.SetActive(true);
	}

	private void UnlockTimeMode()
	{
		timeModePlayButton.interactable = true;
		timeModeLockButtonContent.SetActive(false);
	}

	private void OnSceneLoaded()
	{
	}

	private void Update()
	{
		// Escape closes the active popup when one is open, and quits the application only when
		// none is.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (popupManager.AnyPopupOpen())
			{
				popupManager.CloseActive();
			}
			else
			{
				Application.Quit();
			}
		}
	}

	public void OnPlayClick()
	{
		AudioManager.Instance.Button();
		// IsTimeAttack is set before GameStarted so that the logged time value matches the mode
		// being started.
		GameMod.IsTimeAttack = false;
		AnalyticsManager.GameStarted(GameMod.HexagonMode, GameMod.IsTimeAttack);
		if (GameMod.HexagonMode)
		{
			sceneLoader.LoadScene(SceneLoader.hexgame);
		}
		else
		{
			sceneLoader.LoadScene(SceneLoader.blockgame);
		}
	}

	public void OnPlayTimedClick()
	{
		AudioManager.Instance.Button();
		GameMod.IsTimeAttack = true;
		AnalyticsManager.GameStarted(GameMod.HexagonMode, GameMod.IsTimeAttack);
		if (GameMod.HexagonMode)
		{
			sceneLoader.LoadScene(SceneLoader.hexgame);
		}
		else
		{
			sceneLoader.LoadScene(SceneLoader.blockgame);
		}
	}

	public void OnHelpClick()
	{
		AudioManager.Instance.Button();
		popupManager.OpenHelp();
		AnalyticsManager.Log("HelpMenu");
	}

	public void OnMoreAppsClick()
	{
		AudioManager.Instance.Button();
		SystemUtils.OpenDeveloperPage();
		AnalyticsManager.Log("MoreApps");
	}

	public void OnRateClick()
	{
		AudioManager.Instance.Button();
		SystemUtils.OpenAppRate();
		AnalyticsManager.Log("RateMenu");
	}

	public void OnRemoveAdsClick()
	{
		AudioManager.Instance.Button();
		InAppPurchases.Instance.BuyNoAds();
		AnalyticsManager.Log("RemoveAdsMenu");
	}

	public void OnLogoClick()
	{
		// The flag is flipped first, and its new value picks which gameMod method runs.
		GameMod.HexagonMode = !GameMod.HexagonMode;
		if (GameMod.HexagonMode)
		{
			gameMod.EnableHexagonMode();
		}
		else
		{
			gameMod.DisableHexagonMode();
		}
		ButtonSound();
	}

	public void OnSoundToggleClick(bool isOff)
	{
		AudioManager.Instance.SoundEnabled = !isOff;
		AudioManager.Instance.Button();
	}

	public void ButtonSound()
	{
		AudioManager.Instance.Button();
	}
}

/*
 * Runs the hex game scene. It counts the launch, starts the timer once the scene loader reports
 * loading done, builds the board, and wires the board's game-over and complete-ten events to
 * popups. Escape closes the active closeable popup, or opens the menu when no uncloseable popup is
 * up. Button handlers play the click sound before acting. Elapsed play time is summed each frame
 * for the game-over analytics call.
 */
using UnityEngine;
using UnityEngine.UI;

public class HexGameScreen : MonoBehaviour 
{
	#region Inspector Bindings
	[SerializeField]
	private Toggle soundToggle;
	[SerializeField]
	private GameoverPopup gameoverPopup;
	[SerializeField]
	private SceneLoader sceneLoader;
	[SerializeField]
	private TimerController timerController;
	
	[SerializeField]
	private GamePopupManager popupManager;
	[SerializeField]
	private HexGameboard gameboard;
	#endregion

	#region Data

	private float playerTime;

	#endregion

	#region Unity Reflection

	private void Awake() {
		Application.targetFrameRate = 60;

		GeneralSettings.GameboardLaunchCounter++;

		sceneLoader.SceneLoaded += () => {
			
			timerController.StartTimer();
				
			if(GeneralSettings.IsFirstRun){
			}


		};
		

		gameboard.CompleteTen += popupManager.OpenComplete;

	}

	/// <summary>
	/// The ads-removed subscription is paired with OnDisable and is skipped when no InAppPurchases
	/// instance exists at enable time.
	/// </summary>
	private void OnEnable() {
		if(InAppPurchases.Instance != null) {
			InAppPurchases.Instance.AdsRemoved += OnAdsRemoved;
		}
	}

	private void OnDisable() {
		if(InAppPurchases.Instance != null) {
			InAppPurchases.Instance.AdsRemoved -= OnAdsRemoved;
		}
	}

	private void OnAdsRemoved() {
		DisableRemoveAdsButton();
		popupManager.OpenAdsRemoved();
	}

	// Use this for initialization
	private void Start () 
	{
		gameboard.Createboard();
		// GameOver is subscribed after Createboard, so a game over raised during board creation
		// would not reach OnGameOver.
		gameboard.GameOver += OnGameOver;
		// The toggle's on state means sound off, matching OnSoundToggleClick, which stores the
		// inverse.
		soundToggle.isOn = !AudioManager.Instance.SoundEnabled;
		playerTime = 0;

		if(GameMod.IsTimeAttack) {
			timerController.gameObject.SetActive(true);
			popupManager.OpenTimeMode();
		}
	}

	private void OnGameOver(int scorePoints, int scoreNumber) {
		

		bool showedInterstitial = false;
		if(AdsManager.Instance != null && AdsManager.Instance.HasInterstitial()) {
			popupManager.OpenAdsBlock();
			showedInterstitial = true;
		}

		// The timeout text is used only in time attack mode when the timer has reached zero or
		// below.
		if(GameMod.IsTimeAttack  && timerController.currentTime <= 0) {
			gameoverPopup.SetTimeoutText();
		}

		// The popup delay is dropped when an ads block was opened or in time attack mode.
		if(showedInterstitial || GameMod.IsTimeAttack) {
			gameoverPopup.SetNoDelay();
		}

		popupManager.OpenGameover(scorePoints, scoreNumber);
		AnalyticsManager.HexGameover(scoreNumber, playerTime);
	}

	private void Update()
	{
		playerTime += Time.deltaTime;

		if(Input.GetKeyDown(KeyCode.Escape)) {
			if(popupManager.AnyCloseablePopupOpen()) {
				popupManager.CloseActive();
			} else if(!popupManager.UncloseablePopupOpened()) {
				popupManager.OpenMenu();
			}
		}
	}
	#endregion

	#region Private
	private void DisableRemoveAdsButton()
	{

	}
	#endregion

	#region Handlers

	public void OnMenuClick() {
		AudioManager.Instance.Button();
		sceneLoader.LoadScene(SceneLoader.menu);
	}

	public void OnRestartClick() {
		AudioManager.Instance.Button();
		sceneLoader.LoadScene(SceneLoader.hexgame);
	}

	public void OnPauseClick() {
		AudioManager.Instance.Button();
		popupManager.OpenMenu();

		AnalyticsManager.Log("PauseClick");
	}

	public void OnHelpClick() {
		AudioManager.Instance.Button();
		popupManager.OpenHelp();
		popupManager.CloseActive();
		AnalyticsManager.Log("HelpGame");
	}

	public void OnRemoveAdsClick() {
		AudioManager.Instance.Button();
		InAppPurchases.Instance.BuyNoAds();

		AnalyticsManager.Log("RemoveAdsGame");
	}

	public void OnRateClick() {
		AudioManager.Instance.Button();
		SystemUtils.OpenAppRate ();
		AnalyticsManager.Log("RateGame");
	}

	public void OnShareClick() {
		AudioManager.Instance.Button();
		SystemUtils.ShowShareDialog();
		AnalyticsManager.Log("ShareGame");
	}

	public void ButtonSound() {
		AudioManager.Instance.Button();
	}

	public void OnSoundToggleClick(bool isOff) {
		// isOff is the toggle value, so a checked toggle disables sound.
		AudioManager.Instance.SoundEnabled = !isOff;
		AudioManager.Instance.Button();
	}

    #endregion
}

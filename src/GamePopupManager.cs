using UnityEngine;

/// <summary>
/// The game screen's popups. The ads-block and game-over popups are uncloseable: the back key
/// leaves them open.
/// </summary>
public class GamePopupManager : FMPopupManager
{
	[SerializeField]
	private FMPopup pausePopup;
	[SerializeField]
	private FMPopup completePopup;
	[SerializeField]
	private FMPopup timeModePopup;
	[SerializeField]
	private FMPopup adsBlockPopup;
	[SerializeField]
	private GameoverPopup gameoverPopup;

	public void OpenMenu()
	{
		Open(pausePopup);
	}

	public void OpenComplete()
	{
		Open(completePopup);
	}

	public void OpenTimeMode()
	{
		Open(timeModePopup);
	}

	/// <summary>
	/// The interstitial is shown behind the ads-block popup.
	/// </summary>
	public void OpenAdsBlock()
	{
		Open(adsBlockPopup);
		AdsManager.Instance.ShowInterstitial();
	}

	public void OpenGameover(int points, int number)
	{
		gameoverPopup.SetScore(points, number);
		Open(gameoverPopup);
	}

	public bool AnyPopupOpened()
	{
		return AnyPopupOpen();
	}

	public bool UncloseablePopupOpened()
	{
		return AnyPopupOpen() && (ActivePopup == adsBlockPopup || ActivePopup == gameoverPopup);
	}

	public bool AnyCloseablePopupOpen()
	{
		return AnyPopupOpen() && !UncloseablePopupOpened();
	}
}

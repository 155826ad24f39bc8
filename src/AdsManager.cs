using UnityEngine;

/// <summary>
/// Lives on the persistent App object of the start scene, so a scene started alone has none.
/// Fullscreen ads wait fsInterval seconds after start-up and after each show; once ads are
/// disabled they stay off.
/// </summary>
public class AdsManager : MonoBehaviour
{
	public interface IAds
	{
		void Initialize();
		bool HasInterstitial();
		void ShowInterstitial();
		void HideBanner();
	}

	public static AdsManager Instance { get; private set; }

	[SerializeField]
	private float fsInterval;

	private IAds network;

	private bool adsDisabled;

	private float nextFsTime;

	private void Awake()
	{
		Instance = this;
	}

	public void Init()
	{
		network = new AppodealNetwork();
		network.Initialize();
	}

	public void DisableAds()
	{
		adsDisabled = true;
		// Ads removed at start-up never initialise the network.
		if (network != null)
		{
			network.HideBanner();
		}
	}

	public void StartFsInterval()
	{
		nextFsTime = Time.time + fsInterval;
	}

	public bool HasInterstitial()
	{
		return !adsDisabled && Time.time >= nextFsTime && network.HasInterstitial();
	}

	public void ShowInterstitial()
	{
		AnalyticsManager.FsShow();
		network.ShowInterstitial();
		StartFsInterval();
	}
}

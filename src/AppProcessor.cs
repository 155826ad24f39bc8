/*
 * Persists across scene loads and, on its first frame, starts purchasing, then either disables ads
 * or initialises them and starts the interstitial interval, and finally records an app launch.
 */
using System.Collections;
using UnityEngine;

public class AppProcessor : MonoBehaviour
{
	public InAppPurchases inApps;

	private void Awake()
	{
		Object.DontDestroyOnLoad(this);
	}

	private void Start()
	{
		StartCoroutine(InitCoroutine());
	}

	private IEnumerator InitCoroutine()
	{
		inApps.InitializePurchasing();
		if (GeneralSettings.AdsDisabled)
		{
			FMLogger.vAds("casual disable ads on startup");
			AdsManager.Instance.DisableAds();
		}
		else
		{
			AdsManager.Instance.Init();
			AdsManager.Instance.StartFsInterval();
		}
		GeneralSettings.AppLaunchIterate();
		yield return null;
	}
}

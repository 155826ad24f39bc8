using UnityEngine;

/// <summary>
/// The ads and purchase log. It prints only when BuildConfig.LOG_ENABLED is set.
/// </summary>
public static class FMLogger
{
	public static void vAds(string message)
	{
		if (BuildConfig.LOG_ENABLED)
		{
			Debug.Log("[Ads] " + message);
		}
	}
}

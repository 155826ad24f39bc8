/*
 * Adapts the Appodeal Unity SDK to AdsManager.IAds and also acts as the SDK's listener for every
 * ad callback. Initialize or InitializeRewarded must run first: each configures the SDK,
 * initializes it with a bitmask of ad types and registers this object for callbacks. Auto-cache is
 * switched off for rewarded video, so rewarded ads load only through RequestRewardedVideo, which
 * is also called again after every finished rewarded video. The shared interstitialMask decides
 * which ad types HasInterstitial and ShowInterstitial use, and EnableNonSkipVideo can widen it.
 * Most callbacks only log through FMLogger.
 */
using System;
using UnityEngine;
using AppodealAds.Unity.Common;
using AppodealAds.Unity.Api;


public class AppodealNetwork : AdsManager.IAds, IInterstitialAdListener, IBannerAdListener, INonSkippableVideoAdListener, ISkippableVideoAdListener, IRewardedVideoAdListener, IPermissionGrantedListener {

    /// <summary>
    /// Raised with a null sender and EventArgs.Empty each time a rewarded video finishes; the
    /// reward amount and name are not passed on.
    /// </summary>
    public event EventHandler RewardedComplete;

    /// <summary>
    /// Ad-type bitmask shared by HasInterstitial and ShowInterstitial; it starts as INTERSTITIAL
    /// alone until EnableNonSkipVideo changes it.
    /// </summary>
    private int interstitialMask = Appodeal.INTERSTITIAL;
    private string appKey = "YOUR_APPODEAL_APP_KEY";

    public void Initialize()
    {
        if (BuildConfig.ADS_DEBUG) {
            Appodeal.setLogging (true);
            Appodeal.setTesting (true);
        }

        Appodeal.confirm (Appodeal.SKIPPABLE_VIDEO);

        Appodeal.disableLocationPermissionCheck ();

        Appodeal.setSmartBanners (false);
        Appodeal.setBannerAnimation (false);
        Appodeal.setBannerBackground (false);

        // Set before initialize, so rewarded video is loaded only when cache is called explicitly.
        Appodeal.setAutoCache (Appodeal.REWARDED_VIDEO, false);

        // Ad types are OR-ed into one bitmask. With BANNER_DISABLED true, banners are left out,
        // which matches the guards in ShowBanner and HideBanner.
        if (BuildConfig.BANNER_DISABLED) {
            Appodeal.initialize (appKey, Appodeal.INTERSTITIAL | Appodeal.REWARDED_VIDEO);
        } else {
            Appodeal.initialize (appKey, Appodeal.BANNER | Appodeal.INTERSTITIAL | Appodeal.REWARDED_VIDEO);
        }

        // Listeners are registered after initialize. The non-skippable listener interface is
        // implemented, but its callbacks are not registered here.
        Appodeal.setBannerCallbacks(this);
        Appodeal.setInterstitialCallbacks(this);
        Appodeal.setSkippableVideoCallbacks(this);
        Appodeal.setRewardedVideoCallbacks(this);
    }

    /// <summary>
    /// Narrower setup that initializes only rewarded video and registers only the rewarded
    /// callbacks. It skips confirm and the banner settings that Initialize applies.
    /// </summary>
    public void InitializeRewarded() {
        if (BuildConfig.ADS_DEBUG) {
            Appodeal.setLogging (true);
            Appodeal.setTesting (true);
        }

        Appodeal.disableLocationPermissionCheck ();

        Appodeal.setAutoCache (Appodeal.REWARDED_VIDEO, false);

        Appodeal.initialize (appKey, Appodeal.REWARDED_VIDEO);

        Appodeal.setRewardedVideoCallbacks(this);
    }

    public bool HasInterstitial()
    {
        // After EnableNonSkipVideo the mask is INTERSTITIAL | REWARDED_VIDEO, so this asks the SDK
        // about the combined types, not interstitials alone.
        return Appodeal.isLoaded (interstitialMask);
    }

    public bool HasRewardedVideo()
    {
        return Appodeal.isLoaded(Appodeal.REWARDED_VIDEO);
    }

    public void HideBanner()
    {
        // Does nothing when banners are disabled, because Initialize then never initialized the
        // banner type.
        if (!BuildConfig.BANNER_DISABLED) {
            Appodeal.hide (Appodeal.BANNER_BOTTOM);
        }
    }

    public void ShowBanner()
    {
        if (!BuildConfig.BANNER_DISABLED) {
            Appodeal.show(Appodeal.BANNER_BOTTOM);
        } 
    }


    public void RequestBanner()
    {
    }

    public void RequestInterstitial()
    {
    }

    public void RequestRewardedVideo()
    {
        // Required because auto-cache is off for this type; without it HasRewardedVideo stays
        // false.
        Appodeal.cache (Appodeal.REWARDED_VIDEO);
    }

    public void ShowInterstitial()
    {
        Appodeal.show(interstitialMask);
    }

    public void ShowRewardedVideo()
    {
        Appodeal.show(Appodeal.REWARDED_VIDEO);
    }

    public void Utilize()
    {
    }

    public void EnableNonSkipVideo() {
        // From here on, interstitial checks and shows also draw on rewarded video, so a rewarded
        // ad can be shown in an interstitial slot.
        interstitialMask = Appodeal.INTERSTITIAL | Appodeal.REWARDED_VIDEO;
    }

    public void onBannerLoaded()
    {
        FMLogger.vAds ("Banner loaded");
    }

    public void onBannerFailedToLoad()
    {
        FMLogger.vAds ("Banner failed");
    }

    public void onBannerShown()
    {
        FMLogger.vAds ("Banner opened");
    }

    public void onBannerClicked()
    {
        FMLogger.vAds ("banner clicked");
    }

    public void onInterstitialLoaded()
    {
        FMLogger.vAds ("Interstitial loaded");
    }

    public void onInterstitialFailedToLoad()
    {
        FMLogger.vAds ("Interstitial failed");
    }

    public void onInterstitialShown()
    {
        FMLogger.vAds ("Interstitial opened");
    }

    public void onInterstitialClicked()
    {
        FMLogger.vAds ("Interstitial clicked");
    }

    public void onInterstitialClosed()
    {
        FMLogger.vAds ("Interstitial closed");
    }

    public void onSkippableVideoLoaded()
    {
        FMLogger.vAds ("Skippable Video loaded");
    }

    public void onSkippableVideoFailedToLoad()
    {
        FMLogger.vAds ("Skippable Video failed");
    }

    public void onSkippableVideoShown()
    {
        FMLogger.vAds ("Skippable Video opened");
    }

    public void onSkippableVideoClosed()
    {
        FMLogger.vAds ("Skippable Video closed");
    }

    public void onSkippableVideoFinished()
    {
        FMLogger.vAds ("Skippable Video finished");
    }

    public void onNonSkippableVideoLoaded()
    {
        FMLogger.vAds ("NonSkippable Video loaded");
    }

    public void onNonSkippableVideoFailedToLoad()
    {
        FMLogger.vAds ("NonSkippable Video failed");
    }

    public void onNonSkippableVideoShown()
    {
        // The only non-skippable callback that does more than log: it reports the show to
        // analytics first.
        AnalyticsManager.NonSkipVideoShow();
        FMLogger.vAds ("NonSkippable Video opened");
    }

    public void onNonSkippableVideoClosed()
    {
        FMLogger.vAds ("NonSkippable Video closed");
    }

    public void onNonSkippableVideoFinished()
    {
        FMLogger.vAds ("NonSkippable Video finished");
    }

    public void onRewardedVideoLoaded()
    {
        FMLogger.vAds ("Rewarded Video loaded");
    }

    public void onRewardedVideoFailedToLoad()
    {
        FMLogger.vAds ("Rewarded Video failed");
    }

    public void onRewardedVideoShown()
    {
        FMLogger.vAds ("Rewarded Video opened");
    }

    public void onRewardedVideoClosed()
    {
        FMLogger.vAds ("Rewarded Video closed");
    }

    public void onRewardedVideoFinished(int amount, string name)
    {
        FMLogger.vAds ("Rewarded Video Reward: " + amount + " " + name);

        // The next rewarded video is cached before subscribers are notified, so one should be
        // loading by the time they react.
        RequestRewardedVideo ();

        // The null check covers the case of no subscribers.
        if (RewardedComplete != null) {
            RewardedComplete (null, EventArgs.Empty);
        }
    }


    public void writeExternalStorageResponse(int result)
    {
        // Result 0 counts as granted, and any other value counts as refused.
        if (result == 0) {
            FMLogger.vAds ("WRITE_EXTERNAL_STORAGE permission granted");
        } else {
            FMLogger.vAds ("WRITE_EXTERNAL_STORAGE permission grant refused");
        }
    }

    public void accessCoarseLocationResponse(int result)
    {
        // Same convention: 0 means granted, anything else means refused.
        if (result == 0) {
            FMLogger.vAds ("ACCESS_COARSE_LOCATION permission granted");
        } else {
            FMLogger.vAds ("ACCESS_COARSE_LOCATION permission grant refused");
        }
    }
}

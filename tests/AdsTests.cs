/*
 * Tests the fullscreen-ad rules in two ways: through AdsManager inside a Play session whose
 * scripted waits move time forward, and through AppodealNetwork alone against the Appodeal stub
 * after Engine.Reset. Play.Call returns what the call printed, and that is how the interstitial's
 * analytics event is checked. The rewarded-video test counts how many times RewardedComplete is
 * raised to see which shows finish.
 */
using System;
using System.IO;
using AppodealAds.Unity.Api;
using UnityEngine;
using Xunit;

/// <summary>The fullscreen ad's rules and AppodealNetwork's calls.</summary>
public class AdsTests
{
    [Fact]
    public void AnInterstitialIsDueOnlyAfterTheIntervalAgainAfterEachShowAndNeverOnceAdsAreDisabled()
    {
        using (var play = new Play("wait 1"))
        {
            AdsManager ads = AdsManager.Instance;
            Assert.False(ads.HasInterstitial());
            // After 1 + 29.5 = 30.5 seconds an interstitial is due. After it is shown the wait
            // starts over, and 30 more seconds bring the next one.
            play.Run("wait 29.5");
            Assert.True(ads.HasInterstitial());

            Assert.Contains("Analytics: InterstitialShow", play.Call(ads.ShowInterstitial));
            Assert.False(ads.HasInterstitial());
            play.Run("wait 30");
            Assert.True(ads.HasInterstitial());

            ads.DisableAds();
            Assert.False(ads.HasInterstitial());
        }
    }

    [Fact]
    public void RewardedVideoIsRequestedShownAndCompletedAndNonSkipVideoWidensTheInterstitialMask()
    {
        Engine.Reset(Path.GetTempPath());
        var network = new AppodealNetwork();
        network.InitializeRewarded();
        Assert.False(network.HasRewardedVideo());
        network.RequestRewardedVideo();
        Assert.True(network.HasRewardedVideo());

        int completed = 0;
        network.RewardedComplete += (sender, args) => completed++;
        network.ShowRewardedVideo();
        Assert.Equal(1, completed);
        // The rewarded video is available again right after it was shown, with no new request.
        Assert.True(network.HasRewardedVideo());

        Assert.False(network.HasInterstitial());
        network.EnableNonSkipVideo();
        Assert.True(network.HasInterstitial());
        network.ShowInterstitial();
        Assert.Equal(2, completed);
    }
}

/*
 * Checks the launch sequence, the menu buttons, sound and the store through Play sessions driven
 * by scripted commands, with the Appodeal and purchasing stubs in place of the real services.
 * Saved preferences are written with PlayerPrefs and read by the session that play.Restart starts.
 * A "quit" before Restart checks what the game saved by itself. Menu state is read from the text
 * Show prints, where button names carry markers such as "(not interactable)" or "[x]".
 */
using System.Collections.Generic;
using AppodealAds.Unity.Api;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>Start-up, the menu's buttons, sound and the store.</summary>
public class MenuTests
{
    /// <summary>
    /// Writes and saves every pair, so the next play.Restart starts from these values.
    /// </summary>
    private static void SavePrefs(params (string key, int value)[] prefs)
    {
        foreach ((string key, int value) in prefs)
        {
            PlayerPrefs.SetInt(key, value);
        }
        PlayerPrefs.Save();
    }

    private static void Deliver()
    {
        // The no-ads product is handed straight to the purchase handler. The store stub never
        // takes payment, so this is the only way a purchase succeeds here.
        InAppPurchases.Instance.ProcessPurchase(new PurchaseEventArgs(new Product(new ProductDefinition("fmg.maketen.noads", ProductType.NonConsumable), true)));
    }

    [Fact]
    public void LaunchLoadsTheMenuAfterSevenTenthsOfASecondStartsPurchasingAndAdsAndCountsTheLaunch()
    {
        // The session is still on the start scene at 0.6 seconds and on the menu by 0.8, so the
        // switch falls in between.
        using (var play = new Play("wait 0.6"))
        {
            Assert.Contains("scene: start", play.Show());
            Assert.Contains("scene: menu", play.Run("wait 0.2", "show"));
            // The stub marks the interstitial loaded as soon as ads are initialised, so this shows
            // the ads were started.
            Assert.True(Appodeal.isLoaded(Appodeal.INTERSTITIAL));
            // The store's message shows that purchasing was initialised at launch.
            Assert.Contains("Store: purchase of fmg.maketen.noads not paid", play.Run("press MenuScreen.OnRemoveAdsClick"));
            Assert.Equal(1, GeneralSettings.AppLaunchCounter);
        }
    }

    [Fact]
    public void LaunchWithAdsRemovedStartsNoAdsAndShowsRateInsteadOfRemoveAds()
    {
        using (var play = new Play())
        {
            SavePrefs(("adsRemoved", 1));
            play.Restart();
            string menu = play.Run("wait 1", "show");
            // With ads removed already saved, nothing initialises the ads, so the stub reports no
            // interstitial loaded.
            Assert.False(Appodeal.isLoaded(Appodeal.INTERSTITIAL));
            Assert.Contains("Button MenuScreen.OnRateClick", menu);
            Assert.DoesNotContain("OnRemoveAdsClick", menu);
        }
    }

    [Fact]
    public void ModeSwitchSwapsRecordsAndLogoAndThePulseStopsAfterTheFirstHexVisit()
    {
        using (var play = new Play())
        {
            SavePrefs(("highscoreNumber", 5), ("hexHighscoreNumber", 7));
            play.Restart();
            // 0.7 seconds reach the menu, and 1.6 seconds more let the logo's circle pulse above
            // scale 1.
            Assert.Contains("Best: 5", play.Run("wait 0.7", "wait 1.6", "show"));
            RectTransform circle = (RectTransform)Play.Find<LogoAnimation>().transform.GetChild(0);
            Assert.True(circle.localScale.x > 1f);

            Assert.Contains("Best: 7", play.Run("press MenuScreen.OnLogoClick", "wait 0.5", "show"));
            // Switching to hex mode shows the hex record, hides the pulsing circle and swaps the
            // play button's sprite.
            Assert.True(GameMod.HexagonMode);
            Assert.False(circle.gameObject.activeSelf);
            Assert.Equal("hexLarge", Play.Named<UnityEngine.UI.Image>("MenuScreen.OnPlayClick").sprite.name);

            // After one visit to the hex game and back, the logo press switches to square mode
            // again.
            play.Run("press MenuScreen.OnPlayClick", "wait 1", "press HexGameScreen.OnMenuClick", "wait 1", "press MenuScreen.OnLogoClick");
            Assert.Contains("Best: 5", play.Show());
            float largest = 0;
            for (int frame = 0; frame < 400; frame++)
            {
                play.Run("wait 0.01");
                // Clamp(x, largest, 2) keeps the largest scale seen, capped at 2: a frame at 1.2
                // would raise it to 1.2. Ending at 1 after 400 frames of 0.01 seconds, 4 seconds
                // in all, means the circle never grew.
                largest = Mathf.Clamp(circle.localScale.x, largest, 2f);
            }
            Assert.Equal(1f, largest);
        }
    }

    [Fact]
    public void SoundOffIsSavedShownAfterARestartAndSilencesClicks()
    {
        using (var play = new Play("wait 1"))
        {
            // With sound off, even the help button prints no sound line.
            Assert.DoesNotContain("Sound:", play.Run("press MenuScreen.OnSoundToggleClick", "press MenuScreen.OnHelpClick"));
            play.Run("quit");
            play.Restart();
            // The restarted session reads the saved setting and shows the toggle as off. Pressing
            // it turns sound back on, and that press already clicks.
            Assert.Contains("Toggle MenuScreen.OnSoundToggleClick [x]", play.Run("wait 1", "show"));
            Assert.Contains("Sound: click", play.Run("press MenuScreen.OnSoundToggleClick"));
        }
    }

    [Fact]
    public void PlayLoadsTheHexGameAndBlockModeAsksForItsMissingScene()
    {
        using (var play = new Play("wait 1"))
        {
            string block = play.Run("press MenuScreen.OnPlayClick", "wait 1", "show");
            // Square mode logs its start, then fails to load its scene and stays on the menu.
            Assert.Contains("Analytics: GameStart grid=square time=off modeCombined=square-off", block);
            Assert.Contains("Scene 'blockgame' couldn't be loaded", block);
            Assert.Contains("scene: menu", block);

            play.Run("press MenuScreen.OnLogoClick");
            // After the logo switch the mode logs as hex, and the hex scene loads within half a
            // second.
            Assert.Contains("modeCombined=hex-off", play.Run("press MenuScreen.OnPlayClick"));
            Assert.Contains("scene: hexgame", play.Run("wait 0.5", "show"));
        }
        using (var play = new Play("wait 0.6"))
        {
            // The start scene's loader has the base animation, which finishes at once.
            Play.Find<SceneLoader>().LoadScene(SceneLoader.menu);
            Assert.Contains("scene: menu", play.Run("wait 0.05", "show"));
        }
    }

    [Fact]
    public void TimedPlayIsLockedUntilABestNumberOfNineInEitherMode()
    {
        using (var play = new Play("wait 1"))
        {
            string locked = play.Show();
            // Timed play stays locked while no best number reaches 9. Pressing the disabled button
            // only prints that it is not interactable.
            Assert.Contains("Button MenuScreen.OnPlayTimedClick (not interactable)", locked);
            Assert.Contains("locked: best number 9", locked);
            Assert.Contains("is not interactable", play.Run("press MenuScreen.OnPlayTimedClick", "wait 1"));
            Assert.Contains("scene: menu", play.Show());

            // A square best of 9 is enough to unlock timed play, which is then started in hex
            // mode.
            SavePrefs(("highscoreNumber", 9));
            play.Restart();
            string open = play.Run("wait 1", "show");
            // The newline right after the name rules out a trailing "(not interactable)".
            Assert.Contains("Button MenuScreen.OnPlayTimedClick\n", open);
            Assert.DoesNotContain("locked", open);
            string game = play.Run("press MenuScreen.OnLogoClick", "press MenuScreen.OnPlayTimedClick", "wait 1", "show");
            Assert.Contains("modeCombined=hex-on", game);
            Assert.Contains("Time mode: 2 seconds for each move.", game);
            Assert.NotNull(Play.Find<TimerController>());
        }
    }

    [Fact]
    public void HelpShowsTheModesExamplesEscapeClosesItAndEscapeWithNothingOpenQuits()
    {
        using (var play = new Play("wait 1"))
        {
            Assert.Contains("equal squares", play.Run("press MenuScreen.OnHelpClick", "wait 0.3", "show"));
            Assert.DoesNotContain("equal squares", play.Run("key escape", "wait 0.3", "show"));
            // Escape that closes a popup does not quit; only escape with nothing open sets
            // Host.Quit.
            Assert.False(play.Host.Quit);
            string hex = play.Run("press MenuScreen.OnLogoClick", "press MenuScreen.OnHelpClick", "wait 0.3", "show");
            Assert.Contains("equal hexagons", hex);
            Assert.DoesNotContain("equal squares", hex);
            play.Run("key escape", "wait 0.3", "key escape");
            Assert.True(play.Host.Quit);
        }
    }

    [Fact]
    public void RateMoreAppsShareAndFeedbackOpenTheirPagesWithTheAppsIdAndLink()
    {
        using (var play = Play.HexGame())
        {
            Assert.Contains("OpenURL: market://details?id=com.fmg.maketen", play.Run("press HexGameScreen.OnRateClick"));
            Assert.Contains("Share: https://play.google.com/store/apps/details?id=com.fmg.maketen", play.Run("press HexGameScreen.OnShareClick"));
            play.Run("press HexGameScreen.OnMenuClick", "wait 1");
            Assert.Contains("OpenURL: market://search?q=pub:ExampleStudio", play.Run("press MenuScreen.OnMoreAppsClick"));
            // Calling the helpers directly reaches the same rating page without a button press.
            Assert.Contains("OpenURL: market://details?id=com.fmg.maketen", play.Call(NativeUtils.OpenAppRatePage));
            Assert.Matches(@"Email to feedback@studio\.example: Feedback .+!1\.0", play.Call(SystemUtils.SendEmailFeedback));
        }
    }

    [Fact]
    public void RemoveAdsIsNotPaidHereAndOnlyADeliveryRemovesThem()
    {
        using (var play = new Play("wait 1"))
        {
            string unpaid = play.Run("press MenuScreen.OnRemoveAdsClick", "wait 0.5", "show");
            // The stub's declined payment reaches the game's failure handler, which logs the
            // product and leaves the ads on.
            Assert.Contains("Analytics: InAppFail_fmg.maketen.noads", unpaid);
            Assert.Contains("Button MenuScreen.OnRemoveAdsClick", unpaid);
            Assert.False(GeneralSettings.AdsDisabled);

            // Delivery needs no button press: the thanks popup shows within half a second, and the
            // menu swaps the remove-ads button for rate.
            Deliver();
            string paid = play.Run("wait 0.5", "show");
            Assert.Contains("Ads removed. Thank you!", paid);
            Assert.Contains("Button MenuScreen.OnRateClick", paid);
            Assert.DoesNotContain("OnRemoveAdsClick", paid);
            // In a hex game, pause then shows ads as removed, and no interstitial becomes due.
            Assert.Contains("Ads Removed", play.Run("key escape", "press MenuScreen.OnLogoClick", "press MenuScreen.OnPlayClick", "wait 1", "press HexGameScreen.OnPauseClick", "wait 0.5", "show"));
            Assert.False(AdsManager.Instance.HasInterstitial());

            play.Run("quit");
            // The removal is saved, so it holds after quit and restart.
            play.Restart();
            Assert.True(GeneralSettings.AdsDisabled);
        }
    }

    [Fact]
    public void RestorePurchasesIsNotSupportedHereBeforeOrAfterInitialisation()
    {
        using (var play = new Play())
        {
            var results = new List<bool>();
            // Restore never reports a result, neither before any time has passed nor after a
            // second, and no exception is printed.
            InAppPurchases.Instance.Restore += results.Add;
            string printed = play.Call(InAppPurchases.Instance.RestorePurchases);
            play.Run("wait 1");
            printed += play.Call(InAppPurchases.Instance.RestorePurchases);
            Assert.Empty(results);
            Assert.DoesNotContain("Exception", printed);
        }
    }
}

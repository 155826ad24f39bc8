/*
 * Checks the save slot, the colour and easing helpers, the debug script and timer, and the
 * animated screen pieces, each against values worked out by hand. Each test that touches game
 * state opens a Play, so it gets its own temp data folder, captured console output and statics
 * reset as a new process has them. The UI test walks in through the menu with Play.HexGame and
 * moves time forward with "wait" commands before reading the scene.
 */
using System;
using System.IO;
using System.Threading;
using Assets.Scripts.UI;
using Assets.Scripts.Utils;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Payload for the save round trip; public fields so both values can be compared after loading.
/// </summary>
[Serializable]
public class SavedGame
{
    public int points;
    public string name;
}

/// <summary>The save slot, palettes and easing, the debug scripts, screen pieces.</summary>
public class ToolsTests
{
    [Fact]
    public void TheSaveSlotRoundTripsAndAMissingOrMalformedFileGivesNull()
    {
        using (var play = new Play())
        {
            // The folder is new, so nothing is saved yet and Load gives null.
            Assert.Null(FileHelper.Load<SavedGame>());
            FileHelper.Save(new SavedGame { points = 42, name = "hex" });
            SavedGame loaded = FileHelper.Load<SavedGame>();
            Assert.Equal(42, loaded.points);
            Assert.Equal("hex", loaded.name);
            // Overwrites the slot with a cut-off object, so Load must give null instead of
            // throwing.
            File.WriteAllText(Path.Combine(play.DataPath, "savedGames.gd"), "{\"points\": ");
            Assert.Null(FileHelper.Load<SavedGame>());
        }
    }

    [Fact]
    public void PalettesAndEasingGiveTheValuesTheirCommentsSay()
    {
        // Hue 150 is 2.5 sixty-degree sectors in, so green is full, red zero and blue halfway.
        Assert.Equal(new Color(0, 1, 0.5f), ColorGenerator.HsvToRgb(150, 1, 1));
        // Hues outside 0 to 360 wrap: 376 acts as 16 and -20 as 340.
        Assert.Equal(ColorGenerator.HsvToRgb(16, 0.8f, 0.9f), ColorGenerator.HsvToRgb(376, 0.8f, 0.9f));
        Assert.Equal(ColorGenerator.HsvToRgb(340, 0.8f, 0.9f), ColorGenerator.HsvToRgb(-20, 0.8f, 0.9f));
        Assert.Equal(new Color(0.4f, 0.4f, 0.4f), ColorGenerator.HsvToRgb(200, 0, 0.4f));
        Assert.Equal(new Color(0, 0, 0), ColorGenerator.HsvToRgb(200, 1, 0));

        ColorGenerator.NewScheme();
        Assert.Equal(new Color(43 / 255f, 165 / 255f, 247 / 255f, 1), ColorGenerator.squareColors[0]);
        ColorGenerator.Randomize();
        Assert.Equal(4, ColorGenerator.squareColors.Count);
        foreach (Color c in ColorGenerator.squareColors)
        {
            // The largest channel is the HSV value, so every random colour keeps a value from 0.8
            // to 1.
            Assert.InRange(Math.Max(c.r, Math.Max(c.g, c.b)), 0.8f, 1f);
        }

        // Ease out is 1 - (1 - t)^p: 1 - 0.5² = 0.75 and 1 - 0.5³ = 0.875; ease in is t^p.
        Assert.Equal(0.75f, MathHelper.EaseOutPower(0.5f, 2));
        Assert.Equal(0.875f, MathHelper.EaseOutPower(0.5f, 3));
        Assert.Equal(0.25f, MathHelper.EaseInPower(0.5f, 2));
        Assert.Equal(0.125f, MathHelper.EaseCube(0.5f));
        Assert.Equal(0.875f, MathHelper.EaseCubeOut(0.5f));
    }

    [Fact]
    public void TheDebugScriptShowsItsReadoutAndTheTimerLogsEachSecondUntilStopped()
    {
        using (var play = new Play())
        {
            TestScript script = new GameObject("Test").AddComponent<TestScript>();
            script.text = script.gameObject.AddComponent<Text>();
            script.midValue = 10;
            script.OnValueChange(10);
            Assert.Equal("10 = 0.50", script.text.text);

            TestTimer.Start();
            // The timer logs from another thread, so this polls the locked output for up to 5
            // seconds.
            Assert.True(SpinWait.SpinUntil(() => play.Output.Contains("Some Log"), 5000));
            TestTimer.Stop();
            // Gives a tick already under way time to print, so only ticks after Stop are judged in
            // the 1.3 s window.
            Thread.Sleep(200);
            Assert.DoesNotContain("Some Log", play.Call(() => Thread.Sleep(1300)));
        }
    }

    [Fact]
    public void ScreenPiecesScaleTheBoardMoveTheScoreAnimateClicksAndCoverSceneLoads()
    {
        using (var play = Play.HexGame())
        {
            Assert.Equal(720f / 780f, Play.Named<RectTransform>("Board").localScale.x, 4);
            ScoreAnimation score = Play.Find<ScoreAnimation>();
            Assert.False(score.canvas.gameObject.activeSelf);
            Assert.Equal(score.scorePosition.y, score.scoreRt.anchoredPosition.y, 3);
            Assert.False(score.scoreRt.GetComponent<RectMask2D>().enabled);

            play.Run("press HexGameScreen.OnMenuClick");
            MTenSceneLoadAnim cover = Play.Find<MTenSceneLoadAnim>();
            // The cover's input blocker draws no vertices while the wipe image draws one quad.
            Assert.Equal(0, cover.touchBlock.GetComponent<UIEmptyGraphic>().vertexCount);
            Assert.Equal(4, cover.tr.GetComponent<Image>().vertexCount);
            Assert.True(cover.touchBlock.activeSelf);
            play.Run("wait 0.3");
            Assert.InRange(cover.tr.sizeDelta.x, 652f, 2731f);

            play.Run("wait 0.7");
            ButtonAnimation button = Play.Find<ButtonAnimation>();
            button.Click();
            Assert.True(button.transitImage.gameObject.activeSelf);
            Assert.True(button.mask.enabled);
            play.Run("wait 0.3");
            Assert.False(button.transitImage.gameObject.activeSelf);
            Assert.False(button.mask.enabled);
        }
    }
}

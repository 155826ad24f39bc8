/*
 * Drives the hex game through Play sessions. Each test starts a session (most with Play.HexGame)
 * and runs scripted commands such as tap, press, key and wait. It then checks the printed output,
 * the cell numbers from Play.Numbers and component state found with Play.Find. The helpers pick
 * cells by cube coordinates, where a line runs along the (0, 1, -1) step and blocks settle toward
 * larger k, so a group member with the largest k keeps the merged block. Popups and game over
 * appear only after the given waits, and a session started with "wait 30" already has an
 * interstitial due.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The hex board, merging, undo, the power, game over, timed mode and popups.</summary>
public class BoardTests
{
    // A group's member that no other member precedes along its line keeps the merged block.
    private static HexItem Tappable()
    {
        // First throws when no cell has a group, so callers need a board that still has one.
        HexItem cell = Play.Cells.First(item => item.connected != null);
        return cell.connected.OrderByDescending(item => item.cIndex.k).First();
    }

    // Numbers 3, 4 and 5 in a pattern no two neighbours share: the board has no group.
    private static void NoGroups()
    {
        foreach (HexItem cell in Play.Cells)
        {
            // A step to a neighbour changes i - j by ±1 or ±2, never by a multiple of 3, so
            // neighbours always differ. The double modulo keeps negative differences in 0..2: for
            // example, i - j = -2 gives (-2 + 3) % 3 = 1, which is number 4.
            cell.block.Init(3 + ((cell.cIndex.i - cell.cIndex.j) % 3 + 3) % 3);
        }
    }

    // A cell at the end of its line: removing it lets nothing fall.
    private static HexItem LineEnd()
    {
        // The (0, 1, -1) neighbour is the cell whose block falls into this one, so a cell without
        // that neighbour in bounds is fed by nothing. First throws if no such cell exists.
        return Play.Cells.First(cell => !Play.Find<HexGrid>().IsInBound(cell.cIndex + new CubeIndex(0, 1, -1)));
    }

    [Fact]
    public void TheBoardHas37NumberedCellsInHexRowsWithEqualNeighboursGroupedAndCreateMakesANewOne()
    {
        using (var play = Play.HexGame())
        {
            // Show prints the board after this header, one hex row per line. TrimEnd drops the
            // last newline so no empty row is counted.
            string[] rows = play.Show().Split("board (cell:number):\n")[1].TrimEnd().Split('\n');
            // 4 + 5 + 6 + 7 + 6 + 5 + 4 = 37, which is 3·3² + 3·3 + 1 for a radius of 3.
            Assert.Equal(new[] { 4, 5, 6, 7, 6, 5, 4 }, rows.Select(row => row.Split(' ', System.StringSplitOptions.RemoveEmptyEntries).Length));
            Assert.DoesNotContain(-1, Play.Numbers());
            HexGrid grid = Play.Find<HexGrid>();
            foreach (HexItem cell in Play.Cells)
            {
                // Grouping must match the neighbours exactly. A cell with an equal neighbour has a
                // group that holds itself and only its number; a cell without one must not have
                // such a group.
                bool equalNeighbour = grid.GetNeighbours(cell.cIndex).Any(index => grid.GetItem(index).block.Number == cell.block.Number);
                Assert.Equal(equalNeighbour, cell.connected != null && cell.connected.Contains(cell) && cell.connected.All(item => item.block.Number == cell.block.Number));
            }

            string created = play.Run("press HexGameboard.OnCreateClick", "wait 0.5");
            Assert.DoesNotContain("Exception", created);
            Assert.Equal(37, Play.Cells.Length);
            Assert.DoesNotContain(-1, Play.Numbers());

            // Another radius keeps 3r² + 3r + 1 of the cells it is given: 7 for radius 1.
            HexGrid small = new GameObject("Small").AddComponent<HexGrid>();
            small.radius = 1;
            // Ten cells are given where radius 1 needs 7, so Create leaves 3 out.
            small.unsortedGrid = Play.Cells.Take(10).ToArray();
            Assert.Equal(7, small.Create().Length);
        }
    }

    [Fact]
    public void MergeRaisesTheTappedCellScoresAndLetsTheLinesFallAndRefill()
    {
        using (var play = Play.HexGame())
        {
            HexItem tapped = Tappable();
            List<HexItem> group = tapped.connected;
            int number = tapped.block.Number;
            int[] before = Play.Numbers();

            string merged = play.Run("tap " + tapped.index, "wait 1");
            int[] after = Play.Numbers();
            Assert.Contains("Sound: number" + (number + 1), merged);
            Assert.Equal(number + 1, after[tapped.index]);
            // Points are the new number times the group's size: three 4s make a 5 and score 15.
            Assert.Equal((number + 1) * group.Count, Play.Find<Score>().Points);
            Assert.DoesNotContain(-1, after);
            // Each line along (0, 1, -1) keeps its blocks in order with the holes closed.
            foreach (IGrouping<int, HexItem> line in Play.Cells.GroupBy(cell => cell.cIndex.i))
            {
                // The expected line is built from the board before the tap. Going from the largest
                // k, the group members other than the tapped cell drop out, and the tapped cell
                // counts as number + 1. After the fall, these values fill the line's first cells
                // from the largest k; Take leaves the refilled rest unchecked.
                List<int> kept = line.OrderByDescending(cell => cell.cIndex.k).Where(cell => cell == tapped || !group.Contains(cell)).Select(cell => cell == tapped ? number + 1 : before[cell.index]).ToList();
                Assert.Equal(kept, line.OrderByDescending(cell => cell.cIndex.k).Take(kept.Count).Select(cell => after[cell.index]));
            }

            // First throws if every cell is grouped. Tapping a cell with no group does nothing, so
            // the board stays as it was after the merge.
            HexItem lone = Play.Cells.First(cell => cell.connected == null);
            play.Run("tap " + lone.index, "wait 1");
            Assert.Equal(after, Play.Numbers());
        }
    }

    [Fact]
    public void UndoRestoresTheBoardBeforeTheMergeOnceAndPlayGoesOn()
    {
        using (var play = Play.HexGame())
        {
            int[] before = Play.Numbers();
            // The last member along its line: its own block falls into the group's holes.
            HexItem tapped = Tappable().connected.OrderBy(cell => cell.cIndex.k).First();
            play.Run("tap " + tapped.index, "wait 1");
            Assert.NotEqual(before, Play.Numbers());

            // Only one undo is kept: the first plays a click and restores the board, and the
            // second plays nothing and changes nothing.
            Assert.Contains("Sound: click", play.Run("press HexGameboard.OnRevertClick", "wait 1"));
            Assert.Equal(before, Play.Numbers());
            Assert.DoesNotContain("Sound:", play.Run("press HexGameboard.OnRevertClick", "wait 1"));
            Assert.Equal(before, Play.Numbers());

            int points = Play.Find<Score>().Points;
            // A tap after the undo still merges and adds points.
            play.Run("tap " + Tappable().index, "wait 1");
            Assert.True(Play.Find<Score>().Points > points);
        }
    }

    [Fact]
    public void RemovingOneBlockLetsItsLineFallAndRefillsAndRefusesUndo()
    {
        using (var play = Play.HexGame())
        {
            // This is the cell with the largest k that still has an in-bound (0, 1, -1) neighbour.
            // That neighbour's block is the one that falls into it.
            HexItem first = Play.Cells.OrderByDescending(cell => cell.cIndex.k).First(cell => Play.Find<HexGrid>().IsInBound(cell.cIndex + new CubeIndex(0, 1, -1)));
            HexItem above = Play.Find<HexGrid>().GetItem(first.cIndex + new CubeIndex(0, 1, -1));
            int[] before = Play.Numbers();

            // Pressing the toggle before the tap makes the tap remove only that one block.
            play.Run("press HexGameboard.OnRemoveSingleToggleClick", "tap " + first.index, "wait 1");
            Assert.Equal(before[above.index], Play.Numbers()[first.index]);
            Assert.DoesNotContain(-1, Play.Numbers());
            // An undo after a single removal plays no click, since nothing was kept to restore.
            Assert.DoesNotContain("Sound:", play.Run("press HexGameboard.OnRevertClick", "wait 1"));
        }
    }

    [Fact]
    public void NoGroupLeftEndsTheGameSavesTheHexRecordAndShowsAnUncloseablePopupAfterItsDelay()
    {
        using (var play = Play.HexGame())
        {
            // A merge first gives nonzero points, so the saved hex record can be told apart from
            // the square record, which stays 0.
            play.Run("tap " + Tappable().index, "wait 1");
            Score score = Play.Find<Score>();
            NoGroups();
            // Removing a line end on a board with no group ends the game. Half a second later the
            // game over is logged and saved, but no popup is shown yet, and with no ad due there
            // is no Advertisement block either.
            string over = play.Run("press HexGameboard.OnRemoveSingleToggleClick", "tap " + LineEnd().index, "wait 0.5", "show");
            Assert.Contains("Analytics: HexGameover score_number=level" + score.Number, over);
            Assert.Equal(score.Points, GeneralSettings.HexHighScorePoints);
            Assert.Equal(score.Number, GeneralSettings.HexHighScoreNumber);
            Assert.Equal(0, GeneralSettings.HighScorePoints);
            Assert.DoesNotContain("Game over", over);
            Assert.DoesNotContain("Advertisement", over);

            // By 1.5 seconds the popup shows the points and then the number. Escape neither closes
            // it nor opens the pause popup.
            string popup = play.Run("wait 1", "key escape", "wait 0.5", "show");
            Assert.Contains("Text \"Game over\"\nText \"" + score.Points + "\"\nText \"" + score.Number + "\"", popup);
            Assert.DoesNotContain("PausePopup", popup);
            Assert.Contains("Sound: gameover", popup);

            // Restart clears the popup and the points, and the menu button goes to the menu scene.
            Assert.DoesNotContain("Game over", play.Run("press HexGameScreen.OnRestartClick", "wait 1", "show"));
            Assert.Equal(0, Play.Find<Score>().Points);
            Assert.Contains("scene: menu", play.Run("press HexGameScreen.OnMenuClick", "wait 1", "show"));
        }
    }

    [Fact]
    public void GameOverWhenAnAdIsDueShowsTheAdsBlockAndInterstitialThenTheGameOverAtOnce()
    {
        // Waiting 30 seconds first makes an interstitial due before the game starts. The logo
        // press switches the menu to hex mode.
        using (var play = new Play("wait 30"))
        {
            play.Run("press MenuScreen.OnLogoClick", "press MenuScreen.OnPlayClick", "wait 1");
            NoGroups();
            string over = play.Run("press HexGameboard.OnRemoveSingleToggleClick", "tap " + LineEnd().index, "wait 0.5", "show");
            // The analytics event is printed before the stub prints the show. The Advertisement
            // block stays through escape and gives way to the game over within 2 seconds, which
            // uses up the due interstitial.
            Assert.True(over.IndexOf("Analytics: InterstitialShow") < over.IndexOf("Appodeal: showing interstitial"));
            Assert.Contains("Advertisement", over);
            Assert.Contains("Advertisement", play.Run("key escape", "show"));
            string gameOver = play.Run("wait 2", "show");
            Assert.DoesNotContain("Advertisement", gameOver);
            Assert.Contains("Game over", gameOver);
            Assert.False(AdsManager.Instance.HasInterstitial());
        }
    }

    [Fact]
    public void TimedModeShowsItsPopupFirstFreezesThenDrainsResetsOnAMoveAndTimesOut()
    {
        using (var play = new Play())
        {
            // A hex best number of 9 unlocks timed play. Restart starts a session that reads the
            // saved value.
            GeneralSettings.HexHighScoreNumber = 9;
            PlayerPrefs.Save();
            play.Restart();
            play.Run("wait 1", "press MenuScreen.OnLogoClick", "press MenuScreen.OnPlayTimedClick", "wait 1");
            TimerController timer = Play.Find<TimerController>();
            // While the mode's popup is open, the timer stays at its full 2 seconds.
            Assert.Contains("Time mode: 2 seconds for each move.", play.Run("wait 3", "show"));
            Assert.Equal(2f, timer.currentTime);

            // Once the popup is closed the timer drains: 2 - 1.5 = 0.5 left. A tap sets it back to
            // 2, and half a second later about 1.5 remain.
            play.Run("press GamePopupManager.CloseActive", "wait 1.5");
            Assert.InRange(timer.currentTime, 0.4f, 0.6f);
            play.Run("tap " + Tappable().index, "wait 0.5");
            Assert.InRange(timer.currentTime, 1.5f, 2f);

            // 1.5 more seconds use up the time, and the next half second shows the game over with
            // its time-up text.
            string over = play.Run("wait 1.5", "wait 0.5", "show");
            Assert.Contains("Analytics: HexGameover", over);
            Assert.Contains("Time is up!", over);
        }
    }

    [Fact]
    public void TheFirstTenOpensTheCompletePopupOnce()
    {
        using (var play = Play.HexGame())
        {
            Score score = Play.Find<Score>();
            // The first score of 10 opens the popup. After escape closes it, a second 10 opens
            // nothing.
            score.UpdateScore(10, 2);
            Assert.Contains("You made 10!", play.Run("wait 0.5", "show"));
            score.UpdateScore(10, 2);
            Assert.DoesNotContain("You made 10!", play.Run("key escape", "wait 0.5", "show"));
        }
    }

    [Fact]
    public void PauseOpensWithTheButtonOrEscapeHelpFromPauseReplacesItAndEscapeCloses()
    {
        using (var play = Play.HexGame())
        {
            // The pause popup is recognised by its restart button. Help replaces it, escape from
            // help brings pause back, and the next escape closes it.
            Assert.Contains("HexGameScreen.OnRestartClick", play.Run("press HexGameScreen.OnPauseClick", "wait 0.5", "show"));
            string help = play.Run("press HexGameScreen.OnHelpClick", "wait 0.5", "show");
            Assert.Contains("Tap a group of equal neighbours", help);
            Assert.DoesNotContain("HexGameScreen.OnRestartClick", help);
            Assert.DoesNotContain("Tap a group", play.Run("key escape", "wait 0.5", "show"));
            Assert.Contains("HexGameScreen.OnRestartClick", play.Run("key escape", "wait 0.5", "show"));
            Assert.DoesNotContain("HexGameScreen.OnRestartClick", play.Run("key escape", "wait 0.5", "show"));
        }
    }
}

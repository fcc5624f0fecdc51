/*
 * Plays level 02 through the engine host. Each test opens a fresh game, marks 1001 cleared so 02
 * is unlocked, and starts it with TestGame.Play, which taps the level's button on the campaign
 * select. The bus is moved with Scenes.DriveTo or EngineHost.Meet, and frames run until a
 * condition holds. The asserts then read the HUD, the game state, the tickets and the level record
 * read back through TestGame.Saved. Victory, defeat, the no-tickets popup, turning, and the timer
 * with its stop counting are each covered.
 */
using System.Collections.Generic;
using System.Linq;
using Project.Core;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Program;

public class LevelTests
{
    [Fact]
    public void LevelPlayedToVictory()
    {
        TestGame.Open();
        TestGame.Clear(1001);
        // With run false, Play returns right after the tap, so the countdown can be watched from
        // its first value.
        TestGame.Play("02", run: false);

        var counter = Find<Text>("Counter");
        var shown = new List<string>();
        Assert.True(EngineHost.RunUntil(() =>
        {
            // A text is recorded only when it differs from the last one kept, so the list holds
            // the sequence of shown values rather than one entry per frame.
            if (shown.LastOrDefault() != counter.text) shown.Add(counter.text);
            // The wait ends when the HUD canvas turns interactable, and by then the counter must
            // have shown 3, 2, 1, GO and then nothing.
            return Find<CanvasGroup>("HudCanvas").interactable;
        }));
        Assert.Equal(new[] { "3", "2", "1", "GO", "" }, shown);
        Assert.Equal(GameState.GameStateEnum.Live, GameState.State);
        // Starting the run has cost one ticket from the opening 50, and the timer still reads its
        // full 20.
        Assert.Equal(49, EnergyManager.Instance.EnergyData.Amount);
        Assert.Equal("20", Find<Text>("Timer").text);

        // The route is stop 0, the corner, a right turn, stop 1, then the terminal, which gives
        // two completed stops and a timer that has started counting down.
        Assert.True(Scenes.DriveTo(Scenes.Stops[0]));
        Assert.True(Scenes.DriveTo(Scenes.Corner));
        Tap(Find<TurnRightButton>("TurnRight"));
        Assert.True(Scenes.DriveTo(Scenes.Stops[1]));
        Assert.Equal("2", Find<Text>("StopsCompleted").text);
        Assert.NotEqual("20", Find<Text>("Timer").text);
        Assert.True(Scenes.DriveTo(Scenes.Terminal));

        var victory = Find<CanvasGroup>("VictoryCanvas");
        Assert.True(EngineHost.RunUntil(() => victory.interactable));
        Assert.Equal(1f, victory.alpha);
        // Saved reads the level's record back through CampaignProgress.Load, so these asserts
        // check what was written.
        var saved = TestGame.Saved(1002);
        Assert.True(saved.IsCleared);
        Assert.Equal(1, saved.Attempts);
        // The clear time is only bounded, to between 4 and 8 seconds, rather than fixed.
        Assert.InRange(saved.BestClearingTimeInSeconds.Value, 4, 8);
        Assert.True(TestGame.Sent("level_complete"));

        Tap(Find<Button>("Continue"));
        // Continue returns to campaign select, where 03 is now playable because 02 was cleared.
        Assert.True(LevelButton("03").interactable);
    }

    [Fact]
    public void WithoutTicketsThePopupComesAndLeadsToTheShop()
    {
        TestGame.Open();
        // Using up all 50 tickets first makes starting 02 bring the no-tickets popup, and the
        // countdown counter stays empty.
        EnergyManager.Instance.Consume(50);
        TestGame.Clear(1001);
        TestGame.Play("02", run: false);
        var popup = Find<CanvasGroup>("NoTicketsCanvas");
        Assert.True(EngineHost.RunUntil(() => popup.interactable && popup.alpha == 1f));
        Assert.Equal("", Find<Text>("Counter").text);

        Tap(popup.GetComponentInChildren<Button>());
        // The popup's button opens the shop scene, which is checked by its scene name.
        Assert.Equal("05 - Shop", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TurnButtonsTurnTheBusAsItDrives()
    {
        TestGame.Open();
        TestGame.Clear(1001);
        TestGame.Play("02");
        var bus = Scenes.Bus.GetComponent<BusController_2>();
        var start = bus.transform.position;
        EngineHost.RunSeconds(1);
        // One second of driving moves the bus between 6 and 7 units along y, its starting heading.
        Assert.InRange(bus.transform.position.y - start.y, 6f, 7f);

        Tap(Find<TurnLeftButton>("TurnLeft"));
        // Each tap turns the heading a quarter turn. From up, left gives (-1, 0), one right gives
        // back (0, 1), and a second right gives (1, 0).
        Assert.Equal((-1f, 0f), (bus.direction.x, bus.direction.y));
        Tap(Find<TurnRightButton>("TurnRight"));
        Tap(Find<TurnRightButton>("TurnRight"));
        Assert.Equal((1f, 0f), (bus.direction.x, bus.direction.y));
    }

    [Fact]
    public void TimerFlashesAtFiveSecondsAndEachStopCountsOnce()
    {
        TestGame.Open();
        TestGame.Clear(1001);
        TestGame.Play("02");
        var timer = Find<Text>("Timer");
        var flash = timer.GetComponent<Animator>();
        Assert.True(EngineHost.RunUntil(() => timer.text == "6"));
        Assert.False(flash.GetBool("Flash"));
        Assert.True(EngineHost.RunUntil(() => timer.text == "5"));
        // The flash flag is still off when the timer shows 6 and is set once it shows 5.
        Assert.True(flash.GetBool("Flash"));

        EngineHost.Meet(Scenes.Bus, Scenes.Stops[0]);
        // Meeting the same stop twice counts it once.
        EngineHost.Meet(Scenes.Bus, Scenes.Stops[0]);
        Assert.Equal("1", Find<Text>("StopsCompleted").text);
        EngineHost.Meet(Scenes.Bus, Scenes.Terminal);
        // Reaching the terminal with only one of two stops done leaves the level live rather than
        // ending it.
        Assert.Equal(GameState.GameStateEnum.Live, GameState.State);
    }

    [Fact]
    public void TimeRunningOutFailsTheLevelButKeepsAnEarlierClear()
    {
        TestGame.Open();
        TestGame.Clear(1001);
        TestGame.Play("02");
        Scenes.DriveTo(Scenes.Stops[0]);
        Scenes.DriveTo(Scenes.Corner);
        Tap(Find<TurnRightButton>("TurnRight"));
        Scenes.DriveTo(Scenes.Stops[1]);
        Scenes.DriveTo(Scenes.Terminal);
        // A first run clears 02, so the failed run below can be compared with this saved record.
        var cleared = TestGame.Saved(1002);

        TestGame.Play("02");
        var defeat = Find<CanvasGroup>("DefeatCanvas");
        // The second run is left to time out, and the defeat canvas comes with the timer at 0 and
        // a level_fail event.
        Assert.True(EngineHost.RunUntil(() => defeat.interactable));
        Assert.Equal("0", Find<Text>("Timer").text);
        Assert.True(TestGame.Sent("level_fail"));
        EngineHost.RunSeconds(1);
        // One second into the defeat, the music has dropped to between 0.05 and 0.1 volume.
        Assert.InRange(MusicController.Instance.GetComponent<AudioSource>().volume, 0.05f, 0.1f);
        var saved = TestGame.Saved(1002);
        // The failed attempt raises Attempts to 2 but keeps the clear flag, best time and first
        // clear date from the earlier run.
        Assert.Equal(2, saved.Attempts);
        Assert.True(saved.IsCleared);
        Assert.Equal(cleared.BestClearingTimeInSeconds, saved.BestClearingTimeInSeconds);
        Assert.Equal(cleared.FirstClearedDate, saved.FirstClearedDate);

        Tap(Find<Button>("Retry"));
        Assert.True(EngineHost.RunUntil(() => GameState.State == GameState.GameStateEnum.Live));
        // Retry restarts the level, and the music volume goes back to 0.6.
        Assert.Equal(0.6f, MusicController.Instance.GetComponent<AudioSource>().volume, 2);
    }
}

/*
 * Checks the campaign select scene against saved progress, energy and player prefs. Each test
 * starts a fresh game with TestGame.Open, changes that state, then reloads the scene with
 * TestGame.Load so its buttons, badges and counters are rebuilt before the asserts read them.
 * Level progress is written through TestGame.Clear, which saves a cleared record for one level id.
 */
using System.Linq;
using Project.Constants;
using Project.Core;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Program;

public class CampaignSelectTests
{
    [Fact]
    public void OneButtonPerLevelUsableOnceThePreviousIsCleared()
    {
        TestGame.Open();
        TestGame.Load(GameConstants.CampaignSelectSceneName);
        // Buttons are reached through their CampaignLevelIcon components, and the asserts compare
        // them as ordered sequences, so they depend on the order in which the engine returns the
        // icons.
        var buttons = Object.FindObjectsOfType<CampaignLevelIcon>().Select(i => i.GetComponent<Button>()).ToList();
        Assert.Equal(new[] { "01", "02", "03" }, buttons.Select(b => b.GetComponentInChildren<Text>().text));
        // On a new data folder only the first level is playable, and the other two stay locked.
        Assert.Equal(new[] { true, false, false }, buttons.Select(b => b.interactable));

        TestGame.Clear(1001);
        // The scene is reloaded so the icons are rebuilt after level 1001 is saved as cleared.
        TestGame.Load(GameConstants.CampaignSelectSceneName);
        Assert.Equal(new[] { true, true, false }, Object.FindObjectsOfType<CampaignLevelIcon>().Select(i => i.GetComponent<Button>().interactable));
        // Level 2001 stays locked while 1002 and 1003 are uncleared and opens once 1003 is
        // cleared, with no reload needed between the saves and the check.
        Assert.False(CampaignManager.Instance.IsLevelUnlocked(2001));
        TestGame.Clear(1002);
        TestGame.Clear(1003);
        Assert.True(CampaignManager.Instance.IsLevelUnlocked(2001));
    }

    [Fact]
    public void LastPlayedLevelIsSelectedAndScrolledToAndAClickOpensALevel()
    {
        TestGame.Open();
        TestGame.Clear(1001);
        // The last-played id is set before the scene loads, and the asserts then expect button 02
        // to carry the "selected" sprite while 01 has none.
        GlobalVariables.LastLevelIdPlayed = 1002;
        TestGame.Load(GameConstants.CampaignSelectSceneName);
        Assert.Equal("selected", LevelButton("02").GetComponent<Image>().sprite.name);
        Assert.Null(LevelButton("01").GetComponent<Image>().sprite);
        // With three levels and the middle one selected, the scroll sits at its midpoint, 0.5,
        // compared to three decimal places.
        Assert.Equal(0.5f, Find<ScrollRect>("Levels").horizontalNormalizedPosition, 3);

        Tap(LevelButton("01"));
        // Tapping level 01 opens the tutorial and records world 1, level 1 and id 1001 as both
        // current and last played, replacing the 1002 set above.
        Assert.Equal(Scenes.Tutorial, SceneManager.GetActiveScene().name);
        Assert.Equal((1001, 1, 1, 1001), (GlobalVariables.CurrentLevelId, GlobalVariables.CurrentWorldNumber,
            GlobalVariables.CurrentLevelNumber, GlobalVariables.LastLevelIdPlayed));
    }

    [Fact]
    public void NewLevelsBadgeShowsOnceForEachLargerLevelCount()
    {
        TestGame.Open();
        TestGame.Load(GameConstants.CampaignSelectSceneName);
        // The badge shows on the first visit, hides on the next, and shows again after the stored
        // level count is lowered to 2, below the game's count.
        Assert.True(Find<Image>("NewLevels").enabled);
        TestGame.Load(GameConstants.CampaignSelectSceneName);
        Assert.False(Find<Image>("NewLevels").enabled);
        PlayerPrefs.SetInt("totalNumberOfLevelsInGameSinceLastRelease", 2);
        TestGame.Load(GameConstants.CampaignSelectSceneName);
        Assert.True(Find<Image>("NewLevels").enabled);
    }

    [Fact]
    public void TicketCounterAndLowTicketsWarning()
    {
        TestGame.Open();
        TestGame.Load(GameConstants.CampaignSelectSceneName);
        Assert.Equal("50", Find<Text>("Amount").text);
        // Tickets start at 50 with no warning, and consuming 40 leaves 10, at which the
        // low-tickets image shows after a reload.
        Assert.False(Find<Image>("TicketsLow").enabled);

        EnergyManager.Instance.Consume(40);
        TestGame.Load(GameConstants.CampaignSelectSceneName);
        Assert.Equal("10", Find<Text>("Amount").text);
        Assert.True(Find<Image>("TicketsLow").enabled);

        EnergyManager.Instance.UnlockInfiniteEnergy();
        // One frame is enough for the counter to switch to the infinity sign, with no scene
        // reload.
        EngineHost.RunFrames(1);
        Assert.Equal("∞", Find<Text>("Amount").text);
    }
}

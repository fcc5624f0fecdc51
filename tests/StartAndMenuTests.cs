/*
 * Covers the game's start and its main menu. This includes first-start tickets and the campaign
 * file, tickets returned between starts, and the intro's fade and tap-to-start. It also covers the
 * menu's version label, privacy link and scene loaders, the square button's motion, and the music
 * and effects toggles. A restart is done by calling TestGame.Open again on the same data path, and
 * timed behaviour by running frames or seconds on the engine host.
 */
using System;
using System.IO;
using Project.Constants;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Program;

public class StartAndMenuTests
{
    [Fact]
    public void FirstStartGivesFiftyTicketsAndSavesTheCampaign()
    {
        var dataPath = TestGame.Open();
        Assert.Equal(50, EnergyManager.Instance.EnergyData.Amount);
        // A first start writes exactly one .dat file under CampaignData.
        Assert.Single(Directory.GetFiles(Path.Combine(dataPath, "CampaignData"), "*.dat"));
        Assert.True(TestGame.Sent("game_start"));
    }

    /// <summary>
    /// Each case gives the tickets left, the minutes since the last reward and the tickets expected
    /// after a restart. Five tickets with 65 minutes become 8, five with 600 minutes stop at 10,
    /// and 12 stays at 12 because it is already above 10.
    /// </summary>
    [Theory]
    [InlineData(5, 65, 8)]
    [InlineData(5, 600, 10)]
    [InlineData(12, 600, 12)]
    public void LaterStartAddsTicketsThatCameBack(int tickets, int minutesAgo, int expected)
    {
        var dataPath = TestGame.Open();
        // LastRewarded is pushed back by the case's minutes, and consuming 50 minus tickets leaves
        // exactly that many.
        EnergyManager.Instance.EnergyData.LastRewarded = DateTime.UtcNow.AddMinutes(-minutesAgo);
        EnergyManager.Instance.Consume(50 - tickets);

        TestGame.Open(dataPath);
        Assert.Equal(expected, EnergyManager.Instance.EnergyData.Amount);
    }

    [Fact]
    public void IntroFadesInAndTapToStartOpensTheMainMenuOnceEnabled()
    {
        TestGame.Open();
        var tint = UnityEngine.Object.FindObjectOfType<TintCanvasController>().GetComponent<CanvasGroup>();
        Assert.Equal(1f, tint.alpha);
        // The tint starts opaque without blocking taps and is fully clear after one second.
        Assert.False(tint.blocksRaycasts);
        EngineHost.RunSeconds(1);
        Assert.Equal(0f, tint.alpha);

        var intro = UnityEngine.Object.FindObjectOfType<IntroController>();
        Tap(intro.TapToStartButton);
        // A tap before EnableButton leaves the intro active, and after it the same tap opens the
        // main menu.
        Assert.Equal(Scenes.Intro, SceneManager.GetActiveScene().name);
        intro.EnableButton();
        Tap(intro.TapToStartButton);
        Assert.Equal(GameConstants.MainMenuSceneName, SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void MainMenuShowsTheVersionOpensThePrivacyLinkAndLoadsScenes()
    {
        TestGame.Open();
        TestGame.Load(GameConstants.MainMenuSceneName);
        Assert.Equal("Version: 1.0", Find<Text>("Version").text);

        var printed = new StringWriter();
        var console = Console.Out;
        // Console output is captured around the privacy tap, where the privacy address is expected
        // to appear, and the previous writer is restored before the assert.
        Console.SetOut(printed);
        Tap(Find<Button>("Privacy"));
        Console.SetOut(console);
        Assert.Contains("https://app-privacy.example/privacy.html", printed.ToString());

        var play = Find<Button>("Play");
        play.GetComponent<SceneLoader>().Reload();
        EngineHost.RunFrames(2);
        // After the reload and two frames, the old Play button compares equal to null, which in
        // Unity means its object was destroyed, while the main menu stays active.
        Assert.True(play == null);
        Assert.Equal(GameConstants.MainMenuSceneName, SceneManager.GetActiveScene().name);
        Tap(Find<Button>("Play"));
        Assert.Equal(GameConstants.CampaignSelectSceneName, SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void SquareButtonMovesFiveDownAndBack()
    {
        TestGame.Open();
        TestGame.Load(GameConstants.MainMenuSceneName);
        var square = Find<SquareButton>("Play");
        var rect = square.GetComponent<RectTransform>();
        square.MoveDown();
        EngineHost.RunSeconds(0.5f);
        // MoveDown moves the button 5 units down within half a second, and Reset brings it back to
        // 0 within 0.7 seconds.
        Assert.Equal(-5f, rect.anchoredPosition.y);
        square.Reset();
        EngineHost.RunSeconds(0.7f);
        Assert.Equal(0f, rect.anchoredPosition.y);
    }

    [Fact]
    public void SettingsShowAndSwitchMusicAndEffects()
    {
        TestGame.Open();
        // Music is switched off in prefs before the menu loads, so its toggle starts off and the
        // music muted, while the effects toggle starts on.
        PlayerPrefs.SetInt("music", 0);
        TestGame.Load(GameConstants.MainMenuSceneName);
        var music = MusicController.Instance.GetComponent<AudioSource>();
        var sfx = SfxController.Instance.GetComponent<AudioSource>();
        var musicToggle = Find<Toggle>("MusicToggle");
        Assert.False(musicToggle.isOn);
        Assert.True(Find<Toggle>("SfxToggle").isOn);
        Assert.True(music.mute);

        // The volume is lowered first to show that turning music on sets it back to 0.6 and saves
        // 1 in prefs.
        music.volume = 0.2f;
        Tap(musicToggle);
        Assert.Equal((false, 0.6f, 1), (music.mute, music.volume, PlayerPrefs.GetInt("music")));
        Tap(musicToggle);
        Assert.Equal((true, 0), (music.mute, PlayerPrefs.GetInt("music")));

        Tap(Find<Button>("Shop"));
        // Tapping the shop button plays an effect.
        Assert.True(sfx.isPlaying);
        TestGame.Load(GameConstants.MainMenuSceneName);
        // The effects source is looked up again after the reload before effects are switched off.
        sfx = SfxController.Instance.GetComponent<AudioSource>();
        Tap(Find<Toggle>("SfxToggle"));
        Assert.Equal((true, 0), (sfx.mute, PlayerPrefs.GetInt("sfx")));
        Tap(Find<Button>("Privacy"));
        // With effects off, the privacy tap plays nothing.
        Assert.False(sfx.isPlaying);
    }
}

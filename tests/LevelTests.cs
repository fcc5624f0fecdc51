using Project.Constants;
using Project.Core;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    [Fact]
    public void LevelPlayedToVictory()
    {
        TestGame.Open();
        CampaignManager.Instance.SaveProgress(new CampaignLevelData { LevelId = 1001, LevelWorld = 1, LevelNumber = 1, IsCleared = true });
        SceneManager.LoadScene(GameConstants.CampaignSelectSceneName);
        EngineHost.RunFrames(2);
        Program.Tap(Program.LevelButton("02"));

        var counter = Program.Find<Text>("Counter");
        Assert.Equal("3", counter.text);
        Assert.True(EngineHost.RunUntil(() => counter.text == "GO"));
        Assert.True(EngineHost.RunUntil(() => Program.Find<CanvasGroup>("HudCanvas").interactable));
        Assert.Equal(49, EnergyManager.Instance.EnergyData.Amount);
        Assert.Equal("20", Program.Find<Text>("Timer").text);

        Assert.True(Scenes.DriveTo(Scenes.Stops[0]));
        Assert.True(Scenes.DriveTo(Scenes.Corner));
        Program.Tap(Program.Find<TurnRightButton>("TurnRight"));
        Assert.True(Scenes.DriveTo(Scenes.Stops[1]));
        Assert.Equal("2", Program.Find<Text>("StopsCompleted").text);
        Assert.NotEqual("20", Program.Find<Text>("Timer").text);
        Assert.True(Scenes.DriveTo(Scenes.Terminal));

        var victory = Program.Find<CanvasGroup>("VictoryCanvas");
        Assert.True(EngineHost.RunUntil(() => victory.interactable));
        Assert.Equal(1f, victory.alpha);
        int index;
        var saved = CampaignProgress.Instance.GetLevelData(CampaignProgress.Instance.Load(), 1002, out index);
        Assert.True(saved.IsCleared);
        Assert.Equal(1, saved.Attempts);
        Assert.InRange(saved.BestClearingTimeInSeconds.Value, 4, 8);

        Program.Tap(Program.Find<Button>("Continue"));
        Assert.True(Program.LevelButton("03").interactable);
    }
}

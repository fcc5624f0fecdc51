/*
 * Checks saved tickets and campaign progress across restarts. Each test opens a game on a data
 * folder and changes it through EnergyManager or CampaignManager. It then calls TestGame.Open
 * again with the same path, which resets static state, so the values checked are the ones read
 * back from storage.
 */
using Project.Core;
using Xunit;

public class SavedDataTests
{
    [Fact]
    public void TicketsNeverGoBelowZeroKeepInfiniteAndSurviveARestart()
    {
        var dataPath = TestGame.Open();
        // Consuming 60 of the 50 tickets stops at zero rather than going negative.
        EnergyManager.Instance.Consume(60);
        Assert.Equal(0, EnergyManager.Instance.EnergyData.Amount);
        // ForceAdd then gives 3 tickets and infinite energy is switched on, and both must come
        // back after the reopen.
        EnergyManager.Instance.ForceAdd(3);
        EnergyManager.Instance.UnlockInfiniteEnergy();

        TestGame.Open(dataPath);
        Assert.Equal((3, true), (EnergyManager.Instance.EnergyData.Amount, EnergyManager.Instance.EnergyData.IsInfinite));
    }

    [Fact]
    public void CampaignProgressMergesLevelByLevelAndSurvivesARestart()
    {
        var dataPath = TestGame.Open();
        CampaignManager.Instance.SaveProgress(new CampaignLevelData { LevelId = 1001, IsCleared = true, MaxStopsPicked = 3, Attempts = 2 });
        CampaignManager.Instance.SaveProgress(new CampaignLevelData { LevelId = 1002, MaxStopsPicked = 1, Attempts = 1 });
        // Saving a weaker record for 1001 keeps the clear flag, 3 stops and 2 attempts already
        // stored, while 1002 keeps its own 1 stop. This last save, for 1001, is what sets
        // LastLevelPlayed.
        CampaignManager.Instance.SaveProgress(new CampaignLevelData { LevelId = 1001, MaxStopsPicked = 1, Attempts = 1 });

        TestGame.Open(dataPath);
        var level1 = CampaignManager.Instance.GetCurrentLevelProgress(1001);
        Assert.Equal((true, 3, 2), (level1.IsCleared, level1.MaxStopsPicked, level1.Attempts));
        Assert.Equal(1, CampaignManager.Instance.GetCurrentLevelProgress(1002).MaxStopsPicked);
        Assert.Equal(1001, CampaignManager.Instance.CampaignData.LastLevelPlayed);
    }

    [Fact]
    public void LevelIsUnlockedWhenFirstOrOnceThePreviousIsCleared()
    {
        TestGame.Open();
        Assert.True(CampaignManager.Instance.IsLevelUnlocked(1001));
        Assert.False(CampaignManager.Instance.IsLevelUnlocked(1002));
        // A saved attempt without a clear leaves 1002 locked, and only a cleared 1001 opens it,
        // while 1003 stays locked because 1002 is not cleared.
        CampaignManager.Instance.SaveProgress(new CampaignLevelData { LevelId = 1001, Attempts = 1 });
        Assert.False(CampaignManager.Instance.IsLevelUnlocked(1002));
        TestGame.Clear(1001);
        Assert.True(CampaignManager.Instance.IsLevelUnlocked(1002));
        Assert.False(CampaignManager.Instance.IsLevelUnlocked(1003));
    }
}

using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Project.Constants;
using Project.Core;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Opens the game as a new process would: the game's static state back to its start, the store
/// declining, then the example's intro scene on the data folder (a new empty one unless given).
/// </summary>
public static class TestGame
{
    public static string Open(string dataPath = null)
    {
        foreach (var type in typeof(EnergyManager).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition))
        {
            foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly))
            {
                field.SetValue(null, field.FieldType == type ? Activator.CreateInstance(type, true)
                    : field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
            }
        }
        EngineHost.StorePays = false;
        dataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "bus-game-test-" + Guid.NewGuid().ToString("N"));
        Scenes.Launch(dataPath);
        return dataPath;
    }

    /// <summary>Opens the campaign select and taps the level's button; with run, waits until the run is live.</summary>
    public static void Play(string number, bool run = true)
    {
        Load(GameConstants.CampaignSelectSceneName);
        Program.Tap(Program.LevelButton(number));
        if (run) Assert.True(EngineHost.RunUntil(() => GameState.State == GameState.GameStateEnum.Live));
    }

    public static void Load(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
        EngineHost.RunFrames(3);
    }

    public static void Clear(int levelId)
    {
        CampaignManager.Instance.SaveProgress(new CampaignLevelData { LevelId = levelId, IsCleared = true, BestClearingTimeInSeconds = 9 });
    }

    public static CampaignLevelData Saved(int levelId)
    {
        int index;
        return CampaignProgress.Instance.GetLevelData(CampaignProgress.Instance.Load(), levelId, out index);
    }

    public static bool Sent(string eventName)
    {
        return EngineHost.AnalyticsEvents.Any(e => e.Key == eventName && (string)e.Value["player_id"] == SystemInfo.deviceUniqueIdentifier);
    }
}

using System;
using System.IO;
using System.Linq;
using Project.Constants;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

/// <summary>
/// Plays one run as a player would, on the data folder given as argument or on a new empty one,
/// printing what each screen shows.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        var dataPath = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "bus-game-" + Guid.NewGuid().ToString("N"));
        Console.WriteLine("Data folder: " + dataPath);
        Scenes.Launch(dataPath);

        EngineHost.RunSeconds(1);
        Show();
        // The intro animation's last frame calls EnableButton.
        Object.FindObjectOfType<IntroController>().EnableButton();
        Tap(Object.FindObjectOfType<IntroController>().TapToStartButton);
        Show();

        Tap(Find<Button>("Play"));
        Show();
        Tap(LevelButton("01"));
        PlayTutorial();

        Tap(Find<Button>("Continue"));
        Show();
        Tap(LevelButton("02"));
        EngineHost.RunUntil(() => Find<CanvasGroup>("HudCanvas").interactable);
        Show();
        EngineHost.RunUntil(() => Find<CanvasGroup>("DefeatCanvas").interactable);
        Show();

        Tap(Find<Button>("Menu"));
        EngineHost.RunFrames(2);
        Tap(Find<Button>("Shop"));
        Show();
        Tap(Find<Button>("StarterPack"));
        EngineHost.RunSeconds(1);
        Show();
    }

    /// <summary>Follows the tutorial prompt by prompt, picks the stops and drives back to the terminal.</summary>
    private static void PlayTutorial()
    {
        var guide = Object.FindObjectOfType<TutorialController>();
        Show();
        Tap(guide.TapToContinueButton);
        EngineHost.RunUntil(() => Find<CanvasGroup>("HudCanvas").interactable);
        Show();
        foreach (var step in new[] { 2, 3, 4, 5, 6, 7 })
        {
            Scenes.DriveTo(Scenes.TutorialSteps[step]);
            EngineHost.RunFrames(3);
            Show();
            Tap(new[] { guide.LeftButton, guide.RightButton, guide.TapToContinueButton }.First(b => b.interactable));
            if (step == 4) Scenes.DriveTo(Scenes.Stops[0]);
            if (step == 5) Scenes.DriveTo(Scenes.Stops[1]);
        }
        Scenes.DriveTo(Scenes.Terminal);
        EngineHost.RunUntil(() => Find<CanvasGroup>("VictoryCanvas").interactable);
        Show();
    }

    public static void Tap(Component target)
    {
        Console.WriteLine("> tap " + target.gameObject.name);
        EngineHost.Tap(target.gameObject);
        EngineHost.RunFrames(2);
    }

    public static T Find<T>(string objectName) where T : Component
    {
        return Object.FindObjectsOfType<T>().First(c => c.gameObject.name == objectName);
    }

    public static Button LevelButton(string number)
    {
        return Object.FindObjectsOfType<CampaignLevelIcon>().Select(i => i.GetComponent<Button>())
            .First(b => b.GetComponentInChildren<Text>().text == number);
    }

    /// <summary>Prints the screen: its scene, tickets, the canvases up, its texts and level buttons.</summary>
    private static void Show()
    {
        EngineHost.RunSeconds(1);
        var tickets = EnergyManager.Instance.EnergyData;
        Console.WriteLine("== " + SceneManager.GetActiveScene().name + " | tickets: " + (tickets.IsInfinite ? "∞" : tickets.Amount.ToString()));
        var up = Object.FindObjectsOfType<CanvasGroup>().Where(c => c.alpha > 0.99f && c.interactable && !c.GetComponent<TintCanvasController>());
        Console.WriteLine("   up: " + string.Join(", ", up.Select(c => c.gameObject.name)));
        foreach (var text in Object.FindObjectsOfType<Text>().Where(t => t.text != string.Empty && Visible(t) && !t.GetComponentInParent<CampaignLevelIcon>()))
        {
            Console.WriteLine("   " + text.gameObject.name + ": " + text.text.Replace("\n", " "));
        }
        foreach (var toggle in Object.FindObjectsOfType<Toggle>())
        {
            Console.WriteLine("   " + toggle.gameObject.name + ": " + (toggle.isOn ? "on" : "off"));
        }
        foreach (var icon in Object.FindObjectsOfType<CampaignLevelIcon>())
        {
            Console.WriteLine("   level " + icon.GetComponentInChildren<Text>().text + ": " + (icon.GetComponent<Button>().interactable ? "usable" : "locked"));
        }
    }

    /// <summary>Shown unless a canvas it lies on is faded out.</summary>
    private static bool Visible(Component component)
    {
        for (var t = component.transform; t != null; t = t.parent)
        {
            var canvas = t.GetComponent<CanvasGroup>();
            if (canvas != null && canvas.alpha < 0.01f) return false;
        }
        return true;
    }
}

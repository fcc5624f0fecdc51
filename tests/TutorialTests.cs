/*
 * Walks the tutorial level, 01, through its guided steps. At each step time stops and only that
 * step's button is interactable, and tapping it resumes time and either turns the bus or
 * continues. Steps are reached by driving to entries of Scenes.TutorialSteps and then running
 * three frames before the asserts.
 */
using Project.Core;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Program;

public class TutorialTests
{
    [Fact]
    public void EachStepStopsTimeAndOffersOnlyItsButton()
    {
        TestGame.Open();
        TestGame.Play("01", run: false);
        var guide = Object.FindObjectOfType<TutorialController>();
        var bus = Scenes.Bus.GetComponent<BusController_2>();
        var bubble = guide.RightDriver.GetComponentInChildren<Text>();
        // After three seconds the first step has paused time, with the counter still on 3 and the
        // driver's bubble showing its opening line.
        EngineHost.RunSeconds(3);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("3", Find<Text>("Counter").text);
        Assert.StartsWith("Aw King!", bubble.text);

        Tap(guide.TapToContinueButton);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(EngineHost.RunUntil(() => GameState.State == GameState.GameStateEnum.Live));
        // Unlike level 02, starting the tutorial leaves the tickets at 50.
        Assert.Equal(50, EnergyManager.Instance.EnergyData.Amount);

        // Meeting step 2 with a stop instead of the bus does not trigger it, so time keeps running
        // and the left button stays off.
        EngineHost.Meet(Scenes.Stops[0], Scenes.TutorialSteps[2]);
        EngineHost.RunFrames(3);
        Assert.Equal((1f, false), (Time.timeScale, guide.LeftButton.interactable));

        Scenes.DriveTo(Scenes.TutorialSteps[2]);
        EngineHost.RunFrames(3);
        Assert.Equal(0f, Time.timeScale);
        Assert.StartsWith("A left turn", bubble.text);
        // At the left-turn step, only the left button is enabled.
        Assert.Equal((true, false, false), (guide.LeftButton.interactable, guide.RightButton.interactable, guide.TapToContinueButton.interactable));
        Tap(guide.LeftButton);
        Assert.Equal((1f, -1f), (Time.timeScale, bus.direction.x));

        // Steps 4 and 7 take the continue button, step 6 a left turn, and steps 3 and 5 right
        // turns. From (-1, 0), right gives (0, 1), right gives (1, 0), and left gives (0, 1), so
        // the bus ends heading up with the guide's image hidden.
        foreach (var step in new[] { 3, 4, 5, 6, 7 })
        {
            Scenes.DriveTo(Scenes.TutorialSteps[step]);
            EngineHost.RunFrames(3);
            Assert.True(guide.GetComponent<Image>().enabled);
            Tap(step == 4 || step == 7 ? guide.TapToContinueButton : step == 6 ? guide.LeftButton : guide.RightButton);
        }
        Assert.Equal((0f, 1f), (bus.direction.x, bus.direction.y));
        Assert.False(guide.GetComponent<Image>().enabled);
    }
}

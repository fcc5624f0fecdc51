using System;
using System.IO;
using System.Linq;
using IsoTools.Physics;
using Project.Constants;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds each scene of the build by name with the objects, fields, tags and button
/// wiring that the scene holds (art is blank), and drives the bus as a player's eyes and hands would.
/// </summary>
public static class Scenes
{
    public const string Intro = "01 - Intro";
    public const string Tutorial = "10 - Campaign 1-01";

    public static readonly string[] BuildList =
    {
        Intro, GameConstants.MainMenuSceneName, GameConstants.CampaignSelectSceneName, GameConstants.ShopSceneName,
        Tutorial, "10 - Campaign 1-02", "10 - Campaign 1-03"
    };

    /// <summary>The level's colliders: the bus, its stops and terminal, and the tutorial's steps by number.</summary>
    public static IsoCollider Bus;
    public static IsoCollider[] Stops;
    public static IsoCollider Terminal;
    public static IsoCollider[] TutorialSteps;

    /// <summary>Where a level's road turns right, outside the tutorial.</summary>
    public static readonly Vector3 Corner = new Vector3(0, 16, 0);

    /// <summary>Opens the game on the data folder, with the store's products and prices.</summary>
    public static void Launch(string dataPath)
    {
        EngineHost.StoreCatalogue["StarterEnergyPack"] = "$0.99";
        EngineHost.StoreCatalogue["VeteranEnergyPack"] = "$1.99";
        EngineHost.StoreCatalogue["InfiniteEnergyPack"] = "$4.99";
        EngineHost.Boot(dataPath, Build, BuildList.Select(s => "Assets/Scenes/" + s + ".unity").ToArray());
        EngineHost.RunFrames(1);
    }

    public static void Build(string sceneName)
    {
        Make("Tint", null, typeof(CanvasGroup), typeof(TintCanvasController));
        new GameObject("Music", typeof(AudioSource), typeof(MusicController));
        new GameObject("Sfx", typeof(AudioSource), typeof(SfxController));
        switch (sceneName)
        {
            case Intro: BuildIntro(); break;
            case GameConstants.MainMenuSceneName: BuildMainMenu(); break;
            case GameConstants.CampaignSelectSceneName: BuildCampaignSelect(); break;
            case GameConstants.ShopSceneName: BuildShop(); break;
            default: BuildLevel(sceneName == Tutorial); break;
        }
    }

    public static void BuildIntro()
    {
        new GameObject("Launcher", typeof(GameLauncher));
        var intro = Make("Intro", null, typeof(IntroController)).GetComponent<IntroController>();
        intro.TapToStartButton = SceneButton("TapToStart", intro.transform, GameConstants.MainMenuSceneName);
        intro.TapToStartButton.interactable = false;
    }

    public static void BuildMainMenu()
    {
        Make("Version", null, typeof(Text), typeof(Version));
        SceneButton("Play", null, GameConstants.CampaignSelectSceneName).gameObject.AddComponent<SquareButton>();
        SceneButton("Shop", null, GameConstants.ShopSceneName);
        var privacy = MakeButton("Privacy", null, null, typeof(PrivacyPolicyLink));
        privacy.onClick.AddListener(privacy.GetComponent<PrivacyPolicyLink>().OpenPrivacyLink);

        var settings = Make("Settings", null, typeof(SettingsController)).GetComponent<SettingsController>();
        settings.musicToggle = MakeToggle("MusicToggle", settings.transform, settings.OnMusicToggle);
        settings.sfxToggle = MakeToggle("SfxToggle", settings.transform, settings.OnSfxToggle);
    }

    public static void BuildCampaignSelect()
    {
        Label("Amount", Make("Tickets", null, typeof(EnergyController)).transform);
        Make("TicketsLow", null, typeof(Image), typeof(TicketsRunningLow));
        Make("NewLevels", null, typeof(Image), typeof(NewLevelsAdded));

        var levelButton = MakeButton("lvl", null, null, typeof(IsLevelUnlocked), typeof(CampaignLevelIcon), typeof(SceneLoader)).gameObject;
        ((RectTransform)levelButton.transform).sizeDelta = new Vector2(120, 120);
        levelButton.GetComponent<IsLevelUnlocked>().selectedImage = new Sprite { name = "selected" };
        Label("Number", levelButton.transform);
        EngineHost.Prefab(levelButton);

        var scroll = Make("Levels", null, typeof(ScrollRect));
        var viewport = Make("Content", scroll.transform, typeof(CampaignViewportController)).GetComponent<CampaignViewportController>();
        viewport.lvlWorldNumber = 1;
        viewport.lvlButtonPrefab = levelButton;

        SceneButton("Back", null, GameConstants.MainMenuSceneName);
        SceneButton("Shop", null, GameConstants.ShopSceneName);
    }

    public static void BuildShop()
    {
        Label("Amount", Make("Tickets", null, typeof(EnergyController)).transform);
        new GameObject("IAP", typeof(UnityIAPStoreListener));

        var store = Make("Store", null, typeof(StoreController)).GetComponent<StoreController>();
        store.StoreCanvas = MakeCanvas("StoreCanvas", store.transform, 1);
        store.StarterPackButton = PackButton("StarterPack", store.StoreCanvas.transform, store, "StarterEnergyPack");
        store.VeteranPackButton = PackButton("VeteranPack", store.StoreCanvas.transform, store, "VeteranEnergyPack");
        store.InfiniteEnergyButton = PackButton("InfinitePack", store.StoreCanvas.transform, store, "InfiniteEnergyPack");
        store.PopupCanvas = MakeCanvas("PopupCanvas", store.transform, 0);
        store.ConnectionLostCanvas = MakeCanvas("ConnectionLostCanvas", store.transform, 0);
        Label("Message", store.ConnectionLostCanvas.transform, "Connection lost");
        store.ToasterAnimator = Make("Toaster", store.PopupCanvas.transform, typeof(Animator)).GetComponent<Animator>();
        Label("Text", store.ToasterAnimator.transform);

        SceneButton("Back", null, GameConstants.CampaignSelectSceneName);
    }

    public static void BuildLevel(bool tutorial)
    {
        var camera = new GameObject("Main Camera", typeof(Camera), typeof(Camera_SmoothFollow2d), typeof(Camera_SmoothPosition), typeof(Camera_SmoothZoom));
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);

        var level = new GameObject("Level", typeof(CampaignLevelController)).GetComponent<CampaignLevelController>();
        level.secondsToCompleteLevel = tutorial ? 60 : 20;
        level.stopsToCompleteLevel = 2;

        var menu = Make("LevelMenu", null, typeof(LevelMenuController)).GetComponent<LevelMenuController>();
        menu.victorySound = new AudioClip { name = "victory" };
        menu.defeatSound = new AudioClip { name = "defeat" };
        menu.StartCanvas = MakeCanvas("StartCanvas", menu.transform, 1);
        Make("Counter", menu.StartCanvas.transform, typeof(Text), typeof(StartGameCounter));

        menu.HudCanvas = MakeCanvas("HudCanvas", menu.transform, 0);
        var hud = menu.HudCanvas.gameObject.AddComponent<HudController>();
        hud.timerText = Make("Timer", hud.transform, typeof(Animator), typeof(Text)).GetComponent<Text>();
        hud.stopsNeededText = Label("StopsNeeded", hud.transform);
        hud.stopsCompletedText = Label("StopsCompleted", hud.transform, "0");
        Make("TurnLeft", hud.transform, typeof(Image), typeof(TurnLeftButton));
        Make("TurnRight", hud.transform, typeof(Image), typeof(TurnRightButton));

        menu.VictoryCanvas = MakeCanvas("VictoryCanvas", menu.transform, 0);
        var victory = menu.VictoryCanvas.gameObject.AddComponent<VictoryScreenController>();
        victory.driverAnimator = Make("Driver", victory.transform, typeof(Animator)).GetComponent<Animator>();
        Label("Title", victory.transform, "Level cleared!");
        SceneButton("Continue", victory.transform, GameConstants.CampaignSelectSceneName);

        menu.DefeatCanvas = MakeCanvas("DefeatCanvas", menu.transform, 0);
        menu.DefeatCanvas.gameObject.AddComponent<DefeatScreenController>();
        Label("Title", menu.DefeatCanvas.transform, "Time's up!");
        var retry = MakeButton("Retry", menu.DefeatCanvas.transform, null, typeof(SceneLoader));
        retry.onClick.AddListener(retry.GetComponent<SceneLoader>().Reload);
        SceneButton("Menu", menu.DefeatCanvas.transform, GameConstants.CampaignSelectSceneName);

        menu.NoTicketsCanvas = MakeCanvas("NoTicketsCanvas", menu.transform, 0);
        Label("Title", menu.NoTicketsCanvas.transform, "Not enough tickets");
        MakeButton("Shop", menu.NoTicketsCanvas.transform, () => menu.StartCoroutine(menu.StartGame()));

        Bus = Collider("Bus", "Player", 0, 0);
        Bus.gameObject.AddComponent<BusController_2>();
        if (!tutorial)
        {
            Stops = new[] { Collider("Stop A", "Stop", 0, 10), Collider("Stop B", "Stop", 8, 16) };
            Terminal = Collider("Terminal", "Terminal", 16, 16);
            return;
        }
        Stops = new[] { Collider("Stop A", "Stop", -8, 18), Collider("Stop B", "Stop", 0, 24) };
        Terminal = Collider("Terminal", "Terminal", 8, 36);

        var guide = Make("Tutorial", null, typeof(Image), typeof(TutorialController)).GetComponent<TutorialController>();
        guide.LeftDriver = MakeCanvas("LeftDriver", guide.transform, 0);
        Label("Bubble", guide.LeftDriver.transform);
        guide.RightDriver = MakeCanvas("RightDriver", guide.transform, 1);
        Label("Bubble", guide.RightDriver.transform);
        guide.StagesPicked = Make("StagesPicked", guide.transform);
        guide.LeftButton = MakeButton("LeftButton", guide.transform, guide.OnLeftButtonClicked);
        guide.RightButton = MakeButton("RightButton", guide.transform, guide.OnRightButtonClicked);
        guide.TapToContinueButton = MakeButton("TapToContinue", guide.transform, guide.OnContinueClicked);

        var steps = new[] { new Vector2(0, 8), new Vector2(-8, 8), new Vector2(-8, 14), new Vector2(-8, 24), new Vector2(8, 24), new Vector2(8, 30) };
        TutorialSteps = new IsoCollider[8];
        for (var step = 2; step <= 7; step++)
        {
            TutorialSteps[step] = Collider("Step " + step, "Untagged", steps[step - 2].x, steps[step - 2].y);
            TutorialSteps[step].gameObject.AddComponent<TutorialEventController>().stepNumber = step;
        }
    }

    /// <summary>Runs frames until the bus reaches or passes the point along its heading.</summary>
    public static bool DriveTo(Vector3 point)
    {
        var bus = Bus.GetComponent<BusController_2>();
        return EngineHost.RunUntil(() =>
        {
            var ahead = point - bus.transform.position;
            return ahead.x * bus.direction.x + ahead.y * bus.direction.y <= 0;
        }, 5000);
    }

    /// <summary>Drives to the collider, then the two meet.</summary>
    public static bool DriveTo(IsoCollider target)
    {
        if (!DriveTo(target.transform.position)) return false;
        EngineHost.Meet(Bus, target);
        return true;
    }

    private static GameObject Make(string name, Transform parent, params Type[] components)
    {
        var go = new GameObject(name, components.Prepend(typeof(RectTransform)).ToArray());
        go.transform.SetParent(parent);
        return go;
    }

    private static Text Label(string name, Transform parent, string text = "")
    {
        var label = Make(name, parent, typeof(Text)).GetComponent<Text>();
        label.text = text;
        return label;
    }

    private static CanvasGroup MakeCanvas(string name, Transform parent, float alpha)
    {
        var canvas = Make(name, parent, typeof(CanvasGroup)).GetComponent<CanvasGroup>();
        canvas.alpha = alpha;
        canvas.interactable = canvas.blocksRaycasts = alpha > 0;
        return canvas;
    }

    private static Button MakeButton(string name, Transform parent, UnityAction onClick, params Type[] components)
    {
        var button = Make(name, parent, new[] { typeof(Image), typeof(Button), typeof(ButtonSound) }.Concat(components).ToArray()).GetComponent<Button>();
        var sound = button.GetComponent<ButtonSound>();
        sound.buttonClickSound = new AudioClip { name = "click" };
        button.onClick.AddListener(sound.OnClick);
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    private static Button SceneButton(string name, Transform parent, string sceneName)
    {
        var button = MakeButton(name, parent, null, typeof(SceneLoader));
        button.onClick.AddListener(() => button.GetComponent<SceneLoader>().Load(sceneName));
        return button;
    }

    private static Toggle MakeToggle(string name, Transform parent, UnityAction onValueChanged)
    {
        var toggle = Make(name, parent, typeof(Toggle)).GetComponent<Toggle>();
        toggle.onValueChanged.AddListener(isOn => onValueChanged());
        return toggle;
    }

    private static Button PackButton(string name, Transform parent, StoreController store, string productId)
    {
        var button = MakeButton(name, parent, () => store.Purchase(productId));
        Label("Price", button.transform);
        Label("Text", Make("TicketsAmount", button.transform).transform);
        return button;
    }

    private static IsoCollider Collider(string name, string tag, float x, float y)
    {
        var go = new GameObject(name, typeof(IsoCollider));
        go.tag = tag;
        go.transform.position = new Vector3(x, y, 0);
        return go.GetComponent<IsoCollider>();
    }
}

// Builds the start scene, the map ("Menu"), the loading screen, the comics and the end-of-level scenes.
using System.Collections.Generic;
using NiobiumStudios;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static class MenuScenes
{
    public const string NotificationKey = "00000000-0000-0000-0000-000000000000";

    // The texts that the current scene's LocalizationUI translates (their text is the key).
    static LocalizationUI localizer;

    // The start scene: the managers that live on (built once; they keep their object through
    // FacebookManager's DontDestroyOnLoad, so a return to scene 0 finds them) and the splash.
    public static void BuildStart()
    {
        localizer = null;
        Make<Camera>("Main Camera", null, "MainCamera");
        if (FacebookManager.instance == null)
        {
            var m = Make("Managers");
            m.AddComponent<Client>();
            Set(m.AddComponent<LocalNotificationsController>(), "key", NotificationKey);
            m.AddComponent<AdjustManager>();
            m.AddComponent<FacebookManager>();
            m.AddComponent<DailyRewardManager>().rewards = DailyRewardList();
            m.AddComponent<DailyRewards>();
            m.AddComponent<DailyRewardsTick>();
            // The store lives on with the managers: its controller is static and answers the Purchaser that
            // initialized it; ShopManager finds it in every scene.
            m.AddComponent<Purchaser>();
        }
        var canvas = MakeUi<Canvas>("Canvas", null, "Canvas").gameObject;
        MakeImage("Splash", canvas);
        Make<StartScreen>("StartScreen");
    }

    // The map's decorations: the idle gold image, a character acting now and then, scrolling water and
    // fog, an animated UI sprite, and an editor-only marker that removes itself.
    static void MakeDecorations(GameObject canvas)
    {
        Make<Animator>("GoldImg", canvas).gameObject.AddComponent<AnimPlayRandomFrame>();
        Make<Animator>("MapChydik").gameObject.AddComponent<ActionTimer>();
        var water = Make<MeshRenderer>("Water");
        water.gameObject.AddComponent<TilingOffset>().myRenderer = water;
        var fog = Make<MeshRenderer>("Fog");
        var partic = fog.gameObject.AddComponent<TestPartic>();
        partic.myRenderer = fog;
        partic.thisMat = fog.material;
        Make<tk2dUISpriteAnimator>("UiSprite", canvas);
        Make<ZKWCryptoPlayerPrefs.DelAfterStart>("EditorMarker");
    }

    // The daily reward kinds DailyRewardManager.InitRewards cycles through (0, 1, 0, 1, 2, 3 every six days).
    public static List<DailyRewardManager.RewardElement> DailyRewardList()
    {
        var list = new List<DailyRewardManager.RewardElement>();
        string[] names = { "Kamen", "Vucan", "Diamonds", "Mercoxit" };
        int[] values = { 10, 2, 5, 1 };
        for (int i = 0; i < names.Length; i++)
        {
            list.Add(new DailyRewardManager.RewardElement { name = names[i], baseValue = values[i], sprite = Blank(names[i]) });
        }
        return list;
    }

    // The map: level buttons, resources, pre-start panel, shops, video reward and wheel, daily rewards.
    public static void BuildMenu()
    {
        var cam = MakeCamera();
        var canvas = MakeCanvas();
        MakeResources(cam, canvas);
        MakeShop(cam, canvas);
        MakeWheel(cam, canvas);
        Make<GUIMenu>("DebugMenu").gameObject.AddComponent<FlashGenerator>();
        MakeDecorations(canvas);

        // The map scroll with its 14 parts and the level buttons "1".."5".
        var map = MakeUi("Map", canvas);
        var scroll = map.AddComponent<ScrollRect>();
        var content = MakeUi("Content", map);
        scroll.content = content.GetComponent<RectTransform>();
        var bar = MakeUi<Scrollbar>("MapScrollbar", map);
        scroll.verticalScrollbar = bar;
        var parts = new GameObject[14];
        for (int i = 0; i < parts.Length; i++)
        {
            parts[i] = MakeUi("MapPart" + i, content);
            parts[i].AddComponent<Image>().sprite = Blank("MapPart" + i);
        }
        for (int i = 1; i <= 5; i++)
        {
            var go = MakeMapButton(i.ToString(), parts[0]);
            var b = go.AddComponent<FinalGameBtn>();
            b.MyImg = go.GetComponent<Image>();
            b.MyBtn = go.GetComponent<Button>();
            b.MyText = go.GetComponent<Text>();
            b.LvlIsOpnSprite = Blank("LvlIsOpn");
            b.LvlIsSlosedSprite = Blank("LvlIsClosed");
            b.LvlIsSelectedGo = Panel("Selected", go);
        }
        MakeButton("HouseBtn", parts[0]);
        // The edit-time builder of the map's buttons: Spawn copies its button and numbers it with the digit sprites 0-9.
        var builder = Make<MapBuilder>("MapBuilder");
        builder.btn = EngineHost.NewPrefab("MapBtn");
        builder.btn.AddComponent<SpriteRenderer>().sprite = Blank("MapBtn");
        builder.Numbers.AddRange(Blanks(10, "Digit"));

        var mapControl = cam.AddComponent<NewMapController>();
        mapControl.myScrollrect = scroll;
        mapControl.verticalScroll = bar;
        mapControl.ScrollVievObj = parts;
        cam.AddComponent<MapVisablerController>().lastLevel = 4;
        MakePrestart(cam, canvas, mapControl);

        LocButton("OptionsBtn", canvas, "AtName7");
        LocButton("GoldShopBtn", canvas, "AtName32");
        MakeButton("CrystalShopBtn", canvas);
        MakeButton("EnergyShopBtn", canvas);
        MakeButton("ShareBtn", canvas).gameObject.AddComponent<FbShare>();
        // Debug buttons: EnergyControl zeroes, adds or (with neither flag) spends energy.
        MakeButton("EnergyZeroBtn", canvas).gameObject.AddComponent<EnergyControl>().oneClickZero = true;
        MakeButton("EnergyPlusBtn", canvas).gameObject.AddComponent<EnergyControl>().oneClickPlus = true;
        MakeButton("EnergyMinusBtn", canvas).gameObject.AddComponent<EnergyControl>();
        MakeDailyRewards(canvas);
        MakeTreeTutorial(canvas);
    }

    // The loading screen: Loader with its hint text and bar.
    public static void BuildLoadLevel()
    {
        localizer = null;
        MakeCamera();
        var canvas = MakeUi<Canvas>("Canvas", null, "Canvas").gameObject;
        var loader = canvas.AddComponent<Loader>();
        loader.HintText = MakeText("HintText", canvas);
        loader.infoString = MakeText("InfoString", canvas);
        var bar = MakeImage("BarProgress", canvas);
        bar.fillAmount = 0;
        loader.BarProgress = bar;
    }

    // The comics before the first level: four pages and a button that goes on through the loader.
    public static void BuildComics()
    {
        MakeCamera();
        var canvas = MakeCanvas();
        for (int i = 0; i < 4; i++)
        {
            var page = MakeImage("ComicsPage" + (i + 1), canvas).gameObject;
            LocText("Text", page, "AtName" + (40 + i));
        }
        var next = LocButton("ContinueBtn", canvas, "AtName6");
        next.gameObject.AddComponent<SimpleLoader>();
    }

    // "WinLevel" (with the video reward and the wheel), "WinNoSpin" and "LouseLevel".
    public static void BuildEndScene(string scene)
    {
        var cam = MakeCamera();
        var canvas = MakeCanvas();
        var res = MakeResources(cam, canvas);
        var vl = canvas.AddComponent<ResVisablerVLmenu>();
        vl.Res1text = res.Res1Count;
        vl.Res2text = res.Res2Count;
        vl.ResCtext = res.CrystalCount;
        vl.ResEtext = res.Energy;
        vl.TimeToEnerText = res.TimeResetValue;
        foreach (var t in new[] { res.Res1Count, res.Res2Count, res.CrystalCount, res.Energy })
        {
            t.gameObject.AddComponent<Animator>();
        }
        vl.RewVisPAnel = Panel("RewardVisPanel", canvas);
        vl.RewResImg = MakeImage("RewardResImg", vl.RewVisPAnel);
        vl.CountRewardText = MakeText("CountRewardText", vl.RewVisPAnel);
        vl.CountRewardText.gameObject.AddComponent<Animator>();
        vl.RewCountPanelAnim = vl.RewVisPAnel.AddComponent<Animator>();
        vl.res1Sp = Blank("Res1");
        vl.res2Sp = Blank("Res2");
        vl.resCSp = Blank("ResC");
        vl.resESp = Blank("ResE");

        if (scene == "LouseLevel")
        {
            LocText("Title", canvas, "AtName18");
            MakeShop(cam, canvas);
            LocButton("TryAgainBtn", canvas, "AtName5").gameObject.AddComponent<SimpleLoader>();
        }
        else
        {
            LocText("Title", canvas, "AtName8");
            LocText("Subtitle", canvas, "AtName17");
            if (scene == "WinLevel")
            {
                MakeWheel(cam, canvas);
            }
        }
        LocButton("BackToMapBtn", canvas, "AtName65").gameObject.AddComponent<SceneLoader>();
    }

    // ---- parts shared by the scenes (public: the level scenes may use them too) ----

    // The main camera with the audio the code plays through Camera.main.
    public static GameObject MakeCamera()
    {
        var cam = Make("Main Camera", null, "MainCamera");
        cam.AddComponent<Camera>();
        var audio = MakeAudio(cam);
        audio.FonSource.clip = Clip("Music");
        audio.FonSource.loop = true;
        return cam;
    }

    // The object tagged "Canvas" with the LocalizationUI that translates the texts made with Loc.
    public static GameObject MakeCanvas()
    {
        var canvas = MakeUi("Canvas", null, "Canvas");
        canvas.AddComponent<Canvas>();
        localizer = canvas.AddComponent<LocalizationUI>();
        return canvas;
    }

    // A Text whose text is a localization key, translated by the canvas's LocalizationUI.
    public static Text LocText(string name, GameObject parent, string key)
    {
        var t = MakeText(name, parent, key);
        if (localizer != null)
        {
            localizer.myTexts.Add(t);
        }
        return t;
    }

    // A button whose label is a localization key.
    public static Button LocButton(string name, GameObject parent, string key)
    {
        var b = MakeButton(name, parent, key);
        if (localizer != null)
        {
            localizer.myTexts.Add(Label(b));
        }
        return b;
    }

    // The resource counters (ResourVisabler on the camera).
    public static ResourVisabler MakeResources(GameObject cam, GameObject canvas)
    {
        return LevelScene.MakeResourVisabler(cam, MakeUi("ResourcePanel", canvas));
    }

    // ShopManager on the camera with its loading panel and the parent the shop panels go under.
    public static ShopManager MakeShop(GameObject cam, GameObject canvas)
    {
        var shop = cam.AddComponent<ShopManager>();
        var parent = MakeUi("ShopPanels", canvas);
        shop.ParentShopTransform = parent.transform;
        shop.LoadPanel = Panel("LoadingPanel", canvas, false, "LoadingPanel");
        LocText("Text", shop.LoadPanel, "AtName44");
        // The older crystal exchange (CrystalShop.ByCrystal): without enough gold it opens this gold shop panel.
        cam.AddComponent<CrystalShop>().GoldShopAnim = Panel("GoldShopPanel", parent, true).AddComponent<Animator>();
        // Hidden until OptionsPanelsMetods.CallLogin or FbShare.TryShare, offline, finds it by tag
        // under the canvas and shows it.
        Panel("InternetOfflinePanel", canvas, false, "InternetOfflinePanel");
        return shop;
    }

    // The video reward (VideoRevard and Cam on the camera) with its panel and the wheel.
    public static Cam MakeWheel(GameObject cam, GameObject canvas)
    {
        var video = cam.AddComponent<VideoRevard>();
        var c = cam.AddComponent<Cam>();
        c.revMainMenu = video;
        c.myLocalizator = localizer;
        c.NoInternetConnectionPanel = Panel("NoConnectionPanel", canvas);
        LocText("Text", c.NoInternetConnectionPanel, "AtName15");

        var panel = Panel("RewardPanel", canvas);
        video.RewardPanel = panel;
        LocText("Title", panel, "AtName16");
        var watch = MakeButton("WatchVideoBtn", panel);
        video.BtnWachVideo = watch.gameObject;
        video.WachVideotext = Label(watch);
        video.TimeToNexVideo = MakeText("TimeToNextVideo", panel);
        var spin = MakeButton("SpinBtn", panel);
        video.spinBtnImg = spin.GetComponent<Image>();
        video.spinnuha = MakeWheelObject(panel);
        video.res1 = Blank("Res1");
        video.res2 = Blank("Res2");
        video.resC = Blank("ResC");
        video.resE = Blank("ResE");
        video.VinresPanel = Panel("WinResPanel", panel);
        video.Vinres = MakeImage("WinResImg", video.VinresPanel);
        video.countVinsRes = MakeText("WinResCount", video.VinresPanel);
        video.TextAnumator = video.countVinsRes.gameObject.AddComponent<Animator>();
        MakeButton("CloseBtn", panel);
        return c;
    }

    static SpinCruve MakeWheelObject(GameObject parent)
    {
        var wheel = MakeImage("Wheel", parent).gameObject;
        return wheel.AddComponent<SpinCruve>();
    }

    // PrestartMenu (on the camera, next to the AudioControl it plays through) and its panel.
    static void MakePrestart(GameObject cam, GameObject canvas, NewMapController mapControl)
    {
        var p = cam.AddComponent<PrestartMenu>();
        p.mapControl = mapControl;
        var panel = Panel("PrestartPanel", canvas);
        p.PrestartMenuBur = panel;
        p.NameLevel = MakeText("NameLevel", panel);
        LocText("StepsLabel", panel, "AtName10");
        p.turns = MakeText("Turns", panel);
        p.CountEnergy = MakeText("CountEnergy", panel);
        LocText("TaskLabel", panel, "AtName36");
        p.EnemyKill = Goal(panel, "EnemyKill", out p.NEnemyCountKill);
        p.CollRed = Goal(panel, "CollRed", out p.NcolRed);
        p.CollBlue = Goal(panel, "CollBlue", out p.NcolBlue);
        p.CollGreen = Goal(panel, "CollGreen", out p.NcolGreen);
        p.CollYellow = Goal(panel, "CollYellow", out p.NcolYellow);
        p.CollCrystal = Goal(panel, "CollCrystal", out p.NcolCrystal);
        p.CollBedFruit = Goal(panel, "CollBedFruit", out p.NcolBedFruit);
        LocText("TeamLabel", panel, "AtName19");
        p.Chydiki = Blanks(16, "Chydik");
        p.ChydikiImg = new Image[16];
        p.FruitImg = new Image[16];
        p.BombImg = new Image[16];
        // Slots 0-3 red, 4-7 blue, 8-11 green, 12-15 yellow.
        p.RedValueChydik = Strip(panel, "Red", ColorBtn.red, 0, p);
        p.BlueValueChydik = Strip(panel, "Blue", ColorBtn.blue, 4, p);
        p.GreenValueChydik = Strip(panel, "Green", ColorBtn.green, 8, p);
        p.YellowValueChydik = Strip(panel, "Yellow", ColorBtn.yellow, 12, p);
        LocButton("GoBtn", panel, "AtName4");
        MakeButton("CloseBtn", panel);
    }

    static GameObject Goal(GameObject panel, string name, out Text count)
    {
        var go = MakeImage(name, panel).gameObject;
        count = MakeText("Count", go);
        go.SetActive(false);
        return go;
    }

    static TestValueChange Strip(GameObject panel, string color, ColorBtn value, int first, PrestartMenu p)
    {
        var go = MakeUi(color + "Team", panel);
        var scroll = go.AddComponent<ScrollRect>();
        var content = MakeUi("Content", go);
        scroll.content = content.GetComponent<RectTransform>();
        for (int i = first; i < first + 4; i++)
        {
            p.ChydikiImg[i] = MakeImage("Chydik" + i, content);
            p.FruitImg[i] = MakeImage("Fruit", p.ChydikiImg[i].gameObject);
            p.BombImg[i] = MakeImage("Bomb", p.ChydikiImg[i].gameObject);
        }
        var strip = go.AddComponent<TestValueChange>();
        strip.myScroll = scroll;
        strip.myColorValue = value;
        strip.myComandor = p;
        strip.LeftImg = MakeImage("LeftArrow", go);
        strip.RightImg = MakeImage("RightArrow", go);
        return strip;
    }

    // The daily reward window (DailyRewardsInterface) with its list, claim, close and debug buttons and popup.
    static void MakeDailyRewards(GameObject canvas)
    {
        var go = MakeUi("DailyRewards", canvas);
        var ui = go.AddComponent<DailyRewardsInterface>();
        LocButton("DailyRewardBtn", canvas, "DailyReward");
        var window = Panel("RewardWindow", go);
        ui.rewardWindow = window;
        LocText("Title", window, "DailyReward");
        var list = MakeUi("RewardList", window);
        ui.scrollRect = list.AddComponent<ScrollRect>();
        var group = MakeUi("RewardsGroup", list);
        ui.scrollRect.content = group.GetComponent<RectTransform>();
        ui.dailyRewardsGroup = group.transform;
        ui.dailyRewardPrefab = Prefabs.DailyRewardCell();
        ui.infoText = MakeText("InfoText", window);
        ui.buttonClaim = LocButton("ClaimBtn", window, "GetIt");
        ui.buttonClose = MakeButton("CloseBtn", window);
        ui.buttonAdvanceDay = MakeButton("AdvanceDayBtn", window, "+1 day");
        ui.buttonAdvanceHour = MakeButton("AdvanceHourBtn", window, "+1 hour");
        ui.buttonAdvanceMinute = MakeButton("AdvanceMinuteBtn", window, "+1 minute");
        ui.buttonReset = MakeButton("ResetBtn", window, "reset");
        ui.panelReward = Panel("RewardPopup", go);
        ui.imageReward = MakeImage("RewardImage", ui.panelReward);
        ui.textReward = MakeText("RewardText", ui.panelReward);
        LocButton("CloseBtn", ui.panelReward, "AtName27");
    }

    // The house tutorial that TutorialsManager shows once at level 6.
    static void MakeTreeTutorial(GameObject canvas)
    {
        var go = MakeUi("TreeTutorial", canvas);
        var t = go.AddComponent<TutorialsManager>();
        t.backPlate = MakeImage("BackPlate", go);
        t.backPlate.gameObject.SetActive(false);
        t.hints = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            t.hints[i] = Panel("Hint" + (i + 1), go);
            LocText("Text", t.hints[i], "TutorialText" + (i + 1));
        }
    }
}

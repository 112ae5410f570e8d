// Builds the level scenes "t1".."t5" and "TrainLevel" in code and registers the level's tile, character and enemy prefabs.
// Board: cell (Vight, Height) sits at world x = Vight, y = Height (z 0) and Camera.main is at (0, 0, -10), so `touch X Y`
// hits the piece of cell (X, Y). Pieces sit on the odd cells 1, 3, ..., 13 of both axes (`touch 1 1` is the bottom-left
// piece, `touch 13 13` the top-right one), walls on the even cells between them; refills fall in from y = Height + 13.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static class LevelScene
{
    const string Dir = "Level/";
    static readonly string[] Colours = { "Red", "Blue", "Green", "Yellow" };
    static readonly ColorBtn[] ColourValues = { ColorBtn.red, ColorBtn.blue, ColorBtn.green, ColorBtn.yellow };

    // The prefabs the level's fields hold, under "Level/...": ButtonInf (the tile), Chydik0..15 (characters 0-3 red,
    // 4-7 blue, 8-11 green, 12-15 yellow), Shot_Red..Shot_Yellow (their Parabola shots), Enemy0..2 (Vrag1..3),
    // Road0..2 and Fon0..2 (background segments), DynamicMObsSoft, SlimeObstracle, ObsVisableDmgObj, ObsVisableDmgObjSmall,
    // EnemyShot (what EnemyAttack flies from the enemy onto the obstacles its power throws).
    public static void RegisterPrefabs()
    {
        GameObject tile = Prefab(Dir + "ButtonInf");
        SpriteRenderer img = tile.AddComponent<SpriteRenderer>();
        Animator anim = tile.AddComponent<Animator>();
        BoxCollider coll = tile.AddComponent<BoxCollider>();
        ButtonInf btn = tile.AddComponent<ButtonInf>();
        btn.myAnim = anim;
        btn.BtnImgRenderer = img;
        btn.myColl = coll;
        btn.AnimSelectedBtn = Part("AnimSelectedBtn", tile);
        btn.AnimSelectIfThisBomb = Part("AnimSelectIfThisBomb", tile);
        btn.AnimSelectedTargetBomb = Part("AnimSelectedTargetBomb", tile);
        btn.AnimSelect = btn.AnimSelectedBtn.GetComponent<SpriteRenderer>();
        btn.NormalBtnColor = Color.white;
        btn.BlurBtnColor = new Color(0.5f, 0.5f, 0.5f, 1f);
        Fill(btn);

        GameObject[] shots = new GameObject[4];
        for (int c = 0; c < 4; c++)
        {
            shots[c] = Prefab(Dir + "Shot_" + Colours[c]);
            shots[c].AddComponent<SpriteRenderer>();
            Parabola shot = shots[c].AddComponent<Parabola>();
            shot.myColor = ColourValues[c];
            shot.mySplash = shots[c].AddComponent<EllipsoidParticleEmitter>();
            shot.myOuput = Make<AudioSource>("FlySource", shots[c]);
            shot.HitSource = Make<AudioSource>("HitSource", shots[c]);
            shot.pongSound = Clip("pongSound");
        }
        for (int i = 0; i < 16; i++)
        {
            GameObject ch = Prefab(Dir + "Chydik" + i);
            ch.AddComponent<SpriteRenderer>();
            ch.AddComponent<Animator>();
            Spawner spawner = ch.AddComponent<Spawner>();
            spawner.ObjToSpawn = shots[i / 4];
            spawner.ParticleAtack = Make<ParticleSystem>("ParticleAtack", ch);
        }
        for (int i = 0; i < 3; i++)
        {
            GameObject enemy = Prefab(Dir + "Enemy" + i);
            enemy.AddComponent<SpriteRenderer>();
            enemy.AddComponent<Animator>();
            Prefab(Dir + "Road" + i).AddComponent<SpriteRenderer>();
            Prefab(Dir + "Fon" + i).AddComponent<SpriteRenderer>();
        }
        foreach (string name in new[] { "DynamicMObsSoft", "SlimeObstracle", "ObsVisableDmgObj", "ObsVisableDmgObjSmall" })
        {
            GameObject go = Prefab(Dir + name);
            go.AddComponent<SpriteRenderer>();
            go.AddComponent<Animator>();
        }
        // The obstacles an enemy's power throws onto the board: EnemyAttack flies a shot from the enemy to them.
        GameObject enemyShot = Prefab(Dir + "EnemyShot");
        enemyShot.AddComponent<SpriteRenderer>();
        Load("DynamicMObsSoft").AddComponent<EnemyAttack>().AnimObject = enemyShot;
        Load("SlimeObstracle").AddComponent<EnemyAttack>().AnimObject = enemyShot;
    }

    public static void Build(string sceneName)
    {
        var roots = new List<GameObject>();

        // UI: one canvas (tag "Canvas") whose Animator is GameProcessController.UIAnim.
        GameObject canvas = Root(roots, "Canvas", "Canvas");
        canvas.AddComponent<Canvas>();
        Animator uiAnim = canvas.AddComponent<Animator>();
        LocalizationUI loc = canvas.AddComponent<LocalizationUI>();

        // The task counters at the top, each a TaskPanelGalochka (hidden until the task has that goal).
        GameObject hud = Make("TaskPanel", canvas);
        Label(loc, "StepsLabel", hud, "AtName10");
        Text turns = MakeText("Turns", hud);
        Text nEnemy, nRed, nBlue, nGreen, nYellow, nCrystal, nBlack;
        GameObject enemyKill = Goal("EnemyKill", hud, "NEnemyCountKill", out nEnemy);
        GameObject collRed = Goal("CollRed", hud, "NcolRed", out nRed);
        GameObject collBlue = Goal("CollBlue", hud, "NcolBlue", out nBlue);
        GameObject collGreen = Goal("CollGreen", hud, "NcolGreen", out nGreen);
        GameObject collYellow = Goal("CollYellow", hud, "NcolYellow", out nYellow);
        GameObject collCrystal = Goal("CollCrystal", hud, "NcolCrystal", out nCrystal);
        GameObject collBed = Goal("CollBed", hud, "NcolBlack", out nBlack);

        // The enemy's HP bar (also FonController.HpBurEnemy), power step counter, protection and weakness.
        GameObject mobHpPanel = Make("MobHpPanel", canvas);
        Text mobHp = MakeText("MobHp", mobHpPanel);
        Slider mobHpVisabler = Make<Slider>("MobHpVisabler", mobHpPanel);
        Slider mobHpDynamic = Make<Slider>("MobHpDynamicVusabler", mobHpPanel);
        GameObject goStep = Make("GoStepToBedPower", mobHpPanel);
        Text textStep = MakeText("TextStepToBedPower", goStep);
        goStep.SetActive(false);
        GameObject protect = MakeImage("EnemyProtectObject", mobHpPanel).gameObject;
        Image protectImg = MakeImage("ProtectImg", protect);
        protect.SetActive(false);
        GameObject weak = MakeImage("EnemyWeakObject", mobHpPanel).gameObject;
        Image weakBomb = MakeImage("WeakBomb", weak);
        weak.SetActive(false);

        // The cage with the character a won level opens.
        GameObject kletka = Make("Kletka", canvas);
        Image ghydikVkletke = MakeImage("GhydikVkletke", kletka);
        Image bombKletka = MakeImage("BombKletka", kletka);
        Image fruitKletka = MakeImage("FruitKletka", kletka);
        Text nameKletka = MakeText("NameKletka", kletka);

        // The task panel shown at the start (tag "TaskStartPanel").
        GameObject startPanel = Make("TaskStartPanel", canvas, "TaskStartPanel");
        StartTaskObjects task = startPanel.AddComponent<StartTaskObjects>();
        task.PanelAnim = startPanel.AddComponent<Animator>();
        Label(loc, "LevelTaskLabel", startPanel, "AtName36");
        task.KillPanel = Make("KillPanel", startPanel);
        task.EnemyToKill = MakeText("EnemyToKill", task.KillPanel);
        task.KillPanel.SetActive(false);
        task.CollectPanel = Make("CollectPanel", startPanel);
        Label(loc, "CollectLabel", task.CollectPanel, "AtName38");
        task.CollectRedGo = Hidden("CollectRedGo", task.CollectPanel, "RedToCollectText", out task.RedToCollectText);
        task.CollectBlueGo = Hidden("CollectBlueGo", task.CollectPanel, "BlueToCollectText", out task.BlueToCollectText);
        task.CollectGreenGo = Hidden("CollectGreenGo", task.CollectPanel, "GreenToCollectText", out task.GreenToCollectText);
        task.CollectYellowGo = Hidden("CollectYellowGo", task.CollectPanel, "YellowToCollectText", out task.YellowToCollectText);
        task.CollectCrystalGo = Hidden("CollectCrystalGo", task.CollectPanel, "CrystalToCollectText", out task.CrystalToCollectText);
        task.CollectedBedGo = Hidden("CollectedBedGo", task.CollectPanel, "BedToCollectText", out task.BedToCollectText);
        task.StepCountText = MakeText("StepCountText", startPanel);

        // The characters' info panel and the bomb charge bars.
        GameObject infoGo = Make("InfoPanelGameField", canvas);
        InfoPanelGameField info = infoGo.AddComponent<InfoPanelGameField>();
        info.AllPAnelTogeather = Make("AllPAnelTogeather", infoGo);
        for (int c = 0; c < 4; c++)
        {
            string n = Colours[c];
            GameObject panel = Make(n + "Panel", info.AllPAnelTogeather);
            Set(info, n + "BombImage", MakeImage(n + "BombImage", panel));
            Set(info, n + "Name", MakeText(n + "Name", panel));
            Set(info, n + "Dmg", MakeText(n + "Dmg", panel));
            Set(info, n + "Lvl", MakeText(n + "Lvl", panel));
            panel.SetActive(false);
            Set(info, n + "Panel", panel);
            GameObject bombPanel = Make(n + "BombPanel", infoGo);
            Set(info, n + "BombObject", MakeImage(n + "BombObject", bombPanel));
            Set(info, "Fill" + n, MakeImage("Fill" + n, bombPanel));
            bombPanel.SetActive(false);
            Set(info, n + "BombPanel", bombPanel);
        }
        info.BedBombPanel = Make("BedBombPanel", infoGo);
        info.FillBed = MakeImage("FillBed", info.BedBombPanel);
        info.BedBombPanel.SetActive(false);
        GameObject showInfo = MakeButton("ShowInfoChudiki", canvas).gameObject;

        // Win, lose, "are you sure" and pause panels.
        GameObject winPanel = TitledPanel(loc, "WinPanel", canvas, "AtName8");
        GameObject lousePanel = TitledPanel(loc, "LousePanel", canvas, "AtName9");
        PanelInfoObjects luse = lousePanel.AddComponent<PanelInfoObjects>();
        luse.RedTaskObj = Hidden("RedTaskObj", lousePanel, "RedTaskCount", out luse.RedTaskCount);
        luse.GreenTaskObj = Hidden("GreenTaskObj", lousePanel, "GreenTaskCount", out luse.GreenTaskCount);
        luse.BlueTaskObj = Hidden("BlueTaskObj", lousePanel, "BlueTaskCount", out luse.BlueTaskCount);
        luse.YellowTaskObj = Hidden("YellowTaskObj", lousePanel, "YellowTaskCount", out luse.YellowTaskCount);
        luse.CrystalTaskObj = Hidden("CrystalTaskObj", lousePanel, "CrystalTaskCount", out luse.CrystalTaskCount);
        luse.BlackBedTaskObj = Hidden("BlackBedTaskObj", lousePanel, "BlackBedTaskCount", out luse.BlackBedTaskCount);
        luse.EnemyTaskObj = Hidden("EnemyTaskObj", lousePanel, "EnemyTaskCount", out luse.EnemyTaskCount);
        luse.GoldCount = MakeText("GoldCount", lousePanel);
        LabelButton(loc, "ByStep", lousePanel, "AtName23");
        LabelButton(loc, "GotToLouseMenu", lousePanel, "AtName3");
        GameObject shureWindow = TitledPanel(loc, "ShureWindow", canvas, "AtName26");
        GameObject pauseMenu = TitledPanel(loc, "PauseMenu", canvas, "AtName24");
        pauseMenu.AddComponent<ForInterfacesDisable>();
        Text costEner = MakeText("CostEnerForReload", pauseMenu);
        Text levelName = MakeText("LevelPauseMenuName", pauseMenu);

        // The black-mushroom Res2 panel (GameFieldResourseVisabler) and the resource texts (ResourVisabler).
        GameObject panelRes = Make("PanelResGo", canvas);
        Animator panelResAnim = panelRes.AddComponent<Animator>();
        Text countRes2 = MakeText("CountRes2", panelRes);
        Text countPlusRes2 = MakeText("CountPlusRes2", panelRes);
        Animator resMove = Make<Animator>("ResMove", panelRes);
        panelRes.SetActive(false);
        GameObject resPanel = Make("ResPanel", canvas);
        GameObject loadPanel = Make("LoadPanel", canvas);
        loadPanel.SetActive(false);
        Make("LoadingPanel", canvas, "LoadingPanel");
        Make("InternetOfflinePanel", canvas, "InternetOfflinePanel");
        Make<ClearTurns>("Cheats", canvas).gameObject.AddComponent<GetChudikStatsMono>();

        // The world behind the board: the road (Fon1, enemies walk under it) and the far layer (Fon2).
        GameObject fon1 = Root(roots, "Fon1");
        fon1.transform.position = new Vector3(7.85f, 18.2f, 0f);
        Make<SpriteRenderer>("Road", fon1);
        GameObject fon2 = Root(roots, "Fon2");
        fon2.transform.position = new Vector3(7.85f, 20f, 1f);
        Make<SpriteRenderer>("Fon", fon2);
        GameObject particle = Root(roots, "ParicteActiovBedPover");
        particle.AddComponent<ParticleSystem>();

        if (sceneName == "TrainLevel")
        {
            GameObject trainGo = Make("Train", canvas);
            trainGo.AddComponent<Train>().TrainText = MakeText("TrainText", trainGo);
        }

        // Camera.main: the components the code asks of it; GameProcessController and TouchInputController last.
        GameObject cam = Root(roots, "Main Camera", "MainCamera");
        cam.transform.position = new Vector3(0f, 0f, -10f);
        Camera camera = cam.AddComponent<Camera>();
        camera.orthographicSize = 15.6f;
        cam.AddComponent<Kostil>();
        AudioControl audio = MakeAudio(cam);
        AnimatorController animCtrl = cam.AddComponent<AnimatorController>();
        Set(animCtrl, "myAudioController", audio);
        GameFieldResourseVisabler fieldRes = cam.AddComponent<GameFieldResourseVisabler>();
        fieldRes.PanelResGo = panelRes;
        fieldRes.PanelResAnimator = panelResAnim;
        fieldRes.ResMoveAnimator = resMove;
        fieldRes.CountRes2 = countRes2;
        fieldRes.CountPlusRes2 = countPlusRes2;
        MakeResourVisabler(cam, resPanel);
        ShopManager shop = cam.AddComponent<ShopManager>();
        shop.LoadPanel = loadPanel;
        shop.ParentShopTransform = canvas.transform;
        FonController fon = cam.AddComponent<FonController>();
        fon.allRoad = new[] { Load("Road0"), Load("Road1"), Load("Road2") };
        fon.allFons = new[] { Load("Fon0"), Load("Fon1"), Load("Fon2") };
        fon.EnemyObj = new[] { Load("Enemy0"), Load("Enemy1"), Load("Enemy2") };
        fon.HpBurEnemy = mobHpPanel;
        fon.Fon1 = fon1.transform;
        fon.Fon2 = fon2.transform;

        GameProcessController gpc = cam.AddComponent<GameProcessController>();
        Fill(gpc);
        gpc.SoundControl = audio;
        gpc.UIAnim = uiAnim;
        gpc.fonControl = fon;
        gpc.spawnButton = Load("ButtonInf");
        gpc.BoardV = 14;
        gpc.BoardH = 14;
        gpc.GhydikVkletke = ghydikVkletke;
        gpc.BombKletka = bombKletka;
        gpc.FruitKletka = fruitKletka;
        gpc.NameKletka = nameKletka;
        Set(gpc, "MobHpPanel", mobHpPanel);
        Set(gpc, "MobHp", mobHp);
        Set(gpc, "MobHpVisabler", mobHpVisabler);
        Set(gpc, "MobHpDynamicVusabler", mobHpDynamic);
        Set(gpc, "GoStepToBedPower", goStep);
        Set(gpc, "TextStepToBedPower", textStep);
        Set(gpc, "ParicteActiovBedPover", particle);
        Set(gpc, "EnemyProtectObject", protect);
        Set(gpc, "EnemyWeakObject", weak);
        Set(gpc, "ProtectImg", protectImg);
        Set(gpc, "WeakBomb", weakBomb);
        GameObject[] chydiki = new GameObject[16];
        for (int i = 0; i < 16; i++)
        {
            chydiki[i] = Load("Chydik" + i);
        }
        Set(gpc, "Chydiki", chydiki);
        gpc.turns = turns;
        gpc.NcolRed = nRed;
        gpc.NcolBlue = nBlue;
        gpc.NcolGreen = nGreen;
        gpc.NcolYellow = nYellow;
        gpc.NcolCrystal = nCrystal;
        gpc.NcolBlack = nBlack;
        gpc.NEnemyCountKill = nEnemy;
        gpc.EnemyKill = enemyKill;
        gpc.CollRed = collRed;
        gpc.CollBlue = collBlue;
        gpc.CollGreen = collGreen;
        gpc.CollYellow = collYellow;
        gpc.CollCrystal = collCrystal;
        gpc.CollBed = collBed;
        gpc.WinPanel = winPanel;
        gpc.LousePanel = lousePanel;
        gpc.ShureWindow = shureWindow;
        gpc._luseInfoPanel = luse;
        gpc.DynamicMObsSoft = Load("DynamicMObsSoft");
        gpc.SlimeObstracle = Load("SlimeObstracle");
        gpc.ObsVisableDmgObj = Load("ObsVisableDmgObj");
        gpc.ObsVisableDmgObjSmall = Load("ObsVisableDmgObjSmall");
        gpc.InfoChydikiGameField = info;
        gpc.PauseMenu = pauseMenu;
        gpc.CostEnerForReload = costEner;
        gpc.LevelPauseMenuName = levelName;
        gpc.ShowInfoChudiki = showInfo;
        info.GameControl = gpc;
        cam.AddComponent<TouchInputController>();

        foreach (GameObject root in roots)
        {
            root.SetActive(true);
        }
    }

    // A ResourVisabler on go whose texts sit under panel.
    public static ResourVisabler MakeResourVisabler(GameObject go, GameObject panel)
    {
        ResourVisabler res = go.AddComponent<ResourVisabler>();
        res.Energy = MakeText("Energy", panel);
        res.CrystalCount = MakeText("CrystalCount", panel);
        res.GoldCount = MakeText("GoldCount", panel);
        res.Res1Count = MakeText("Res1Count", panel);
        res.Res2Count = MakeText("Res2Count", panel);
        res.TimeResetValue = MakeText("TimeResetValue", panel);
        return res;
    }

    // Gives every empty Sprite field and Sprite array slot of target a blank sprite named after the field.
    public static void Fill(object target)
    {
        foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
        {
            if (f.FieldType == typeof(Sprite) && f.GetValue(target) == null)
            {
                f.SetValue(target, Blank(f.Name));
            }
            else if (f.FieldType == typeof(Sprite[]) && f.GetValue(target) != null)
            {
                Sprite[] a = (Sprite[])f.GetValue(target);
                for (int i = 0; i < a.Length; i++)
                {
                    if (a[i] == null)
                    {
                        a[i] = Blank(f.Name + i);
                    }
                }
            }
        }
    }

    // A text whose text is a localization key; the canvas's LocalizationUI turns it into the language's text.
    public static Text Label(LocalizationUI loc, string name, GameObject parent, string key)
    {
        Text t = MakeText(name, parent, key);
        loc.myTexts.Add(t);
        return t;
    }

    static GameObject LabelButton(LocalizationUI loc, string name, GameObject parent, string key)
    {
        Button b = MakeButton(name, parent, key);
        loc.myTexts.Add(SceneKit.Label(b));
        return b.gameObject;
    }

    // An inactive panel with a localized title.
    static GameObject TitledPanel(LocalizationUI loc, string name, GameObject parent, string key)
    {
        GameObject go = Panel(name, parent);
        Label(loc, name + "Title", go, key);
        return go;
    }

    // An inactive object holding one count text.
    static GameObject Hidden(string name, GameObject parent, string textName, out Text text)
    {
        GameObject go = Make(name, parent);
        text = MakeText(textName, go);
        go.SetActive(false);
        return go;
    }

    // An inactive task counter: TaskPanelGalochka with its count text and a disabled check mark.
    static GameObject Goal(string name, GameObject parent, string textName, out Text count)
    {
        GameObject go = Hidden(name, parent, textName, out count);
        TaskPanelGalochka g = go.AddComponent<TaskPanelGalochka>();
        g.text = count.gameObject;
        g.galochka = MakeImage("Galochka", go);
        g.galochka.enabled = false;
        return go;
    }

    // A prefab part: an inactive child with a SpriteRenderer.
    static GameObject Part(string name, GameObject parent)
    {
        GameObject go = Make(name, parent);
        go.AddComponent<SpriteRenderer>();
        go.SetActive(false);
        return go;
    }

    // A top-level object kept inactive until the whole scene is wired (so Awake sees its fields in every host).
    static GameObject Root(List<GameObject> roots, string name, string tag = null)
    {
        GameObject go = Make(name, null, tag);
        go.SetActive(false);
        roots.Add(go);
        return go;
    }

    static GameObject Load(string name)
    {
        return Resources.Load(Dir + name, typeof(GameObject)) as GameObject;
    }
}

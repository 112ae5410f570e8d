// Builds the "House" scene in code: the tree of sixteen characters, their stats and upgrade panel, prices, tutorial.
// World layout (touch in world units): character i's collider (tag "Chydik", named "i") at x = -6 + 4 * (i % 4),
// y = 4 + 4 * (i / 4) (a row per colour: 0-3 red, 4-7 blue, 8-11 green, 12-15 yellow), 2 x 2 units; the "Menu"
// collider (tag "Level") at (0, 0), 4 x 2 units. Taps are world points whatever the camera's scroll (ScreenPointToRay).
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static class HouseScene
{
    public static void Build()
    {
        // Camera.main with the components the House asks of it (wired below, activated last).
        GameObject cam = Make("Main Camera", null, "MainCamera");
        cam.SetActive(false);
        cam.transform.position = new Vector3(0f, 0f, -10f);
        cam.AddComponent<Camera>().orthographicSize = 15.6f;
        MakeAudio(cam);
        ShopManager shop = cam.AddComponent<ShopManager>();
        PreloadLevel preload = cam.AddComponent<PreloadLevel>();
        HouseInfoChudik house = cam.AddComponent<HouseInfoChudik>();
        LevelScene.Fill(house);

        // UI: the canvas with the stats panel, the crystal-price prompt, resource texts and the tutorial.
        GameObject canvas = Make("Canvas", null, "Canvas");
        canvas.SetActive(false);
        canvas.AddComponent<Canvas>();
        LocalizationUI loc = canvas.AddComponent<LocalizationUI>();
        Make("HousePanel", canvas, "HousePanel");
        shop.ParentShopTransform = canvas.transform;

        GameObject stat = MakeImage("PanelForStat", canvas).gameObject;
        house.PanelForStat = stat;
        house.ChydikInPanelImg = MakeImage("ChydikInPanelImg", stat);
        house.NameChydik = MakeText("NameChydik", stat);
        house.DamageChydik = MakeText("DamageChydik", stat);
        house.ChudikBomb = MakeImage("ChudikBomb", stat);
        house.FruitChudik = MakeImage("FruitChudik", stat);
        house.ChydikLvl = MakeText("ChydikLvl", stat);
        house.ChydikLvlSlider = Make<Slider>("ChydikLvlSlider", stat);
        house.ChydikLvlSlider.maxValue = 20;
        house.Iimage = MakeImage("Iimage", stat);
        house.BgSliderImg = MakeImage("BgSliderImg", stat);
        house.GardientImage = MakeImage("GardientImage", stat);
        for (int i = 0; i < house.BtnInSlider.Length; i++)
        {
            house.BtnInSlider[i] = MakeImage("BtnInSlider" + i, stat);
        }
        house.ChudikInfoText = MakeText("ChudikInfoText", stat);
        house.CostRes1toUpgread = MakeText("CostRes1toUpgread", stat);
        house.CostRes2toUpgread = MakeText("CostRes2toUpgread", stat);
        house.ImageCrystal = MakeImage("ImageCrystal", stat).gameObject;
        house.ImageCrystal.SetActive(false);
        LevelScene.Label(loc, "UpgreadLabel", stat, "AtName21");
        stat.SetActive(false);
        house.PanelUppChydik = MakeImage("PanelUppChydik", canvas).gameObject;
        LevelScene.Label(loc, "UpgreadAsk", house.PanelUppChydik, "AtName22");
        house.textRes1Up = MakeText("textRes1Up", house.PanelUppChydik);
        house.textRes2Up = MakeText("textRes2Up", house.PanelUppChydik);
        house.textResCUp = MakeText("textResCUp", house.PanelUppChydik);
        house.PanelUppChydik.SetActive(false);

        house.Rv = LevelScene.MakeResourVisabler(cam, Make("ResPanel", canvas));
        preload.LoadLevelPanel = Make("LoadLevelPanel", canvas);
        LevelScene.Label(loc, "LoadingText", preload.LoadLevelPanel, "AtName44");
        preload.LoadLevelPanel.SetActive(false);
        shop.LoadPanel = Make("LoadPanel", canvas);
        shop.LoadPanel.SetActive(false);
        Make("LoadingPanel", canvas, "LoadingPanel");

        // The tutorial shown at level 6: a back plate and three hints (TutorialText1..3).
        GameObject tutorialGo = Make("TutorialsManager", canvas);
        TutorialsManager tutorial = tutorialGo.AddComponent<TutorialsManager>();
        tutorial.backPlate = MakeImage("BackPlate", tutorialGo);
        tutorial.backPlate.color = new Color(0f, 0f, 0f, 0f);
        tutorial.backPlate.gameObject.SetActive(false);
        tutorial.hints = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            tutorial.hints[i] = Make("Hint" + (i + 1), tutorialGo);
            LevelScene.Label(loc, "HintText" + (i + 1), tutorial.hints[i], "TutorialText" + (i + 1));
            tutorial.hints[i].AddComponent<Animation>().clip = new AnimationClip { name = "Hint" + (i + 1) };
            tutorial.hints[i].SetActive(false);
        }

        // The world: the tree's sixteen character slots and the way back to the map.
        GameObject tree = Make("Tree");
        tree.SetActive(false);
        tree.AddComponent<SpriteRenderer>();
        for (int i = 0; i < 16; i++)
        {
            GameObject slot = Make(i.ToString(), tree, "Chydik");
            slot.transform.position = new Vector3(-6 + 4 * (i % 4), 4 + 4 * (i / 4), 0);
            slot.AddComponent<BoxCollider>().size = new Vector3(2, 2, 1);
            house.chydikiInThree[i] = slot.AddComponent<ChydikInThree>();
            house.chydikiInThree[i].myImg = slot.AddComponent<Image>();
            house.chydikiInThree[i].myImg.sprite = Blank("Chydik" + i);
        }
        Make("Menu", tree, "Level").AddComponent<BoxCollider>().size = new Vector3(4, 2, 1);

        // Upgrade prices by level (index = level): Res1 and Res2 per bomb family.
        GameObject costs = Make("CostTables", tree);
        house.VertiCalAndHorizontalCostUp = Cost(costs, "VertiCalAndHorizontalCostUp", 50, 10);
        house.RombCostUp = Cost(costs, "RombCostUp", 40, 8);
        house.ColorCostUp = Cost(costs, "ColorCostUp", 60, 12);
        // Damage by level (index = level - 1), from the level-1 values of ChydikiData: romb bombs 100 (the cube table),
        // horizontal and vertical 120, colour cube 130, each 10 more a level.
        for (int l = 0; l < 20; l++)
        {
            house.CubeBombDmg.Add(100 + 10 * l);
            house.HorAndVertBombDmg.Add(120 + 10 * l);
            house.ColorBombDmg.Add(130 + 10 * l);
        }
        cam.AddComponent<HouseLvlController>();

        canvas.SetActive(true);
        tree.SetActive(true);
        cam.SetActive(true);
    }

    // A CostUp whose price for level l is (res1 * l, res2 * l), levels 0 to 19.
    static CostUp Cost(GameObject parent, string name, int res1, int res2)
    {
        CostUp cost = Make<CostUp>(name, parent);
        int[] r1 = new int[20];
        int[] r2 = new int[20];
        for (int l = 0; l < 20; l++)
        {
            r1[l] = res1 * l;
            r2[l] = res2 * l;
        }
        Set(cost, "cRes1", r1);
        Set(cost, "cRes2", r2);
        return cost;
    }
}

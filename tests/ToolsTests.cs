// The debug overlay, the data generators, the map tools, the characters' shots and the older prestart panel.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The tests cover debug commands, the XML generators, the map editor tools, shots in a custom
/// level, and the older prestart panel. The last two build their scene objects by hand.
/// </summary>
public class ToolsTests : Fixture
{
    /// <summary>
    /// The two arrays share an index: protection c is the shield against colour c, and the shot
    /// test pairs them that way.
    /// </summary>
    static readonly ColorBtn[] Colours = { ColorBtn.red, ColorBtn.blue, ColorBtn.green, ColorBtn.yellow };
    static readonly EnemyProtect[] Protections = { EnemyProtect.Rp, EnemyProtect.Bp, EnemyProtect.Gp, EnemyProtect.Yp };

    [Fact]
    public void GuiMenuPlusAddsAThousandGoldLvlOpensTheNextLevelAndResetPutsTheDefaultsBack()
    {
        Start();
        Run(3);
        int gold = ProviderValue.GetGold();
        GameObject prestart = Find<PrestartMenu>().PrestartMenuBur;

        // gui Plus adds 1000 gold, and the counter text follows after one step.
        Command("gui Plus");
        Run(1);
        Assert.Equal(gold + 1000, ProviderValue.GetGold());
        Assert.Equal((gold + 1000).ToString(), Find<ResourVisabler>().GoldCount.text);

        // While level 2 is closed, its prestart menu stays hidden. After gui Lvl the same click
        // opens it and stores "2" in LevelToLoad.
        Command("click NewMapController.ShowPrestartmenu 2");
        Assert.False(prestart.activeSelf);
        Command("gui Lvl");
        Command("click NewMapController.ShowPrestartmenu 2");
        Assert.True(prestart.activeSelf);
        Assert.Equal("2", PlayerPrefs.GetString("LevelToLoad"));

        // On the continued save Reset puts the file defaults back.
        Restart();
        Run(3);
        // Plus and Lvl were saved before the restart, yet Reset still restores the starting gold
        // and level 1.
        Command("gui Reset");
        Assert.Equal(gold, ProviderValue.GetGold());
        Assert.Equal(1, ProviderValue.GetOpnLvl());
        AssertNoErrors();
    }

    [Fact]
    public void EachGeneratorsFileLoadsBackThroughItsLoader()
    {
        // The generators write under Resources in Application.dataPath, so a fresh folder keeps
        // the test's files apart.
        Application.dataPath = NewFolder();
        Directory.CreateDirectory(Path.Combine(Application.dataPath, "Resources"));

        // A designer names the board and task files after their level, as the level loads them.
        BoardreedSerialization._nameData = "7.xml";
        BoardreedSerialization.CreateNewXmlDoc();
        BoardreedSerialization.LoadFile("7");
        MatrixPosBtnSerialized[] cells = BoardreedSerialization._boardSet.infoBtn;
        // 169 cells form a 13×13 board. The 49 cells with both coordinates odd (7×7) are normal
        // and red.
        Assert.Equal(169, cells.Length);
        Assert.Equal(49, cells.Count(c => c._state == StateBtn.normal && c._color == ColorBtn.red && c.Vight % 2 == 1 && c.Height % 2 == 1));
        TaskrReedSerialization._nameDataTask = "T7.xml";
        TaskrReedSerialization.CreateNewTaskFile();
        TaskrReedSerialization.LoadFile("7");
        // The generated task has 10 steps and a drop list of five 20s.
        Assert.Equal(10, TaskrReedSerialization.TaskSet.TaskSet[0]._Step);
        Assert.Equal(new[] { 20, 20, 20, 20, 20 }, TaskrReedSerialization.TaskSet.TaskSet[0]._chDrop);

        ChydikireedSerialization.CreateNewChydikiDoc();
        ChydikiSetSerialization heroes = ChydikireedSerialization.GetAndLoadFile("ChydikiData");
        // The generated character set holds sixteen entries whose unique indices run 0 to 15 in
        // order.
        Assert.Equal(Enumerable.Range(0, 16), heroes.ChydikiSet.Select(c => c._unicIndex));
        Assert.Equal("Sony", heroes.ChydikiSet[15]._name);
        // The edited set is saved through XMLSaver. Loading with the argument "any" still returns
        // the edited name.
        heroes.ChydikiSet[0]._name = "Saved";
        XMLSaver<ChydikiSetSerialization>.Save(heroes);
        Assert.Equal("Saved", XMLSaver<ChydikiSetSerialization>.Load("any").ChydikiSet[0]._name);
        // The loader reads the file that XMLSaver wrote, so both paths share one file.
        ChydikireedSerialization.LoadFile("ChydikiData");
        Assert.Equal("Saved", ChydikireedSerialization.ChydikiSet.ChydikiSet[0]._name);

        ValueReedSerialization.CreateNewValueFile();
        ValueReedSerialization.LoadFile();
        // The generated value file starts Res1 at 100.
        Assert.Equal(100, ValueReedSerialization.ValueSet.ValueSet[0]._res1);

        LocalizationReedSerialization.CreateNew("Eng");
        Assert.Equal("Go!", LocalizationReedSerialization.GetAndLoadFile("Eng").LocalizationSet[0]._Go);
        LocalizationReedSerialization.LoadFile("Eng");
        // The English file maps AtName71 to "Loading level...".
        Assert.Equal("Loading level...", LocalizationReedSerialization.GetNeedTextToUI("AtName71"));

        ChudikiLocalizationReedSerialization.CreateNew();
        // One character-info file is written per language code, each holding the same "ID chudik
        // N" text.
        foreach (string lang in new[] { "Eng", "Spa", "Por", "Ger", "Chi", "Jap", "Itl", "Ru", "Frc" })
        {
            Assert.Equal("ID chudik 3", ChudikiLocalizationReedSerialization.GetAndLoadFile("Chudiki" + lang).ChudikiLocalizationSet[0]._Chudik3Info);
        }
        ChudikiLocalizationReedSerialization.LoadFile("ChudikiRu");
        Assert.Equal("ID chudik 15", ChudikiLocalizationReedSerialization.GetTextTiChudikiInfo(15));
    }

    [Fact]
    public void MapToolsNameTheButtonsByTheirOrder()
    {
        Start();
        Run(3);
        // The map's MapBuilder makes no object of its own before it spawns.
        Assert.Null(GameObject.Find("New Game Object"));

        // MapBuilder (an editor tool) numbers each new button with digit sprites.
        MapBuilder builder = new GameObject("MapBuilder").AddComponent<MapBuilder>();
        builder.btn = EngineHost.NewPrefab("LevelBtn");
        // Sprites are loaded for digits 0 to 9, so a sprite's index in Numbers equals its digit.
        builder.Numbers = Enumerable.Range(0, 10).Select(i => (Sprite)Resources.Load("digits/" + i, typeof(Sprite))).ToList();
        for (int i = 0; i < 12; i++)
        {
            builder.Spawn();
        }
        // Twelve spawns name the buttons 1 to 12 in order.
        Assert.Equal(Enumerable.Range(1, 12).Select(i => i.ToString()), builder.Btns.Select(b => b.name));
        // A two-digit number gets one child sprite per digit: button 12 gets 1 and 2, and button 9
        // gets a single 9.
        Assert.Equal(new[] { 1, 2 }, Digits(builder, builder.Btns[11]));
        Assert.Equal(new[] { 9 }, Digits(builder, builder.Btns[8]));
        // Worked values: GetInt gives 0 for 105 at position 1 and 5 at position 2.
        Assert.Equal(0, builder.GetInt(105, 1));
        Assert.Equal(5, builder.GetInt(105, 2));
        GameObject first = builder.Btns[0];
        // DeleteBtn destroys the button and removes it from Btns, so the old second button moves
        // to index 0. Its name stays 2, because names are not redone.
        builder.DeleteBtn(0);
        Assert.True(first == null);
        Assert.Equal("2", builder.Btns[0].name);

        // NumberBtnTxt names each map button by its order at the camera's Cam and keeps only the last one.
        var buttons = new List<GameObject>();
        for (int i = 0; i < 3; i++)
        {
            GameObject b = new GameObject("new");
            b.AddComponent<FinalGameBtn>();
            SceneKit.MakeText("Text", b);
            // Each NumberBtnTxt names its object and child text by order as soon as it is added.
            b.AddComponent<NumberBtnTxt>();
            buttons.Add(b);
        }
        Assert.Equal(new[] { "1", "2", "3" }, buttons.Select(b => b.name));
        Assert.Equal(new[] { "1", "2", "3" }, buttons.Select(b => b.GetComponentInChildren<Text>().text));
        Assert.Equal(new[] { false, false, true }, buttons.Select(b => b.GetComponent<NumberBtnTxt>() != null));

        // Past the map's last level the next button says it comes soon.
        for (int i = 0; i < 4; i++)
        {
            // Four increments from level 1 open level 5.
            ProviderValue.OpnNLvlPlus();
        }
        SceneManager.LoadScene("Menu");
        Run(1);
        // Button 5 gets MapLvlBtn and a Soon(Clone) child showing the AtName84 text. Its
        // EventTrigger stays off.
        FinalGameBtn soon = Find<FinalGameBtn>("5");
        Assert.NotNull(soon.GetComponent<MapLvlBtn>());
        Assert.False(soon.GetComponent<EventTrigger>().enabled);
        Text soonText = SceneKit.Find(SceneKit.Find(soon.gameObject, "Soon(Clone)"), "Text").GetComponent<Text>();
        Assert.Equal(LocalizationReedSerialization.GetNeedTextToUI("AtName84"), soonText.text);
        AssertNoErrors();
    }

    [Fact]
    public void EachCharactersShotReachesTheEnemyAndBouncesOffWhenItIsProtectedFromThatColour()
    {
        GameProcessController game = PlayLevel();
        AnimatorController anim = Find<AnimatorController>();
        // The enemy's animator sits at x = 12, and a shot's reach is checked against that point
        // within 0.5.
        Assert.Equal(12f, anim.BedAnim.transform.position.x, 2);

        for (int c = 0; c < 4; c++)
        {
            foreach (bool shield in new[] { false, true })
            {
                // Each colour is tried once unshielded and once with enemy 0 given the matching
                // protection in the loaded task.
                TaskrReedSerialization.TaskSet.TaskSet[0]._enProt[0] = shield ? Protections[c] : EnemyProtect.NoneProt;
                // A chain of the colour's column: its character attacks, and the attack's animation event throws the shot.
                Animator character = FindAll<Spawner>().Single(s => s.ObjToSpawn.GetComponent<Parabola>().myColor == Colours[c]).GetComponent<Animator>();
                // Triggers are cleared so that only this round's triggers are asserted.
                character.Triggers.Clear();
                anim.BedAnim.Triggers.Clear();
                // Column 1 + 2c holds colour c; for example, c = 2 gives column 5, which is green.
                int x = 1 + 2 * c;
                // The drag covers three cells of one column to form a chain.
                Command("drag " + x + " 1 " + x + " 3 " + x + " 5");
                Assert.True(RunUntil(() => character.Triggers.Contains("Attack"), 1));
                Command("click Spawner@" + character.gameObject.name + ".Action");

                Parabola shot = Find<Parabola>();
                Assert.Equal(Colours[c], shot.myColor);
                float reach = 0;
                Vector3 last = shot.transform.position;
                // The shot is followed frame by frame until it is destroyed, keeping its farthest
                // x and its last position.
                while (shot != null)
                {
                    last = shot.transform.position;
                    reach = System.Math.Max(reach, last.x);
                    Frames(1);
                }
                // Either way the shot must reach the enemy, about x = 12.
                Assert.InRange(reach, 11.5f, 12.5f);
                if (shield)
                {
                    // A shielded shot ends 4 to 6.5 units back from its farthest point, and the
                    // enemy gets no Damage trigger.
                    Assert.InRange(reach - last.x, 4f, 6.5f);
                    Assert.DoesNotContain("Damage", anim.BedAnim.Triggers);
                }
                else
                {
                    // An unshielded shot is destroyed at its farthest point, and Damage fires.
                    Assert.Equal(reach, last.x);
                    Assert.Contains("Damage", anim.BedAnim.Triggers);
                }
                // The next round waits until the player can select again.
                Assert.True(RunUntil(() => game.GetCanSelect, 3));
            }
        }
        AssertNoErrors();
    }

    [Fact]
    public void OlderPrestartPanelShowsLevelTwosGoalsAndLoadsT1()
    {
        Start();
        Run(3);
        // MainMenu's panel, sixteen character slots, four selected slots, colour groups and five
        // goal panels are built by hand, each with the texts it writes to.
        GameObject canvas = SceneKit.MakeUi("OldMenu");
        MainMenu menu = canvas.AddComponent<MainMenu>();
        menu.SelectChydikMenu = SceneKit.Panel("SelectChydikMenu", canvas);
        for (int i = 0; i < 16; i++)
        {
            menu.characters[i] = Hero("Chydik" + i, canvas);
        }
        menu.SelectedRed = Hero("SelectedRed", canvas);
        menu.SelectedBlue = Hero("SelectedBlue", canvas);
        menu.SelectedGreen = Hero("SelectedGreen", canvas);
        menu.SelectedYellow = Hero("SelectedYellow", canvas);
        menu.AllRedGo = SceneKit.Panel("AllRed", canvas);
        menu.AllBlueGo = SceneKit.Panel("AllBlue", canvas);
        menu.AllGreenGO = SceneKit.Panel("AllGreen", canvas);
        menu.AllYellowGo = SceneKit.Panel("AllYellow", canvas);
        menu.turns = SceneKit.MakeText("Turns", menu.SelectChydikMenu);
        menu.EnemyKill = Goal("EnemyKill", menu.SelectChydikMenu, out menu.NEnemyCountKill);
        menu.CollRed = Goal("CollRed", menu.SelectChydikMenu, out menu.NcolRed);
        menu.CollBlue = Goal("CollBlue", menu.SelectChydikMenu, out menu.NcolBlue);
        menu.CollGreen = Goal("CollGreen", menu.SelectChydikMenu, out menu.NcolGreen);
        menu.CollYellow = Goal("CollYellow", menu.SelectChydikMenu, out menu.NcolYellow);
        Frames(1);

        // T1's red and blue goals are gone once level 2 is shown. T2: defeat one enemy and collect 4 yellows in 8 steps.
        menu.ShowPreStartMenuAndSetLevel("1");
        // Level 1 shows the red and blue goals, so hiding them at level 2 is a change the test can
        // see.
        Assert.True(menu.CollRed.activeSelf && menu.CollBlue.activeSelf);
        menu.ShowPreStartMenuAndSetLevel("2");

        Assert.True(menu.SelectChydikMenu.activeSelf);
        Assert.Equal(new[] { true, false, false, false, true }, new[] { menu.EnemyKill, menu.CollRed, menu.CollBlue, menu.CollGreen, menu.CollYellow }.Select(g => g.activeSelf));
        Assert.Equal("1", menu.NEnemyCountKill.text);
        Assert.Equal("4", menu.NcolYellow.text);
        Assert.Equal("8", menu.turns.text);

        // LoadLevel opens scene t1, where the level starts with the same 8 turns.
        menu.LoadLevel();
        Assert.Equal("t1", Scene);
        GameProcessController game = Find<GameProcessController>();
        Assert.True(RunUntil(() => game.GetCanSelect, 10));
        Assert.Equal("8", game.turns.text);
        AssertNoErrors();
    }

    /// <summary>
    /// Each child sprite of a button is mapped back to its index in Numbers, in child order, so the
    /// result lists the button's digits; a sprite not in Numbers gives −1.
    /// </summary>
    static int[] Digits(MapBuilder builder, GameObject button)
    {
        return Enumerable.Range(0, button.transform.childCount).Select(i => builder.Numbers.IndexOf(button.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite)).ToArray();
    }

    /// <summary>
    /// Builds a MenuButtonChydik on an Image, with name, bomb and damage texts as its children.
    /// </summary>
    static MenuButtonChydik Hero(string name, GameObject parent)
    {
        MenuButtonChydik h = SceneKit.MakeImage(name, parent).gameObject.AddComponent<MenuButtonChydik>();
        h._imgChydik = h.GetComponent<Image>();
        h._nameChydik = SceneKit.MakeText("Name", h.gameObject);
        h._bombChydik = SceneKit.MakeText("Bomb", h.gameObject);
        h._damageChydik = SceneKit.MakeText("Damage", h.gameObject);
        return h;
    }

    /// <summary>
    /// Builds a goal panel and returns its count text through count.
    /// </summary>
    static GameObject Goal(string name, GameObject parent, out Text count)
    {
        GameObject go = SceneKit.Panel(name, parent);
        count = SceneKit.MakeText("Count", go);
        return go;
    }

    // Level "1" in scene "t1": columns 1, 3, 5 and 7 (and again 9, 11, 13) all red, blue, green and yellow; one enemy
    // of 100000 HP without a power; the team is characters 0, 4, 8 and 12. Runs until the player can select.
    GameProcessController PlayLevel()
    {
        Start();
        Run(3);
        var board = new BoardSetSerialization();
        // Odd v and h from 1 to 13 give a 7×7 grid. The colour comes from (v / 2) % 4; for
        // example, v = 9 gives 4 % 4 = 0, red again.
        for (int v = 1; v <= 13; v += 2)
        {
            for (int h = 1; h <= 13; h += 2)
            {
                board.ButtonSet.Add(new ButtonSerialized { PosV = v, PosH = h, colors = Colours[(v / 2) % 4], selectedState = StateBtn.normal });
            }
        }
        var task = new TaskSetSerialization();
        // The enemy's step-to-action is 99 against 30 steps, and its 100000 HP cannot be used up
        // by the shots of one round.
        task.TaskSet.Add(new TaskSerialized
        {
            _Step = 30, _KilE = 1, _toKillEnemy = 1, _en = new[] { 100000 }, _enProt = new[] { EnemyProtect.NoneProt },
            _enWeak = new[] { EnemyWeakness.NoneWeak }, _enSpPower = new[] { EnemySpPower.pow5 }, _enStepToAction = new[] { 99 },
            _enTypeEn = new[] { EnemyType.Vrag1 }, _chDrop = new[] { 25, 25, 25, 25 }, _nameLvl = "1", _typeLocation = LocationType.Meadow
        });
        // The board and task are registered as text assets named 1 and T1, the names the level
        // loads.
        EngineHost.RegisterPrefab("1", new TextAsset(Xml(board)));
        EngineHost.RegisterPrefab("T1", new TextAsset(Xml(task)));
        PlayerPrefs.SetString("LevelToLoad", "1");
        string[] members = { "MemberRed", "MemberBlue", "MemberGreen", "MemberYellow" };
        for (int c = 0; c < 4; c++)
        {
            PlayerPrefs.SetInt(members[c], 4 * c);
        }
        SceneManager.LoadScene("t1");
        GameProcessController game = Find<GameProcessController>();
        Assert.True(RunUntil(() => game.GetCanSelect, 10));
        // One more step runs after selection first becomes possible, before the level is handed
        // back.
        Run(1);
        return game;
    }
}

// A level from start to end, reached from the map through the prestart panel and "LoadLevel" (GameProcessController).
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : Fixture
{
    // Level 2 (src/Resources/2.xml), top row first; pieces at x = 1, 3, ..., 13.
    static readonly string[] Level2 = { "YYRRBBG", "BBGGYYR", "BBGGYYR", "YYRRBBG", "YYRRBBG", "BBGGYYR", "BBGGYYR" };

    [Fact]
    public void ALevelOpenedFromTheMapShowsItsTaskTheEnemyHpTheTeamAndTheBoard()
    {
        GameProcessController game = Play(2);

        Assert.Equal("t1", Scene);
        StartTaskObjects task = Find<StartTaskObjects>();
        Assert.Equal(new[] { "8", "4", "1" }, new[] { task.StepCountText.text, task.YellowToCollectText.text, task.EnemyToKill.text });
        Assert.True(task.CollectYellowGo.activeSelf && task.KillPanel.activeSelf && !task.CollectRedGo.activeSelf);
        Assert.Equal(new[] { "Show", "hide" }, task.PanelAnim.Triggers);
        Assert.Equal(new[] { "8", "4", "1" }, new[] { game.turns.text, game.NcolYellow.text, game.NEnemyCountKill.text });
        Assert.True(game.CollYellow.activeSelf && game.EnemyKill.activeSelf && !game.CollRed.activeSelf);
        Slider hp = Find<Slider>("MobHpVisabler");
        Assert.Equal(new[] { 500f, 500f }, new[] { hp.maxValue, hp.value });
        Assert.Equal("2", Find<Text>("TextStepToBedPower").text);
        Assert.NotNull(GameProcessController.ActiveEnemyInBoard);
        // The team: the only open character, green 8, chosen by the prestart panel.
        Assert.Equal(8, PlayerPrefs.GetInt("MemberGreen"));
        Assert.True(game.InfoChydikiGameField.GreenPanel.activeSelf && !game.InfoChydikiGameField.RedPanel.activeSelf);
        Assert.Equal(ChydikireedSerialization.ChydikiSet.ChydikiSet[8]._name, game.InfoChydikiGameField.GreenName.text);
        Assert.EndsWith("Chydik8(Clone)", FindAll<Spawner>().Single().gameObject.name);
        Assert.Equal(49, GameProcessController.GetAllBtn.Count);
        Assert.All(GameProcessController.GetAllBtn, b =>
            Assert.Equal(Level2[(13 - b.MyPos.Height) / 2][(b.MyPos.Vight - 1) / 2], char.ToUpper(b.selectedColor.ToString()[0])));
        AssertNoErrors();
    }

    [Fact]
    public void AChainDamagesTheEnemyByItsPiecesDoubledByTheWeaknessPlusTheCharacterOnceButNotThroughTheProtection()
    {
        // Level 3: an enemy of 600 HP shielded from blue and weak to the green romb bomb that character 8 makes.
        GameProcessController game = Play(3);
        Slider hp = Find<Slider>("MobHpVisabler");

        TouchAt(TouchPhase.Began, 1, 1);
        TouchAt(TouchPhase.Moved, 1, 3);
        TouchAt(TouchPhase.Moved, 3, 3);
        // 3 greens x 60 x 2, and the character's 100 once.
        Assert.Equal("600 / 460", Find<Text>("MobHp").text);
        TouchAt(TouchPhase.Ended, 3, 3);
        EngineHost.SetTouches();
        Run(4);
        Assert.Equal(140f, hp.value);

        Command("drag 5 5 7 5 7 7 5 7");
        Run(4);
        Assert.Equal("6", game.turns.text);
        Assert.Equal(140f, hp.value);
        AssertNoErrors();
    }

    [Fact]
    public void AFullBombChargeSpawnsABombInTheTopRowAndItsTargetsAreCollectedWithTheChain()
    {
        // Level 5: all green, refilled with green; character 8 makes a green romb bomb of power 1 for 20 greens.
        var board = new BoardSetSerialization();
        for (int v = 1; v <= 13; v += 2)
        {
            for (int h = 1; h <= 13; h += 2)
            {
                board.ButtonSet.Add(new ButtonSerialized { PosV = v, PosH = h, colors = ColorBtn.green, selectedState = StateBtn.normal });
            }
        }
        var task = new TaskSetSerialization();
        task.TaskSet.Add(new TaskSerialized
        {
            _Step = 30, _ColG = 99, _en = new[] { 0 }, _enProt = new[] { EnemyProtect.NoneProt }, _enWeak = new[] { EnemyWeakness.NoneWeak },
            _enSpPower = new[] { EnemySpPower.pow5 }, _enStepToAction = new[] { 10 }, _enTypeEn = new[] { EnemyType.Vrag1 },
            _chDrop = new[] { 0, 0, 100, 0 }, _costEner = 1, _nameLvl = "5", _typeLocation = LocationType.Meadow
        });
        EngineHost.RegisterPrefab("5", new TextAsset(Xml(board)));
        EngineHost.RegisterPrefab("T5", new TextAsset(Xml(task)));
        GameProcessController game = Play(5);

        // 19 greens (rows 1 and 3, then row 5 up to x = 9): no bomb yet.
        Command("drag 1 1 3 1 5 1 7 1 9 1 11 1 13 1 13 3 11 3 9 3 7 3 5 3 3 3 1 3 1 5 3 5 5 5 7 5 9 5");
        Run(3);
        Assert.DoesNotContain(GameProcessController.GetAllBtn, b => b.selectedState == StateBtn.colorBomb);
        // The bar's preview starts from the 19 collected: the next chain's first piece fills it.
        TouchAt(TouchPhase.Began, 1, 1);
        Assert.Equal(1f, game.InfoChydikiGameField.FillGreen.fillAmount, 3);
        TouchAt(TouchPhase.Moved, 3, 1);
        TouchAt(TouchPhase.Moved, 5, 1);
        TouchAt(TouchPhase.Ended, 5, 1);
        EngineHost.SetTouches();
        Run(3);
        ButtonInf bomb = GameProcessController.GetAllBtn.Single(b => b.selectedState == StateBtn.colorBomb);
        Assert.Equal(13, bomb.MyPos.Height);
        Assert.Equal(new object[] { ColorBtn.green, TypeBomb.RombBomb, 1 }, new object[] { bomb.selectedColor, bomb.selectedBombType, bomb.PowerBomb });

        int x = bomb.MyPos.Vight;
        TouchAt(TouchPhase.Began, x, 9);
        TouchAt(TouchPhase.Moved, x, 11);
        TouchAt(TouchPhase.Moved, x, 13);
        ButtonInf[] targets = GameProcessController.BombRow.ToArray();
        Assert.Equal(x == 1 || x == 13 ? 1 : 2, targets.Length);
        TouchAt(TouchPhase.Ended, x, 13);
        EngineHost.SetTouches();
        Run(3);
        Assert.True(bomb == null && targets.All(t => t == null));
        Assert.Equal((99 - 22 - 3 - targets.Length).ToString(), game.NcolGreen.text);
        AssertNoErrors();
    }

    [Fact]
    public void AnEnemysPowerFiresAfterItsStepCount()
    {
        // Level 2's enemy takes every piece off the board after 2 steps.
        GameProcessController game = Play(2);
        Text steps = Find<Text>("TextStepToBedPower");

        Command("drag 9 1 11 1 9 3");
        Run(3);
        ButtonInf[] before = GameProcessController.GetAllBtn.ToArray();
        Assert.Equal("1", steps.text);

        Command("drag 1 1 3 1 1 3");
        Run(4);
        Assert.Equal("2", steps.text);
        Assert.All(before, b => Assert.True(b == null));
        Assert.Equal(49, GameProcessController.GetAllBtn.Count);
        Assert.True(game.GetCanSelect);
        AssertNoErrors();
    }

    [Fact]
    public void WinningLevelTwoOpensLevelThreeAndLoadsWinLevelAndReplayingItLoadsWinNoSpin()
    {
        GameProcessController game = Play(2);
        WinLevelTwo(game);
        Assert.True(game.WinPanel.activeSelf);
        Assert.Equal(3, ProviderValue.GetOpnLvl());
        Assert.True(RunUntil(() => Scene == "WinLevel", 10));

        // Back to the map, as the end scenes' button does, and the same level again.
        Command("click SceneLoader.LoadScene 1");
        Assert.Equal("Menu", Scene);
        Run(1);
        Assert.True(Find<FinalGameBtn>("3").MyBtn.enabled);
        WinLevelTwo(FromMap(2));
        Assert.True(RunUntil(() => Scene == "WinNoSpin", 10));
        Assert.Equal(3, ProviderValue.GetOpnLvl());
        Command("click SceneLoader.LoadScene 1");
        Assert.Equal("Menu", Scene);
        AssertNoErrors();
    }

    [Fact]
    public void WinningLevelFourOpensCharacterTwelve()
    {
        GameProcessController game = Play(4);

        // Greens hurt the first enemy, reds finish it and carry into the red-shielded second one, yellows kill that.
        Command("drag 5 5 7 5 7 7 5 7");
        Run(3);
        Command("drag 5 1 7 1 7 3 5 3 5 5 7 5");
        // The team walks on to the second enemy.
        Run(7);
        Assert.Contains("ShowKletka", game.UIAnim.Triggers);
        Command("drag 1 1 3 1 3 3 1 3");
        Assert.True(RunUntil(() => game.WinPanel.activeSelf, 15));

        Assert.Equal(5, ProviderValue.GetOpnLvl());
        Assert.True(ProviderValue.GetInfoOpnChidikOrNot(12));
        Assert.Contains("OpnKletka", game.UIAnim.Triggers);
        Assert.Equal(ChydikireedSerialization.ChydikiSet.ChydikiSet[12]._name, game.NameKletka.text);
        Assert.True(RunUntil(() => Scene == "WinLevel", 10));
        // The next prestart panel puts it in the team.
        Command("click SceneLoader.LoadScene 1");
        Command("click NewMapController.ShowPrestartmenu 2");
        Assert.Equal(12, PlayerPrefs.GetInt("MemberYellow"));
        AssertNoErrors();
    }

    [Fact]
    public void OutOfStepsShowsTheLosePanelAndByStepBuysFiveStepsForTenGoldOrElseOpensTheGoldShop()
    {
        GameProcessController game = Play(2);
        ProviderValue.MinesGold(ProviderValue.GetGold() - 5);
        // Music off, as the options panel's Music button does.
        ProviderValue.SetAnableMusic();

        // Eight chains that kill the enemy but leave one yellow to collect.
        foreach (string chain in new[] { "1 1 1 3 3 1", "5 1 5 3 7 1 7 3", "1 1 1 3 3 3", "1 1 1 3 3 1", "5 1 5 3 7 1", "5 1 7 3 7 5", "5 3 7 1 7 3", "9 5 9 7 11 5" })
        {
            Command("drag " + chain);
            Run(3);
        }
        Assert.True(RunUntil(() => game.LousePanel.activeSelf, 5));
        Assert.Equal("0", game.turns.text);
        Assert.True(game._luseInfoPanel.YellowTaskObj.activeSelf);
        Assert.Equal("1", game._luseInfoPanel.YellowTaskCount.text);
        Assert.Equal("5", game._luseInfoPanel.GoldCount.text);
        Assert.False(game.GetCanSelect);
        // The lose jingle over, the music stays off.
        Run(2);
        Assert.True(Camera.main.GetComponent<AudioControl>().FonSource.mute);

        Command("click GameProcessController.ByStep");
        Frames(2);
        Assert.True(Find<ShopMetods>("G_shop(Clone)").iAllreadyOpn);
        Assert.True(game.LousePanel.activeSelf);
        Assert.Equal("0", game.turns.text);

        ProviderValue.PlusGold(10);
        Command("click GameProcessController.ByStep");
        Assert.Equal(5, ProviderValue.GetGold());
        Assert.Equal("5", game.turns.text);
        Assert.False(game.LousePanel.activeSelf);
        Assert.True(game.GetCanSelect);
        AssertNoErrors();
    }

    [Fact]
    public void ReloadLevelWithoutItsEnergyCostOpensTheEnergyShop()
    {
        GameProcessController game = Play(2);
        ProviderValue.SetEnergy(0);
        Command("click GameProcessController.ShowPauseMenu true");
        Assert.True(game.PauseMenu.activeSelf);
        Assert.Equal("1", game.CostEnerForReload.text);

        Command("click GameProcessController.ReloadLevel");
        Frames(2);
        Assert.True(Find<ShopMetods>("E_shop(Clone)").iAllreadyOpn);
        Assert.Equal("t1", Scene);
        Assert.Equal(0, ProviderValue.GetEnergy());

        // One energy from the shop covers the cost, and the level starts again for one energy, as leaving it takes.
        Command("click ShopMetods@E_shop(Clone).ByEnergy 1");
        Command("click GameProcessController.ReloadLevel");
        Assert.Equal("LoadLevel", Scene);
        Assert.Equal(0, ProviderValue.GetEnergy());
        Assert.True(RunUntil(() => Scene == "t1", 5));
        AssertNoErrors();
    }

    [Fact]
    public void APrestartStripSetToALockedCharacterSnapsToTheOneTheSelectionMovesTo()
    {
        Start();
        Run(3);
        Command("click NewMapController.ShowPrestartmenu 1");
        TestValueChange green = Find<TestValueChange>("GreenTeam");

        // Character 9 is locked, so the selection moves left to 8, the strip's first slot.
        Command("click TestValueChange@GreenTeam.SetPositionToSelectedChydik 9");
        Run(1);
        Assert.Equal(8, PlayerPrefs.GetInt("MemberGreen"));
        Assert.Equal(0f, green.myScroll.horizontalNormalizedPosition);
        AssertNoErrors();
    }

    // Opens the map, opens the levels up to this one (the map's "Lvl" button does what a won level does) and starts it from the map.
    GameProcessController Play(int level)
    {
        Start();
        Run(3);
        while (ProviderValue.GetOpnLvl() < level)
        {
            Command("gui Lvl");
        }
        return FromMap(level);
    }

    // The level's map button opens the prestart panel, its Go button loads the level through "LoadLevel";
    // runs until the task panel has closed.
    GameProcessController FromMap(int level)
    {
        Command("click NewMapController.ShowPrestartmenu " + level);
        Command("click NewMapController.StartLevel");
        Assert.Equal("LoadLevel", Scene);
        Assert.True(RunUntil(() => Find<GameProcessController>() != null && Find<GameProcessController>().GetCanSelect, 15));
        Run(1);
        return Find<GameProcessController>();
    }

    // Four yellows (240) and four greens with character 8 (340) kill the 500 HP enemy and collect the yellows.
    static void WinLevelTwo(GameProcessController game)
    {
        Command("drag 9 1 11 1 11 3 9 3");
        Run(3);
        Command("drag 5 1 7 1 7 3 5 3");
        Assert.True(RunUntil(() => game.WinPanel.activeSelf, 10));
    }
}

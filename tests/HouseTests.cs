// The House (character stats, upgrades, scroll, way back to the map, tutorial), reached from the map.
// Character i's collider is at world (-6 + 4 * (i % 4), 4 + 4 * (i / 4)); character 8 (a romb bomb) is open from the
// start, character 0 is locked; the "Menu" level collider is at (0, 0).
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Every test reaches the House through the House helper, which starts the game first when the
/// current scene is not the map, so no test relies on the scene another one left behind.
/// </summary>
public class HouseTests : Fixture
{
    [Fact]
    public void ATapOnAnOpenCharacterShowsItsStatsAndPriceAndOnALockedOneNothing()
    {
        HouseInfoChudik house = House();
        // The image colour marks the lock state: locked character 0 is drawn in black at 0.35
        // alpha, and open character 8 in white.
        Assert.Equal(new Color(0, 0, 0, 0.35f), house.chydikiInThree[0].myImg.color);
        Assert.Equal(Color.white, house.chydikiInThree[8].myImg.color);

        // This tap hits character 0's collider: -6 + 4 * (0 % 4) = -6 and 4 + 4 * (0 / 4) = 4.
        Command("touch -6 4");
        Assert.False(house.PanelForStat.activeSelf);

        // The locked tap leaves the view live: the next tap opens character 8.
        Command("touch -6 12");
        // The earlier tap at (-6, 12) hit character 8: 8 % 4 = 0 gives x = -6, and 8 / 4 = 2 gives
        // y = 4 + 8 = 12. The panel then shows that character's level-1 stats.
        Assert.True(house.PanelForStat.activeSelf);
        Assert.Equal("Shoo", house.NameChydik.text);
        Assert.Equal("1", house.ChydikLvl.text);
        // At level 1 the damage text is the first CubeBombDmg entry, and both prices come from
        // RombCostUp for level 1.
        Assert.Equal(house.CubeBombDmg[0].ToString(), house.DamageChydik.text);
        Assert.Equal(house.RombCostUp.GetCostR1(1).ToString(), house.CostRes1toUpgread.text);
        Assert.Equal(house.RombCostUp.GetCostR2(1).ToString(), house.CostRes2toUpgread.text);
        Assert.Equal(ChudikiLocalizationReedSerialization.GetTextTiChudikiInfo(8), house.ChudikInfoText.text);
        AssertNoErrors();
    }

    [Fact]
    public void UpgreadPaysAndRaisesTheLevelOrAsksCrystalsThatUpgreadForAlterCostPays()
    {
        HouseInfoChudik house = House();
        Command("touch -6 12");
        // Both resources are read before the click so that the deduction can be checked against
        // the level-1 prices.
        int res1 = ProviderValue.GetRes1();
        int res2 = ProviderValue.GetRes2();

        Command("click HouseInfoChudik.Upgread");
        Assert.Equal(2, ProviderValue.GetLvlChydik(8));
        Assert.Equal("2", house.ChydikLvl.text);
        Assert.Equal(res1 - house.RombCostUp.GetCostR1(1), ProviderValue.GetRes1());
        Assert.Equal(res2 - house.RombCostUp.GetCostR2(1), ProviderValue.GetRes2());
        Assert.Equal(ProviderValue.GetRes1().ToString(), house.Rv.Res1Count.text);
        Assert.Equal(ProviderValue.GetRes2().ToString(), house.Rv.Res2Count.text);
        // After a paid upgrade, the first Text under the object tagged HousePanel reads "+10".
        Assert.Equal("+10", GameObject.FindWithTag("HousePanel").GetComponentInChildren<Text>().text);

        // Short by 60 and 7 of the level-2 price: 60 / 25 + 7 / 5 + 1 = 4 crystals.
        ProviderValue.MinesRes1(ProviderValue.GetRes1() - (house.RombCostUp.GetCostR1(2) - 60));
        // Together with the line above, this leaves Res1 60 short and Res2 7 short of the level-2
        // price. For example, with a Res1 price of 200, 140 remains.
        ProviderValue.MinesRes2(ProviderValue.GetRes2() - (house.RombCostUp.GetCostR2(2) - 7));
        int crystals = ProviderValue.GetCryst();
        // The player is short of resources, so the level stays at 2 and the alter-cost panel opens
        // with the crystal price and the current Res1.
        Command("click HouseInfoChudik.Upgread");
        Assert.Equal(2, ProviderValue.GetLvlChydik(8));
        Assert.True(house.PanelUppChydik.activeSelf);
        Assert.Equal("4", house.textResCUp.text);
        Assert.Equal(ProviderValue.GetRes1().ToString(), house.textRes1Up.text);

        // Paying with crystals raises the level to 3 and also spends every remaining Res1 and
        // Res2, so both end at 0.
        Command("click HouseInfoChudik.UpgreadForAlterCost");
        Assert.Equal(3, ProviderValue.GetLvlChydik(8));
        Assert.Equal("3", house.ChydikLvl.text);
        Assert.False(house.PanelUppChydik.activeSelf);
        Assert.Equal(0, ProviderValue.GetRes1());
        Assert.Equal(0, ProviderValue.GetRes2());
        Assert.Equal(crystals - 4, ProviderValue.GetCryst());
        Assert.Equal((crystals - 4).ToString(), house.Rv.CrystalCount.text);
        AssertNoErrors();
    }

    [Fact]
    public void ADragScrollsTheViewWithinItsBoundsAndATapOnMenuGoesBackToTheMap()
    {
        House();
        Transform view = Camera.main.transform;

        // Starts on the "Menu" collider: the drag is no tap. 30 pixels down move the view 10 up (in 10-pixel steps).
        Command("drag 0 0 0 -30");
        // Run(3) gives the scroll frames to apply the drag before the camera is read.
        Run(3);
        Assert.Equal("House", Scene);
        // The first drag is 30 pixels, so the camera moves to about y = 10.
        Assert.InRange(view.position.y, 9.5f, 10f);
        // This drag starts at x = 20, off the Menu collider. At 10 units per 30 pixels, 300 pixels
        // would move the view to y = 110, but it stops near 19.5, which shows the upper bound
        // holds.
        Command("drag 20 0 20 -300");
        Run(5);
        Assert.InRange(view.position.y, 19.4f, 19.58f);

        // A tap that does not move on the Menu collider leaves the House for the map.
        Command("touch 0 0");
        Assert.True(RunUntil(() => Scene == "Menu", 5));
        // The view's y is saved to PlayerPrefs on leaving, and reopening the House restores
        // exactly that value.
        float saved = PlayerPrefs.GetFloat("TreeHousePositionY");
        Assert.InRange(saved, 19.4f, 19.58f);
        House();
        Assert.Equal(saved, Camera.main.transform.position.y);
        AssertNoErrors();
    }

    [Fact]
    public void AtLevelSixTheTutorialShowsMakesAnUpgradeFreeAndOnceCompletedIsGone()
    {
        Start();
        Run(3);
        // Each OpnNLvlPlus opens one more level, so five calls take the game from level 1 to level
        // 6, which triggers the House tutorial.
        for (int i = 0; i < 5; i++)
        {
            ProviderValue.OpnNLvlPlus();
        }
        HouseInfoChudik house = House();
        TutorialsManager tutorial = Find<TutorialsManager>();
        Assert.True(TutorialsManager.isShown);
        Assert.True(tutorial.hints[0].activeSelf);
        int res1 = ProviderValue.GetRes1();

        Command("touch -6 12");
        Command("click HouseInfoChudik.Upgread");
        Assert.Equal(2, ProviderValue.GetLvlChydik(8));
        // During the tutorial the upgrade costs no Res1 at all.
        Assert.Equal(res1, ProviderValue.GetRes1());

        // Three HideHint clicks step through hints 1 to 3, and the last one completes the
        // tutorial.
        for (int hint = 1; hint <= 3; hint++)
        {
            Command("click TutorialsManager.HideHint true");
            Run(2);
        }
        Assert.False(TutorialsManager.isShown);
        Assert.Equal(1, PlayerPrefs.GetInt("TreeTutorialIsShown"));
        // The comparison uses Unity's overloaded equality, which treats a destroyed object as
        // null, so this checks that the manager was destroyed.
        Assert.True(tutorial == null);

        Command("click HouseLvlController.GoToMap");
        Assert.True(RunUntil(() => Scene == "Menu", 5));
        house = House();
        Assert.Null(Find<TutorialsManager>());
        Command("touch -6 12");
        Command("click HouseInfoChudik.Upgread");
        Assert.Equal(3, ProviderValue.GetLvlChydik(8));
        // After the tutorial, the level-3 upgrade is charged the full level-2 price, so the free
        // upgrade happens only once.
        Assert.Equal(res1 - house.RombCostUp.GetCostR1(2), ProviderValue.GetRes1());
        AssertNoErrors();
    }

    [Fact]
    public void TheTutorialsLastButtonCompletesItASecondLater()
    {
        Start();
        Run(3);
        for (int i = 0; i < 5; i++)
        {
            ProviderValue.OpnNLvlPlus();
        }
        House();
        TutorialsManager tutorial = Find<TutorialsManager>();
        Assert.True(TutorialsManager.isShown);

        Command("click TutorialsManager.OnClickLastButton");
        // Run(2) gives the delayed completion time to fire before the flag and the saved setting
        // are checked.
        Run(2);
        Assert.False(TutorialsManager.isShown);
        Assert.Equal(1, PlayerPrefs.GetInt("TreeTutorialIsShown"));
        Assert.True(tutorial == null);
        AssertNoErrors();
    }

    // Opens the House from the map (starting the game first if it is not on the map).
    HouseInfoChudik House()
    {
        if (Scene != "Menu")
        {
            Start();
            Run(3);
        }
        Assert.Equal("Menu", Scene);
        Command("click NewMapController.LoadHouseVievLevel");
        // The scene loads asynchronously, so RunUntil waits for up to 5 before failing.
        Assert.True(RunUntil(() => Scene == "House", 5));
        Run(1);
        return Find<HouseInfoChudik>();
    }
}

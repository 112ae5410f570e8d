// The board's rules (GameLogicprovider), played through GameProcessController in the level scene "t1".
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class GameLogicproviderTests : Fixture
{
    [Fact]
    public void APieceFallsIntoTheEmptyCellBelowButNotThroughAWall()
    {
        // (3,1) and (5,1) are empty; a wall lies between (5,3) and (5,1).
        PlayLevel(new[] { "rrrrrrr", "rrrrrrr", "rrrrrrr", "rrrrrrr", "rrrrrrr", "rrrrrrr", "r..rrrr" }, "5,2");
        ButtonInf above3 = PieceAt(3, 3);
        ButtonInf above5 = PieceAt(5, 3);

        Run(4);

        Assert.Equal("3,1", Pos(above3));
        Assert.Equal(new Vector3(3, 1, 0), above3.transform.position);
        Assert.Equal("5,3", Pos(above5));
        Assert.NotNull(PieceAt(5, 1));
        Assert.Equal(49, GameProcessController.GetAllBtn.Select(Pos).Distinct().Count());
        Assert.Empty(GameProcessController.GetEmptyPos);
        AssertNoErrors();
    }

    [Fact]
    public void AChainDamagesTheObstacleBesideItAndACrystalAtZeroHpFreesItsCell()
    {
        // A 2 HP obstacle at (5,5) and a crystal at (9,5), both beside the chain (7,3) (7,5) (7,7).
        PlayLevel(new[] { "rrrrrrr", "rrrrrrr", "rrrrrrr", "rrrrrrr", "rrorcrr", "rrrrrrr", "rrrrrrr" });
        Run(7);
        ButtonInf obstacle = GameProcessController.ObstraclesInBoard.Single();
        ButtonInf crystal = GameProcessController.GetCrystal.Single();
        int crystals = ProviderValue.GetCryst();

        Command("drag 7 3 7 5 7 7");
        Run(3);

        Assert.Equal(1, obstacle.IfObstracleHp);
        Assert.Contains("5,5", GameProcessController.GetObstraclePos.Select(p => p.Vight + "," + p.Height));
        Assert.True(crystal == null);
        Assert.Empty(GameProcessController.GetCrystal);
        Assert.Equal(crystals + 1, ProviderValue.GetCryst());
        // Every cell but the obstacle's holds a piece again.
        Assert.NotNull(PieceAt(9, 5));
        Assert.Equal(48, GameProcessController.GetAllBtn.Select(Pos).Distinct().Count());
        AssertNoErrors();
    }

    [Theory]
    [InlineData('R', "7,5 9,7 7,9")]
    [InlineData('H', "1,7 3,7 9,7 11,7 13,7")]
    [InlineData('V', "7,1 7,3 7,5 7,9 7,11 7,13")]
    [InlineData('C', "5,5 7,5 9,5 9,7 5,9 7,9 9,9")]
    public void EachBombTypeTargetsItsCells(char bomb, string targets)
    {
        // A red piece at (5,7) and a red bomb of power 1 at (7,7) among blue pieces; the chain runs from the piece onto the bomb.
        PlayLevel(new[] { "bbbbbbb", "bbbbbbb", "bbbbbbb", "bbr" + bomb + "bbb", "bbbbbbb", "bbbbbbb", "bbbbbbb" });
        Run(7);

        TouchAt(TouchPhase.Began, 5, 7);
        TouchAt(TouchPhase.Moved, 7, 7);

        List<ButtonInf> row = GameProcessController.BombRow;
        Assert.Equal(targets.Split(' ').OrderBy(s => s), row.Select(Pos).OrderBy(s => s));
        // The colour cube recolours its targets to the bomb's colour; the others leave them as they are.
        Assert.All(row, b => Assert.Equal(bomb == 'C' ? ColorBtn.red : ColorBtn.blue, b.selectedColor));
        AssertNoErrors();
    }

    [Fact]
    public void ABoardWithNoChainIsShuffledUntilOneExists()
    {
        // No piece has a neighbour of its colour.
        PlayLevel(new[] { "rbrbrbr", "gygygyg", "rbrbrbr", "gygygyg", "rbrbrbr", "gygygyg", "rbrbrbr" });

        Run(6);

        List<ButtonInf> all = GameProcessController.GetAllBtn;
        Assert.Contains("RandomText", GameLogicprovider.GameControl.UIAnim.Triggers);
        Assert.Equal(49, all.Select(Pos).Distinct().Count());
        Assert.Contains(all, b => all.Count(o => o != b && o.selectedColor == b.selectedColor
            && Mathf.Abs(o.MyPos.Vight - b.MyPos.Vight) <= 2 && Mathf.Abs(o.MyPos.Height - b.MyPos.Height) <= 2) >= 2);
        AssertNoErrors();
    }

    // Character 0 (Pumpi) starts at level 1 with 100 damage, 10 more a level, and bomb range 1, one more every fifth level.
    [Theory]
    [InlineData(1, 100, 1)]
    [InlineData(5, 140, 2)]
    public void CharacterStatsFollowTheSavedLevelAndStayTheSameWhenAppliedTwice(int level, int dmg, int range)
    {
        Start();
        Run(3);
        ChydikiSerialized stat = ChydikireedSerialization.ChydikiSet.ChydikiSet[0];
        for (int i = 1; i < level; i++)
        {
            ProviderValue.UpLvlChydik(0);
        }

        PlayLevel(new[] { "rrrrrrr", "rrrrrrr", "rrrrrrr", "rrrrrrr", "rrrrrrr", "rrrrrrr", "rrrrrrr" });

        InfoPanelGameField info = GameLogicprovider.GameControl.InfoChydikiGameField;
        Assert.Equal(level.ToString(), info.RedLvl.text);
        Assert.Equal(dmg.ToString(), info.RedDmg.text);
        Assert.Equal(range, (int)Field(GameLogicprovider.GameControl, "redRange"));
        ChydikiSerialized once = GameLogicprovider.GetChydikStatForlevel(stat, 0);
        ChydikiSerialized twice = GameLogicprovider.GetChydikStatForlevel(once, 0);
        Assert.Equal(new[] { level, dmg, range }, new[] { twice._lvl, twice._dmg, twice._rangeBomb });
        AssertNoErrors();
    }

    // Opens level 1 ("t1") with red character 0 on the given board (7 rows of 7 cells, top row first):
    // r b g y pieces, . an empty cell, o a soft obstacle of 2 HP, c a crystal, R H V C red bombs of power 1
    // (romb, horizontal, vertical, colour cube); walls are given as "V,H" cells. Its task never ends in a few turns.
    void PlayLevel(string[] rows, params string[] walls)
    {
        if (Scene != "Menu")
        {
            Start();
            Run(3);
        }
        OpenLevel(rows, walls, 0, 999);
        Frames(3);
    }

    static object Field(object target, string name)
    {
        return target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
    }
}

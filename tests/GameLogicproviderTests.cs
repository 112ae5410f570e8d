// Issue 6: the board's rules (GameLogicprovider), played through GameProcessController in the level scene "t1".
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.SceneManagement;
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

        EngineHost.SetTouches(new Touch(0, new Vector2(5, 7), TouchPhase.Began));
        Frames(1);
        EngineHost.SetTouches(new Touch(0, new Vector2(7, 7), TouchPhase.Moved));
        Frames(1);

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

    [Theory]
    [InlineData(1)]
    [InlineData(5)]
    [InlineData(6)]
    public void CharacterStatsFollowTheSavedLevelAndStayTheSameWhenAppliedTwice(int level)
    {
        Start();
        Run(3);
        ChydikiSerialized stat = ChydikireedSerialization.ChydikiSet.ChydikiSet[0];
        for (int i = 1; i < level; i++)
        {
            ProviderValue.UpLvlChydik(0);
        }

        PlayLevel(new[] { "rrrrrrr", "rrrrrrr", "rrrrrrr", "rrrrrrr", "rrrrrrr", "rrrrrrr", "rrrrrrr" });

        int dmg = stat._dmg + (level - stat._lvl) * stat._dmgProg;
        int range = stat._rangeBomb + level / 5 - stat._lvl / 5;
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
        var board = new BoardSetSerialization();
        for (int k = 0; k < 7; k++)
        {
            for (int c = 0; c < 7; c++)
            {
                char ch = rows[k][c];
                var cell = new ButtonSerialized { PosV = 1 + 2 * c, PosH = 13 - 2 * k, colors = ColorBtn.red, selectedState = StateBtn.normal };
                if ("rbgy".IndexOf(ch) >= 0)
                {
                    cell.colors = new[] { ColorBtn.red, ColorBtn.blue, ColorBtn.green, ColorBtn.yellow }["rbgy".IndexOf(ch)];
                }
                else if (ch == '.')
                {
                    cell.colors = ColorBtn.black;
                    cell.selectedState = StateBtn.Empty;
                }
                else if (ch == 'o' || ch == 'c')
                {
                    cell.colors = ch == 'o' ? ColorBtn.black : ColorBtn.crystal;
                    cell.selectedState = StateBtn.obstracleMSoft;
                    cell.ObstracleHP = ch == 'o' ? 2 : 1;
                }
                else
                {
                    cell.selectedState = StateBtn.colorBomb;
                    cell.selectedTypeBomb = new[] { TypeBomb.RombBomb, TypeBomb.HorizontalBomb, TypeBomb.VerticalBomb, TypeBomb.ColorCubeBomb }["RHVC".IndexOf(ch)];
                    cell.ObstracleHP = 1;
                }
                board.ButtonSet.Add(cell);
            }
        }
        foreach (string wall in walls)
        {
            int[] p = wall.Split(',').Select(int.Parse).ToArray();
            board.ButtonSet.Add(new ButtonSerialized { PosV = p[0], PosH = p[1], colors = ColorBtn.black, selectedState = p[1] % 2 == 0 ? StateBtn.obstracleV : StateBtn.obstracleH });
        }
        var task = new TaskSetSerialization();
        task.TaskSet.Add(new TaskSerialized
        {
            _Step = 30, _ColG = 999, _en = new[] { 0 }, _enProt = new[] { EnemyProtect.NoneProt }, _enWeak = new[] { EnemyWeakness.NoneWeak },
            _enSpPower = new[] { EnemySpPower.pow5 }, _enStepToAction = new[] { 10 }, _enTypeEn = new[] { EnemyType.Vrag1 },
            _chDrop = new[] { 25, 25, 25, 25 }, _nameLvl = "1", _typeLocation = LocationType.Meadow
        });
        EngineHost.RegisterPrefab("1", new TextAsset(Xml(board)));
        EngineHost.RegisterPrefab("T1", new TextAsset(Xml(task)));
        PlayerPrefs.SetString("LevelToLoad", "1");
        PlayerPrefs.SetInt("MemberRed", 0);
        SceneManager.LoadScene("t1");
        Frames(3);
    }




    static object Field(object target, string name)
    {
        return target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
    }
}

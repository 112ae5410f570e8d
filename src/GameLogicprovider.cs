using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Board rules for the battle scene: falling and diagonal slides, bomb targets, obstacle damage,
/// crystal highlighting, the search for a playable chain, shuffling, drop colours, enemy powers,
/// and character stats for their saved level. Board state is read through
/// GameProcessController's static accessors, which Awake recreates for every level.
/// Pieces sit on odd rows and columns; walls sit between them on cells with one even coordinate.
/// </summary>
public static class GameLogicprovider
{
    //живой контроллер боя, выставляется в его Awake
    public static GameProcessController GameControl;

    #region ChydikStats
    /// <summary>
    /// Stats of character index at its saved level, as a new object. Damage and bomb range are
    /// rebased from the level the input already holds, so applying it again to its own output
    /// gives the same result.
    /// </summary>
    public static ChydikiSerialized GetChydikStatForlevel(ChydikiSerialized stat, int index)
    {
        int lvl = ProviderValue.GetLvlChydik(index);
        ChydikiSerialized newStat = new ChydikiSerialized();
        newStat._name = stat._name;
        newStat._color = stat._color;
        newStat._bomb = stat._bomb;
        newStat._isActive = stat._isActive;
        newStat._isSelected = stat._isSelected;
        newStat._unicIndex = stat._unicIndex;
        newStat._needCollectedForBomb = stat._needCollectedForBomb;
        newStat._opn = stat._opn;
        newStat._dmgProg = stat._dmgProg;
        newStat._lvl = lvl;
        //урон растёт на _dmgProg за каждый уровень
        newStat._dmg = stat._dmg + (lvl - stat._lvl) * stat._dmgProg;
        //радиус бомбы +1 на каждом пятом уровне
        newStat._rangeBomb = stat._rangeBomb + lvl / 5 - stat._lvl / 5;
        return newStat;
    }
    #endregion

    #region MovingBoard
    //падение на одну клетку вниз
    public static bool IcanMoveDown(ButtonInf btn)
    {
        return MoveDown(btn, 0, GameProcessController.GetObstraclePos);
    }

    //сползание вниз-влево
    public static bool IcanMoveLeft(ButtonInf btn)
    {
        return MoveDown(btn, -2, GameProcessController.GetDiagonalObstraclepos);
    }

    //сползание вниз-вправо
    public static bool IcanMoveRight(ButtonInf btn)
    {
        return MoveDown(btn, 2, GameProcessController.GetDiagonalObstraclepos);
    }

    /// <summary>
    /// Moves btn into the empty cell below it, side columns over, unless walls close the way: a
    /// wall cell between for a straight fall, a diagonal block for a slide. The cell it leaves
    /// becomes empty.
    /// </summary>
    private static bool MoveDown(ButtonInf btn, int side, List<MatrixPosBtn> walls)
    {
        int v = btn.MyPos.Vight + side;
        int h = btn.MyPos.Height - 2;
        if (!HavePos(GameProcessController.GetEmptyPos, v, h) || HavePos(walls, v - side / 2, h + 1))
        {
            return false;
        }
        GameProcessController.AddToEmptyOneSlot = btn.MyPos;
        GameProcessController.GetEmptyPos.RemoveAll(p => p.Vight == v && p.Height == h);
        btn.MyPos.Vight = v;
        btn.MyPos.Height = h;
        return true;
    }

    /// <summary>
    /// A destroyed obstacle leaves the obstacle positions; an obstacle that filled a cell (odd row
    /// and column) leaves that cell empty for the next fill.
    /// </summary>
    public static void SetEmptySlotToObstracle(ButtonInf btn)
    {
        MatrixPosBtn pos = btn.MyPos;
        GameProcessController.GetObstraclePos.RemoveAll(p => p.Vight == pos.Vight && p.Height == pos.Height);
        if (pos.Vight % 2 != 0 && pos.Height % 2 != 0)
        {
            GameProcessController.AddToEmptyOneSlot = pos;
        }
    }

    private static bool HavePos(List<MatrixPosBtn> positions, int v, int h)
    {
        foreach (MatrixPosBtn pos in positions)
        {
            if (pos.Vight == v && pos.Height == h)
            {
                return true;
            }
        }
        return false;
    }
    #endregion

    #region Bomb
    /// <summary>
    /// row[0] is the bomb centre, with selectedBombType and PowerBomb already set. RombBomb takes
    /// the pieces within PowerBomb cells (counted along rows and columns), HorizontalBomb its row,
    /// VerticalBomb its column; ColorCubeBomb recolours the plain pieces within PowerBomb cells
    /// (a square) to its colour. Pieces already in the chain are left out.
    /// </summary>
    public static void SetBombRow(List<ButtonInf> row, bool b)
    {
        ButtonInf bomb = row[0];
        int v = bomb.MyPos.Vight;
        int h = bomb.MyPos.Height;
        int range = bomb.PowerBomb * 2;
        //старые цели снимаем до перекраски, иначе их снятие вернёт цвет новым
        GameProcessController.BombRow = new List<ButtonInf>();
        List<ButtonInf> targets = new List<ButtonInf>();
        foreach (ButtonInf btn in GameProcessController.GetAllBtn)
        {
            if (btn == bomb || btn.IAllreadySelect)
            {
                continue;
            }
            int dv = Mathf.Abs(btn.MyPos.Vight - v);
            int dh = Mathf.Abs(btn.MyPos.Height - h);
            if (bomb.selectedBombType == TypeBomb.RombBomb)
            {
                if (dv + dh <= range)
                {
                    targets.Add(btn);
                }
            }
            else if (bomb.selectedBombType == TypeBomb.HorizontalBomb)
            {
                if (dh == 0)
                {
                    targets.Add(btn);
                }
            }
            else if (bomb.selectedBombType == TypeBomb.VerticalBomb)
            {
                if (dv == 0)
                {
                    targets.Add(btn);
                }
            }
            else if (bomb.selectedBombType == TypeBomb.ColorCubeBomb)
            {
                //перекрашиваем только обычные фрукты другого цвета
                if (dv <= range && dh <= range && btn.selectedState == StateBtn.normal && btn.selectedColor != bomb.selectedColor)
                {
                    btn.SetAnotherColorForColorBomb(bomb.selectedColor);
                    targets.Add(btn);
                }
            }
        }
        GameProcessController.BombRow = targets;
    }
    #endregion

    #region Obstracles
    /// <summary>
    /// Lights the crystals the selection would collect: those in it, and those next to one of its
    /// pieces (DealDamageForObstracles hits them). Every other crystal is dimmed.
    /// </summary>
    public static void EmitCrystal(List<ButtonInf> selection)
    {
        List<ButtonInf> collect = new List<ButtonInf>();
        foreach (ButtonInf btn in selection)
        {
            //перекрашенные цветной бомбой не собираются
            if (!btn.ThisDontMyColor)
            {
                collect.Add(btn);
            }
        }
        foreach (ButtonInf crystal in GameProcessController.GetCrystal)
        {
            crystal.EmitCrystal(collect.Contains(crystal) || NearRow(collect, crystal));
        }
    }

    /// <summary>
    /// One hit for every damageable obstacle or crystal next to the chain: a wall beside one of
    /// its pieces, or a cell beside one with no wall between.
    /// </summary>
    public static void DealDamageForObstracles(List<ButtonInf> chain)
    {
        List<ButtonInf> obstracles = new List<ButtonInf>();
        obstracles.AddRange(GameProcessController.ObstraclesInBoard);
        obstracles.AddRange(GameProcessController.GetCrystal);
        foreach (ButtonInf obs in obstracles)
        {
            if (obs.CanDealDamage && !chain.Contains(obs) && NearRow(chain, obs))
            {
                obs.DealDamage(1);
            }
        }
    }

    private static bool NearRow(List<ButtonInf> row, ButtonInf obs)
    {
        foreach (ButtonInf btn in row)
        {
            int dv = obs.MyPos.Vight - btn.MyPos.Vight;
            int dh = obs.MyPos.Height - btn.MyPos.Height;
            //стенка рядом с фруктом
            if ((Mathf.Abs(dv) == 1 && dh == 0) || (dv == 0 && Mathf.Abs(dh) == 1))
            {
                return true;
            }
            //соседняя клетка, если между ними нет стенки
            if ((Mathf.Abs(dv) == 2 && dh == 0) || (dv == 0 && Mathf.Abs(dh) == 2))
            {
                if (!HavePos(GameProcessController.GetObstraclePos, btn.MyPos.Vight + dv / 2, btn.MyPos.Height + dh / 2))
                {
                    return true;
                }
            }
        }
        return false;
    }
    #endregion

    #region AwaibleRow
    /// <summary>
    /// True when three selectable pieces of one colour are linked neighbour to neighbour; that
    /// chain becomes the hint row.
    /// </summary>
    public static bool SearchAwaibleRow()
    {
        List<ButtonInf> allBtn = GameProcessController.GetAllBtn;
        foreach (ButtonInf first in allBtn)
        {
            if (!CanBeInRow(first))
            {
                continue;
            }
            foreach (ButtonInf second in allBtn)
            {
                if (second == first || second.selectedColor != first.selectedColor || !IsNeighbour(first, second))
                {
                    continue;
                }
                foreach (ButtonInf third in allBtn)
                {
                    if (third == first || third == second || third.selectedColor != first.selectedColor || !IsNeighbour(second, third))
                    {
                        continue;
                    }
                    GameProcessController.SetHelpRow = new List<ButtonInf> { first, second, third };
                    return true;
                }
            }
        }
        return false;
    }

    //прошлая подсказка больше не годится, поле изменилось
    public static void RowIsImposible()
    {
        GameProcessController.SetHelpRow = new List<ButtonInf>();
    }

    /// <summary>
    /// Shuffles MyPos among the pieces on the board; the caller moves them there with MoveToPoss.
    /// </summary>
    public static void MixBoardBtn()
    {
        List<ButtonInf> allBtn = GameProcessController.GetAllBtn;
        for (int i = allBtn.Count - 1; i > 0; i--)
        {
            int j = UnityEngine.Random.Range(0, i + 1);
            MatrixPosBtn pos = allBtn[i].MyPos;
            allBtn[i].MyPos = allBtn[j].MyPos;
            allBtn[j].MyPos = pos;
        }
    }

    //кристаллы в цепочку не берутся, цветная бомба не может начинать цепочку
    private static bool CanBeInRow(ButtonInf btn)
    {
        if (btn.selectedColor == ColorBtn.crystal)
        {
            return false;
        }
        return !(btn.selectedState == StateBtn.colorBomb && btn.selectedBombType == TypeBomb.ColorCubeBomb);
    }

    /// <summary>
    /// The same neighbours TouchInputController links: one cell away in one of eight directions,
    /// with no wall between (a wall cell for a straight step, a diagonal block for a diagonal one).
    /// </summary>
    public static bool IsNeighbour(ButtonInf from, ButtonInf other)
    {
        int dv = other.MyPos.Vight - from.MyPos.Vight;
        int dh = other.MyPos.Height - from.MyPos.Height;
        if (Mathf.Abs(dv) > 2 || Mathf.Abs(dh) > 2 || dv % 2 != 0 || dh % 2 != 0 || (dv == 0 && dh == 0))
        {
            return false;
        }
        List<MatrixPosBtn> walls = (dv != 0 && dh != 0) ? GameProcessController.GetDiagonalObstraclepos : GameProcessController.GetObstraclePos;
        return !HavePos(walls, from.MyPos.Vight + dv / 2, from.MyPos.Height + dh / 2);
    }
    #endregion

    #region Spawn
    /// <summary>
    /// Colour of a new piece. drop holds chances out of 100, weighed against their sum; entries
    /// follow ColorBtn: 0 red, 1 blue, 2 green, 3 yellow, 4 blackBed, 5 crystal. A missing entry
    /// never drops.
    /// </summary>
    public static ColorBtn spColor(int[] drop)
    {
        ColorBtn[] colors = new ColorBtn[] { ColorBtn.red, ColorBtn.blue, ColorBtn.green, ColorBtn.yellow, ColorBtn.blackBed, ColorBtn.crystal };
        int sum = 0;
        for (int i = 0; i < drop.Length && i < colors.Length; i++)
        {
            sum += drop[i];
        }
        int chance = UnityEngine.Random.Range(0, sum);
        for (int i = 0; i < drop.Length && i < colors.Length; i++)
        {
            if (chance < drop[i])
            {
                return colors[i];
            }
            chance -= drop[i];
        }
        return ColorBtn.red;
    }
    #endregion

    #region Slime
    //other - соседняя клетка сверху от from
    public static bool AskUp(MatrixPosBtn from, MatrixPosBtn other, bool b)
    {
        return other.Vight == from.Vight && other.Height == from.Height + 2;
    }

    public static bool AskDown(MatrixPosBtn from, MatrixPosBtn other, bool b)
    {
        return other.Vight == from.Vight && other.Height == from.Height - 2;
    }

    public static bool AskLeft(MatrixPosBtn from, MatrixPosBtn other, bool b)
    {
        return other.Vight == from.Vight - 2 && other.Height == from.Height;
    }

    public static bool AskRight(MatrixPosBtn from, MatrixPosBtn other, bool b)
    {
        return other.Vight == from.Vight + 2 && other.Height == from.Height;
    }
    #endregion

    #region Enemy
    /// <summary>
    /// The current enemy's power: pow1 clears the board's pieces, pow2 shuffles them, pow3 makes a
    /// piece a bed obstacle, pow4 makes a piece slime; pow5 is no power.
    /// </summary>
    public static void RageEnemy(EnemySpPower power)
    {
        if (power == EnemySpPower.pow1)
        {
            GameControl.DelAllBtnEnemyPower();
        }
        else if (power == EnemySpPower.pow2)
        {
            MixBoardBtn();
            GameControl.ProstoMove();
        }
        else if (power == EnemySpPower.pow3)
        {
            GameControl.SetBedBtnPower(false, null);
        }
        else if (power == EnemySpPower.pow4)
        {
            GameControl.SetSlimeBtnPower(true, null, true);
        }
    }
    #endregion
}

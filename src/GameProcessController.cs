/*
 * Runs one level of a board game in Unity. It reads the level's task and enemy list, spawns the
 * player's chosen colored characters from saved team slots, and builds and refills the board.
 * Callers feed the chain being dragged into AddBtnToRow and RemoveBtnForRow, which keep a running
 * damage total, Dmg, and preview it on the enemy HP sliders. EndRowSelected then runs the turn
 * coroutine: it removes the chain, hits obstacles, counts colors toward tasks and bombs, applies
 * damage, refills through MoveBoard and SpawnNewBtn, and checks for a win or a loss. Board state
 * lives in static lists that other classes reach through the static properties. Awake replaces
 * those lists for each level. The canSelect flag blocks input while the opening task panel or a
 * turn is running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameProcessController : MonoBehaviour
{
    #region COMPONENT
    //для анимации игрового поля
    public AnimatorController myAnim;
    public AudioControl SoundControl;
    public Animator UIAnim;

    /// <summary>
    /// Becomes true once ChackAwaibleRow has shown the "RandomText" reshuffle message, so further
    /// reshuffles in the same check skip the 1.5-second wait and the trigger. It is reset when a
    /// playable chain is found or when MoveBoard settles the board.
    /// </summary>
    private bool ShowRandomImgInThisTurn = false;

    public FonController fonControl;

    //для взятия всех кнопок в параметр\
    private int RowCount;

    //перемещение поля координаты
    private bool HaveEmptyPosInUpRow;
    /// <summary>
    /// AnotherWay and HaveEmptyPosInUpRow steer the recursion in MoveBoard. AnotherWay switches a
    /// pass from falls-only to also trying left and right moves. HaveEmptyPosInUpRow is set by
    /// SpawnNewBtn whenever it filled a gap in the top row during the current pass.
    /// </summary>
    private bool AnotherWay;

    /// <summary>
    /// True while the chain being dragged has an active bomb preview, meaning ButtonInBombRow holds
    /// targets whose damage is already counted in Dmg. RemoveBtnForRow clears it when the preview
    /// is dropped.
    /// </summary>
    private bool HaveBombInRow = false;
    
    //объект игрового поля
    public GameObject spawnButton;

    //собранные элементы для бомб
    private int collectedRed;
    /// <summary>
    /// Per-color counts of fruits removed in resolved turns. SpawnBomb turns a top-row button into
    /// that color's bomb once a count reaches the character's threshold, then sets the count back
    /// to zero.
    /// </summary>
    private int collectedBlue;
    private int collectedGreen;
    private int collectedYellow;

    //проверка или урон из фрукта уже прибавился
    private bool RedAllreadyPlus = false;
    /// <summary>
    /// Each of these flags marks that the character's flat bonus (dmgForRed and so on) is already
    /// in Dmg for the current chain. PlusChDmg adds the bonus on the first button of that color and
    /// takes it back when the color leaves the chain. Both the turn coroutine and the reset method
    /// clear the flags.
    /// </summary>
    private bool GreenAllreadyPlus = false;
    private bool BlueAllreadyPlus = false;
    private bool YellowAllreadyPlus = false;

    //проверка на бомбы перекрашивания
    private bool RedColorBomb = false;
    /// <summary>
    /// Set in SetConfigForLevel when that color's character carries a ColorCubeBomb. AddToDmg then
    /// counts each fruit of that color at half of BaseFruitDmg.
    /// </summary>
    private bool GreenColorBomb = false;
    private bool BlueColorBomb = false;
    private bool YellowColorBomb = false;

    //проверка добавить или нет силы кровати(для чёрного элемента)
    private int collectedBlackBed;

    //что бы спаунить проигрышной панели
    private GameObject ChudikRedInBoard;
    /// <summary>
    /// Scene instances of the chosen characters, spawned at the fixed positions below. Their
    /// Animator components are handed to AnimatorController, which drives their idle, stand and
    /// attack states.
    /// </summary>
    private GameObject ChudikBlueInBoard;
    private GameObject ChudikGreenInBoard;
    private GameObject ChudikYellowInBoard;
    public Animator RedAnim;
    public Animator BlueAnim;
    public Animator GreenAnim;
    public Animator YellowAnim;
    /// <summary>
    /// UI pieces filled in by LoadWinLevel for the unlocked character: its cell portrait, its bomb
    /// sprite, its fruit sprite and its name text.
    /// </summary>
    public Image GhydikVkletke;
    public Image BombKletka;
    public Image FruitKletka;
    public Text NameKletka;

    //урон выставляемый пользователем
    private int Dmg;
    //уста враждебного хп
    private int MobHealP = 10000;
    [SerializeField] private GameObject MobHpPanel;
    [SerializeField] private Text MobHp;
    /// <summary>
    /// The two sliders share one range. While a chain is held, MobHpVisabler shows HP minus the
    /// pending damage and MobHpDynamicVusabler stays at current HP. After the turn, VisableDamage
    /// slides the dynamic one down to meet the other, so the gap between them shows the damage
    /// being dealt.
    /// </summary>
    [SerializeField] private Slider MobHpVisabler;
    [SerializeField] private Slider MobHpDynamicVusabler;
    /// <summary>
    /// Per-color permission to add damage. GetProtectColorEnemy(ButtonInf) clears it for the
    /// enemy's shielded color, and SetnormalBoolEnemy sets all four back to true at the end of
    /// every AddToDmg call, so the flags only live for one calculation.
    /// </summary>
    bool RedCanDmg = true;
    bool GreenCanDmg = true;
    bool BlueCanDmg = true;
    bool YellowCanDmg = true;

    //номер противника
    private int countEnemy = -1;
    //массив с противниками по хп
    int[] enemyHp = new int[0];

    //для новой версии противников
    [SerializeField] private GameObject GoStepToBedPower;
    [SerializeField] private Text TextStepToBedPower;
    [SerializeField] private GameObject ParicteActiovBedPover;
    /// <summary>
    /// Lock shared by DealDamage, VisableDamage and HealEnemy. HealEnemy waits while it is true, so
    /// a heal animation never drives the same sliders as a damage animation.
    /// </summary>
    bool NowVisableMobHpChange;

    //количество ходов для активации способности противника
    int StepForBedPower = 10;
    /// <summary>
    /// Turns between enemy special actions, one entry per enemy, indexed like enemyHp by
    /// firstContEnemy - countEnemy. StepForBedPower counts down from the current entry once per
    /// resolved turn. ChekCompleateQuest reloads it after the action fires.
    /// </summary>
    int[] EnemyStepsToAction = new int[0];

    /// <summary>
    /// While true, ShowMobHp leaves both sliders alone, so its normal refresh does not snap the bar
    /// past a running heal animation.
    /// </summary>
    bool NeedHealEnemy;
    /// <summary>
    /// Starting HP of the current enemy, used as a slider speed. VisableDamage moves at
    /// MobBaseHpFor per second, so even a full bar drains in about one second. HealEnemy moves at a
    /// fifth of that, about five seconds for a full bar.
    /// </summary>
    float MobBaseHpFor;

    //защита и сила противника
    [SerializeField] private GameObject EnemyProtectObject;
    [SerializeField] private GameObject EnemyWeakObject;
    /// <summary>
    /// Four-entry sprite arrays indexed by color: 0 red, 1 blue, 2 green, 3 yellow, as used by
    /// GetSpriteProtectCurrEnemy and GetSpriteWeakCurrEnemy.
    /// </summary>
    [SerializeField] private Sprite[] EnemyProtObjForColorShield = new Sprite[4];
    [SerializeField] private Sprite[] EnemyWeakObjForColorSword = new Sprite[4];
    [SerializeField] private Image ProtectImg;
    [SerializeField] private Image WeakBomb;
    /// <summary>
    /// Fallback sprite that both enemy sprite getters return when the shield or weakness value
    /// matches none of their cases.
    /// </summary>
    public Sprite UvMask;
    #endregion

    #region HERO
    //будем брать все кнопки
    private List<ButtonInf> ButtonRow = new List<ButtonInf>();

    //что бы могли двигатся
    private bool TryMove = true;

    /// <summary>
    /// Static, so the static MoveOrNot and PosToDelMove can read it for the blackBed color. It is
    /// null between an enemy's death and the next spawn, and after the last enemy dies.
    /// </summary>
    public static GameObject ActiveEnemyInBoard;

    //пользователь на первом поле
    //размер полей
    public int BoardV = 13;
    /// <summary>
    /// Board extent in grid steps. SpawnBoard walks rows 1 to BoardH and columns 1 to BoardV.
    /// SpawnNewBtn looks for gaps in row BoardH - 1, over columns 0 to BoardV - 1.
    /// </summary>
    public int BoardH = 13;

    //количество фруктов за которые мы получаем бомбу
    int valueForRedCollected = 10;
    /// <summary>
    /// Flat bonus from the character's stats, added once per chain by PlusChDmg on top of the
    /// per-fruit damage. SetConfigForLevel sets it to 0 when the color's team slot is empty.
    /// </summary>
    private int dmgForRed = 60;
    int valueForBlueCollected = 10;
    private int dmgForBlue = 60;
    int valueForGreenCollected = 10;
    private int dmgForGreen = 60;
    int valueForYellowCollected = 10;
    private int dmgForYellow = 60;
    /// <summary>
    /// Per-fruit damage in AddToDmg. A normal fruit adds 60 times the multiplier, a bomb starts at
    /// multiplier 2 (120), and a color-cube character's fruits use half, so a plain red fruit of
    /// such a character adds 30.
    /// </summary>
    private readonly int BaseFruitDmg = 60;

    /// <summary>
    /// Number of blackBed fruits that must be removed before SpawnBomb heals the enemy and resets
    /// the count.
    /// </summary>
    int valueForBlackBedCollected = 16;

    //бравняки для супра дамажа
    bool RedCanSuperDmg = false;
    /// <summary>
    /// Set by SetSuperDmgForColor when the enemy's weakness names this character's color and bomb
    /// type. In AddToDmg it adds 1 to the multiplier, and SetnormalBoolEnemy clears it again.
    /// </summary>
    bool GreenCanSuperDmg = false;
    bool BlueCanSuperDmg = false;
    bool YellowCanSuperDmg = false;

    //класс настройки уровня
    TaskSerialized TaskInMember;
    #endregion

    #region TaskPanel
    //панельки задания
    public Text turns;
    //Горизонтальное!
    public Text NcolRed;
    public Text NcolBlue;
    public Text NcolGreen;
    public Text NcolYellow;
    public Text NcolCrystal;
    public Text NcolBlack;
    public Text NEnemyCountKill;
    public GameObject EnemyKill;
    public GameObject CollRed;
    public GameObject CollBlue;
    public GameObject CollGreen;
    public GameObject CollYellow;
    public GameObject CollCrystal;
    public GameObject CollBed;
    public Sprite ColpleateTask;
    /// <summary>
    /// Turns left. It drops by one per resolved chain of three or more, ByStep adds five, and
    /// ChekCompleateQuest shows the loss once it falls below 1.
    /// </summary>
    private int countTurn;
    /// <summary>
    /// Remaining amounts for each collect goal. The turn coroutine counts them down but never below
    /// zero. A goal the level does not set stays 0, so ChekCompleateQuest already treats it as met.
    /// </summary>
    private int colR;
    private int colG;
    private int colB;
    private int colY;
    private int colC;
    private int colBb;
    /// <summary>
    /// Set to KilE + 1 together with countEnemy. firstContEnemy - countEnemy is then the current
    /// enemy's index. Example: with KilE 3 both start at 4, giving index 0; after one kill
    /// countEnemy is 3, giving index 1.
    /// </summary>
    private int firstContEnemy;
    /// <summary>
    /// Kill goal, decremented by ShowMobHp on each enemy death and shown on the task panel.
    /// </summary>
    private int EnemyToKill;
    #endregion
    public GameObject WinPanel;
    public GameObject LousePanel;
    public GameObject ShureWindow;
    public PanelInfoObjects _luseInfoPanel;

    //может пользователь свершать действия или нет
    bool canSelect;
    public bool GetCanSelect
    {
        get { return canSelect; }
        set { canSelect = value; }
    }
    //для выбора цвета нода когда обновляется
    public Sprite ColorRed;
    public Sprite ColorBlue;
    public Sprite ColorGreen;
    public Sprite ColorYellow;
    public Sprite ColorBlackBed;
    public Sprite ColorBedButton;
    public Sprite ColorCrystal;
    public Sprite RedBombRomb;
    public Sprite RedBombHorizontal;
    public Sprite RedBombVertical;
    public Sprite RedBombColor;
    public Sprite BlueBombRomb;
    public Sprite BlueBombHorizontal;
    public Sprite BlueBombVertical;
    public Sprite BlueBombColor;
    public Sprite GreenBombRomb;
    public Sprite GreenBombHorizontal;
    public Sprite GreenBombVertical;
    public Sprite GreenBombColor;
    public Sprite YellowBombRomb;
    public Sprite YellowBombHorizontal;
    public Sprite YellowBombVertical;
    public Sprite YellowBombColor;
    public Sprite ObstracleHardM;
    public Sprite ObstracleSoftM;
    public Sprite ObstracleSoftM2HP;
    public Sprite ObstracleSoftM1HP;
    public Sprite ObstracleSoft1;
    public Sprite ObstracleSoft2;
    public Sprite ObstracleSoft3;
    public Sprite ObstracleHard;
    public GameObject DynamicMObsSoft;
    public GameObject SlimeObstracle;

    //обстакле для отображения урона
    public GameObject ObsVisableDmgObj;
    public GameObject ObsVisableDmgObjSmall;

    //спаун бомб
    private TypeBomb redType;
    private TypeBomb blueType;
    private TypeBomb greenType;
    private TypeBomb yellowType;
    /// <summary>
    /// Bomb range from the character's stats. SpawnBomb copies it into PowerBomb of every bomb of
    /// that color.
    /// </summary>
    private int redRange;
    private int blueRange;
    private int greenRange;
    private int yellowRange;

    //поведение нового пугала
    public InfoPanelGameField InfoChydikiGameField;

    #region NewPauseMenu
    public GameObject PauseMenu;
    public Text CostEnerForReload;
    public Text LevelPauseMenuName;
    public GameObject ShowInfoChudiki;
    #endregion
    public bool AnimDealdamage = false;

    /// <summary>
    /// Number of buttons that have reported reaching their position through IinMyPoss since the
    /// last turn started. The turn coroutine resets it to 0.
    /// </summary>
    public int btnInPoss = 0;
    /// <summary>
    /// Guards InicializeRowCheckCuruntin so only one ChackAwaibleRow loop runs. The loop clears it
    /// once a playable chain exists.
    /// </summary>
    bool AllreadeyRunCheck = false;

    //создаёт новое поле при первом запуске
    static List<ButtonInf> AllButtonInBoard = new List<ButtonInf>();
    /// <summary>
    /// Targets a bomb in the current chain would hit. Like the other static lists it is shared
    /// through properties and outlives the scene, which is why Awake swaps most of them for new
    /// empty lists before a level is built.
    /// </summary>
    static List<ButtonInf> ButtonInBombRow = new List<ButtonInf>();
    /// <summary>
    /// Grid cells with no button. AddToEmptyOneSlot adds to it; SpawnNewBtn and MoveBoard consume
    /// it.
    /// </summary>
    static List<MatrixPosBtn> BtnEmptyPos = new List<MatrixPosBtn>();
    /// <summary>
    /// Grid positions of obstacles, filled by SpawnBoard and by the bed and slime powers.
    /// SetDiagonalObstrasles reads it to find blocked corners.
    /// </summary>
    static List<MatrixPosBtn> ObstraclePos = new List<MatrixPosBtn>();
    static List<ButtonInf> AllObstracleInBoard = new List<ButtonInf>();
    /// <summary>
    /// Rebuilt from scratch by SetDiagonalObstrasles on every call rather than reset in Awake.
    /// </summary>
    static List<MatrixPosBtn> DiagonalObstraclePos = new List<MatrixPosBtn>();

    static List<ButtonInf> CrystalsBtn = new List<ButtonInf>();

    /// <summary>
    /// Buttons queued through AddToDel during a turn. The turn coroutine deletes them, or collects
    /// them if they are crystals, after the chain is removed.
    /// </summary>
    static List<ButtonInf> ToDeleteForSceneObstracle = new List<ButtonInf>();
    /// <summary>
    /// Buttons that DealayForHint animates as a hint; assigned through SetHelpRow.
    /// </summary>
    static List<ButtonInf> HelpRow = new List<ButtonInf>();

    //для инициализации спауна Чудиков
    [SerializeField] private GameObject[] Chydiki = new GameObject[16];
    /// <summary>
    /// Cell portraits indexed by character index, the same index stored in the team slots and
    /// returned by ProviderValue.ReturnNewChydik.
    /// </summary>
    [SerializeField] private Sprite[] ChydikiKletka = new Sprite[16];
    /// <summary>
    /// Fixed world positions where SetConfigForLevel spawns each color's character. PosToDelMove
    /// returns them.
    /// </summary>
    static Vector3 redSpPos = new Vector3(5.021f,15.52f, -3f);
    static Vector3 blueSpPos = new Vector3(3.19f, 15.44f, -2.8f);
    static Vector3 greenSpPos = new Vector3(1.41f, 15.34f, -3f);
    static Vector3 yellowSpPos = new Vector3(7.46f, 15.41f, -2.8f);
    /// <summary>
    /// Static, so the static MoveOrNot can answer per color. SetConfigForLevel sets each flag from
    /// the team slots.
    /// </summary>
    static bool redCharacter = false;
    static bool blueCharacer = false;
    static bool greenCharacter = false;
    static bool yellowCharacter = false;
    /// <summary>
    /// Enemy types per enemy index, passed to fonControl.SpawnNewEnemy.
    /// </summary>
    EnemyType[] EnemyT;
    /// <summary>
    /// Set when the won level is the highest open one. It chooses the "WinLevel" scene over
    /// "WinNoSpin" and is passed to ReturnNewChydik.
    /// </summary>
    bool OpnNew = false;

    //количество выбранных кнопок
    public int GetRowCount
    {
        get { return RowCount; }
    }

    //кнопки кристалы
    public static List<ButtonInf> GetCrystal
    {
        get { return GameProcessController.CrystalsBtn; }
        set { GameProcessController.CrystalsBtn = value; }
    }
    public static List<ButtonInf> SetHelpRow
    {
        set { HelpRow = value; }
    }

    //кнопки какие миганием получат бомбу
    public static List<ButtonInf> BombRow
    {
        get { return ButtonInBombRow; }
        // Assigning goes through SetBombVisableRow, so the old targets lose their highlight before
        // the new list is stored and highlighted.
        set { GameProcessController.SetBombVisableRow(value); }
    }

    //выбор кнопки
    public static List<ButtonInf> GetAllBtn
    {
        get { return AllButtonInBoard; }
    }
    public static List<ButtonInf> SetAllBtn
    {
        set { AllButtonInBoard = value; }
    }
    public static List<MatrixPosBtn> GetEmptyPos
    {
        get { return BtnEmptyPos; }
    }
    public static List<MatrixPosBtn> SetEmptyPos
    {
        set { BtnEmptyPos = value; }
    }
    public static List<MatrixPosBtn> GetObstraclePos
    {
        get { return ObstraclePos; }
    }
    public static List<MatrixPosBtn> SetObstraclePos
    {
        set { ObstraclePos = value; }
    }
    public static List<MatrixPosBtn> GetDiagonalObstraclepos
    {
        get { return DiagonalObstraclePos; }
    }
    public static List<ButtonInf> ObstraclesInBoard
    {
        get { return AllObstracleInBoard; }
        set { GameProcessController.AllObstracleInBoard = value; }
    }
    //добавление пустой позиции без повторов
    public static MatrixPosBtn AddToEmptyOneSlot
    {
        // A set-only property used as an insert: the position is added only if no entry with the
        // same Height and Vight exists, checked by a linear scan, so the list holds no duplicates
        // added this way.
        set
        {
            bool notInList = true;
            foreach (MatrixPosBtn emptyPos in BtnEmptyPos)
            {
                if (emptyPos.Height == value.Height && emptyPos.Vight == value.Vight)
                {
                    notInList = false;
                    break;
                }
            }
            if (notInList)
            {
                BtnEmptyPos.Add(value);
            }
        }
    }

    #region PolozheniePauzu
    /// <summary>
    /// Black text means energy is below the level's cost, the same comparison ReloadLevel uses to
    /// refuse the reload; otherwise the text is white.
    /// </summary>
    public void ReloadCostColor()
    {
        if (TaskInMember._costEner > ProviderValue.GetEnergy())
        {
            CostEnerForReload.color = Color.black;
        }
        else
        {
            CostEnerForReload.color = Color.white;
        }
    }

    /// <summary>
    /// Showing opens the pause menu, hides the character info and refreshes the cost color. Hiding
    /// only shows the character info again; the pause menu object itself is not deactivated here.
    /// </summary>
    public void ShowPauseMenu(bool show)
    {
        if (show)
        {
            PauseMenu.SetActive(true);
            ShowInfoChudiki.SetActive(false);
            ReloadCostColor();
        }
        else
        {
            ShowInfoChudiki.SetActive(true);
        }
    }

    #endregion

    //в этом методе будет находится.
    //Изменени
    //е пола под разное подовение пользователя
    /// <summary>
    /// 1) если чёрный, то чёрный обстакле, 2) если красный, то красный спрайт
    /// </summary>
    public Sprite NeedSpriteForBtn(StateBtn selectedState, ColorBtn selectedColor, ButtonInf btn)
    {
        //ener button
        if (selectedState == StateBtn.normal)
        {
            // Normal buttons map color to fruit sprite. Crystal or any other color gets null.
            if (selectedColor == ColorBtn.red)
            {
                return ColorRed;
            }
            else if (selectedColor == ColorBtn.blue)
            {
                return ColorBlue;
            }
            else if (selectedColor == ColorBtn.green)
            {
                return ColorGreen;
            }
            else if (selectedColor == ColorBtn.yellow)
            {
                return ColorYellow;
            }
            else if (selectedColor == ColorBtn.blackBed)
            {
                return ColorBlackBed;
            }
            else
            {
                return null;
            }
        }
        //soft obstracle class
        else if (selectedState == StateBtn.obstracleMSoft)
        {
            // Bed and slime covers take priority, then crystals, then HP thresholds. For example,
            // HP 5 or 3 gives the full sprite, 2 the cracked one, and 1, 0 or less the last one.
            if (btn.ThisBedBtn || btn.ThisSlimeBtn)
            {
                return ColorBedButton;
            }
            else if (btn.selectedColor == ColorBtn.crystal)
            {
                return ColorCrystal;
            }
            else
            {
                if (btn.IfObstracleHp >= 3)
                {
                    return ObstracleSoftM;
                }
                else if (btn.IfObstracleHp == 2)
                {
                    return ObstracleSoftM2HP;
                }
                else
                {
                    return ObstracleSoftM1HP;
                }
            }
        }
        //hard obstracle class
        else if (selectedState == StateBtn.obstracleM)
        {
            // Hard block obstacles have one sprite whatever their color or HP.
            return ObstracleHardM;
        }
        //hard obstracle intance
        else if (selectedState == StateBtn.obstracleH || selectedState == StateBtn.obstracleV)
        {
            return ObstracleHard;
        }
        //soft obstracle intance
        else if (selectedState == StateBtn.obstracleHSoft || selectedState == StateBtn.obstracleVSoft)
        {
            // Wall obstacles use the same HP thresholds as soft blocks, 3 or more, 2, and
            // everything else.
            if (btn.IfObstracleHp >= 3)
            {
                return ObstracleSoft3;
            }
            else if (btn.IfObstracleHp == 2)
            {
                return ObstracleSoft2;
            }
            else
            {
                return ObstracleSoft1;
            }
        }
        //bomb instance
        else if (selectedState == StateBtn.colorBomb)
        {
            // Bomb sprites are picked by color, then by the button's bomb type. Any color or type
            // outside these cases gives null, as do all states not listed above.
            if (selectedColor == ColorBtn.red)
            {
                if (btn.selectedBombType == TypeBomb.HorizontalBomb)
                {
                    return RedBombHorizontal;
                }
                else if (btn.selectedBombType == TypeBomb.VerticalBomb)
                {
                    return RedBombVertical;
                }
                else if (btn.selectedBombType == TypeBomb.ColorCubeBomb)
                {
                    return RedBombColor;
                }
                else if (btn.selectedBombType == TypeBomb.RombBomb)
                {
                    return RedBombRomb;
                }
                else
                {
                    return null;
                }
            }
            else if (selectedColor == ColorBtn.blue)
            {
                if (btn.selectedBombType == TypeBomb.HorizontalBomb)
                {
                    return BlueBombHorizontal;
                }
                else if (btn.selectedBombType == TypeBomb.VerticalBomb)
                {
                    return BlueBombVertical;
                }
                else if (btn.selectedBombType == TypeBomb.ColorCubeBomb)
                {
                    return BlueBombColor;
                }
                else if (btn.selectedBombType == TypeBomb.RombBomb)
                {
                    return BlueBombRomb;
                }
                else
                {
                    return null;
                }
            }
            else if (selectedColor == ColorBtn.green)
            {
                if (btn.selectedBombType == TypeBomb.HorizontalBomb)
                {
                    return GreenBombHorizontal;
                }
                else if (btn.selectedBombType == TypeBomb.VerticalBomb)
                {
                    return GreenBombVertical;
                }
                else if (btn.selectedBombType == TypeBomb.ColorCubeBomb)
                {
                    return GreenBombColor;
                }
                else if (btn.selectedBombType == TypeBomb.RombBomb)
                {
                    return GreenBombRomb;
                }
                else
                {
                    return null;
                }
            }
            else if (selectedColor == ColorBtn.yellow)
            {
                if (btn.selectedBombType == TypeBomb.HorizontalBomb)
                {
                    return YellowBombHorizontal;
                }
                else if (btn.selectedBombType == TypeBomb.VerticalBomb)
                {
                    return YellowBombVertical;
                }
                else if (btn.selectedBombType == TypeBomb.ColorCubeBomb)
                {
                    return YellowBombColor;
                }
                else if (btn.selectedBombType == TypeBomb.RombBomb)
                {
                    return YellowBombRomb;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }
        //empty cell instance
        else
        {
            return null;
        }
    }
    //это число координат под поле исходя из переменных которые можно,
    //менять, создавая поля любой сложности

    private void Awake()
    {
        // The order matters here. The session starts, the task coroutine loads the level data, the
        // static lists are renewed, then characters are spawned and the first board move is
        // scheduled.
        ProviderValue.StartGameSession();
        win = false;
        // Started by name so that CloseTaskPanelEarly can stop it with StopCoroutine("ReedTask").
        // Unity runs it synchronously up to its first yield, so enemy HP, noLast and TaskInMember
        // are set before ShowMobHp below.
        StartCoroutine("ReedTask");
        // Must be fetched before SetConfigForLevel, which writes the characters' Animators into
        // it.
        myAnim = GetComponent<AnimatorController>();
        ButtonRow = new List<ButtonInf>();
        // Static lists survive scene reloads, so each level starts from empty lists instead of the
        // previous level's buttons.
        AllButtonInBoard = new List<ButtonInf>();
        BtnEmptyPos = new List<MatrixPosBtn>();
        ToDeleteForSceneObstracle = new List<ButtonInf>();
        ObstraclePos = new List<MatrixPosBtn>();
        AllObstracleInBoard = new List<ButtonInf>();
        ButtonInBombRow = new List<ButtonInf>();
        HelpRow = new List<ButtonInf>();
        CrystalsBtn = new List<ButtonInf>();
        SlimeObstracles = new List<ButtonInf>();
        // Registers this instance so GameLogicprovider methods can call back into it.
        GameLogicprovider.GameControl = this;
        SetConfigForLevel();
        // The first refill waits half a second; see DelayToMoveBoardFirstMove.
        StartCoroutine(DelayToMoveBoardFirstMove());
        // Hides the enemy UI when the level has no enemies, or shows the first enemy's HP.
        ShowMobHp();
    }

    private void SetConfigForLevel()
    {
        // Each team slot holds a character index, or -1 for an empty slot. PlayerPrefs.GetInt
        // returns 0 for a missing key, which counts as character 0. The same steps repeat for each
        // of the four colors.
        if (PlayerPrefs.GetInt("MemberRed") > -1)
        {
            redCharacter = true;
            // Takes the base stat record at that index, then
            // GameLogicprovider.GetChydikStatForlevel turns it into the record whose bomb, range,
            // damage and threshold are used below.
            ChydikiSerialized redChydik = ChydikireedSerialization.ChydikiSet.ChydikiSet[PlayerPrefs.GetInt("MemberRed")];
            redChydik = GameLogicprovider.GetChydikStatForlevel(redChydik, PlayerPrefs.GetInt("MemberRed"));
            redType = redChydik._bomb;
            if (redType == TypeBomb.ColorCubeBomb)
            {
                // A color-cube character halves its color's per-fruit damage in AddToDmg.
                RedColorBomb = true;
            }
            redRange = redChydik._rangeBomb;
            dmgForRed = redChydik._dmg;
            // Fruits of this color needed before SpawnBomb creates its bomb.
            valueForRedCollected = redChydik._needCollectedForBomb;
            InfoChydikiGameField.SetActivePanelForColor(ColorBtn.red);
            InfoChydikiGameField.SetValueForColorPanel(ColorBtn.red, redChydik._name, dmgForRed, redType, redChydik._lvl);
            // The prefab is picked by the same index as the stats, and its Animator is shared with
            // AnimatorController.
            ChudikRedInBoard = Instantiate(Chydiki[PlayerPrefs.GetInt("MemberRed")], redSpPos, Quaternion.identity);
            RedAnim = ChudikRedInBoard.GetComponent<Animator>();
            myAnim.RedAnim = RedAnim;
        }
        else
        {
            // An empty slot gives no flat bonus, and MoveOrNot reports this color as absent.
            redCharacter = false;
            dmgForRed = 0;
        }
        if (PlayerPrefs.GetInt("MemberBlue") > -1)
        {
            blueCharacer = true;
            ChydikiSerialized blueChydik = ChydikireedSerialization.ChydikiSet.ChydikiSet[PlayerPrefs.GetInt("MemberBlue")];
            blueChydik = GameLogicprovider.GetChydikStatForlevel(blueChydik, PlayerPrefs.GetInt("MemberBlue"));
            blueType = blueChydik._bomb;
            if (blueType == TypeBomb.ColorCubeBomb)
            {
                BlueColorBomb = true;
            }
            blueRange = blueChydik._rangeBomb;
            dmgForBlue = blueChydik._dmg;
            valueForBlueCollected = blueChydik._needCollectedForBomb;
            InfoChydikiGameField.SetActivePanelForColor(ColorBtn.blue);
            InfoChydikiGameField.SetValueForColorPanel(ColorBtn.blue, blueChydik._name, dmgForBlue, blueType, blueChydik._lvl);
            ChudikBlueInBoard = Instantiate(Chydiki[PlayerPrefs.GetInt("MemberBlue")], blueSpPos, Quaternion.identity);
            BlueAnim = ChudikBlueInBoard.GetComponent<Animator>();
            myAnim.BlueAnim = BlueAnim;
        }
        else
        {
            blueCharacer = false;
            dmgForBlue = 0;
        }
        if (PlayerPrefs.GetInt("MemberGreen") > -1)
        {
            greenCharacter = true;
            ChydikiSerialized greenChydik = ChydikireedSerialization.ChydikiSet.ChydikiSet[PlayerPrefs.GetInt("MemberGreen")];
            greenChydik = GameLogicprovider.GetChydikStatForlevel(greenChydik, PlayerPrefs.GetInt("MemberGreen"));
            greenType = greenChydik._bomb;
            if (greenType == TypeBomb.ColorCubeBomb)
            {
                GreenColorBomb = true;
            }
            greenRange = greenChydik._rangeBomb;
            dmgForGreen = greenChydik._dmg;
            valueForGreenCollected = greenChydik._needCollectedForBomb;
            InfoChydikiGameField.SetActivePanelForColor(ColorBtn.green);
            InfoChydikiGameField.SetValueForColorPanel(ColorBtn.green, greenChydik._name, dmgForGreen, greenType, greenChydik._lvl);
            ChudikGreenInBoard = Instantiate(Chydiki[PlayerPrefs.GetInt("MemberGreen")], greenSpPos, Quaternion.identity);
            GreenAnim = ChudikGreenInBoard.GetComponent<Animator>();
            myAnim.GreenAnim = GreenAnim;
        }
        else
        {
            greenCharacter = false;
            dmgForGreen = 0;
        }
        if (PlayerPrefs.GetInt("MemberYellow") > -1)
        {
            yellowCharacter = true;
            ChydikiSerialized yellowChydik = ChydikireedSerialization.ChydikiSet.ChydikiSet[PlayerPrefs.GetInt("MemberYellow")];
            yellowChydik = GameLogicprovider.GetChydikStatForlevel(yellowChydik, PlayerPrefs.GetInt("MemberYellow"));
            yellowType = yellowChydik._bomb;
            if (yellowType == TypeBomb.ColorCubeBomb)
            {
                YellowColorBomb = true;
            }
            yellowRange = yellowChydik._rangeBomb;
            dmgForYellow = yellowChydik._dmg;
            valueForYellowCollected = yellowChydik._needCollectedForBomb;
            InfoChydikiGameField.SetActivePanelForColor(ColorBtn.yellow);
            InfoChydikiGameField.SetValueForColorPanel(ColorBtn.yellow, yellowChydik._name, dmgForYellow, yellowType, yellowChydik._lvl);
            ChudikYellowInBoard = Instantiate(Chydiki[PlayerPrefs.GetInt("MemberYellow")], yellowSpPos, Quaternion.identity);
            YellowAnim = ChudikYellowInBoard.GetComponent<Animator>();
            myAnim.YellowAnim = YellowAnim;
        }
        else
        {
            yellowCharacter = false;
            dmgForYellow = 0;
        }
    }

    //дейтсвия при первом запуске уровня
    public IEnumerator DelayToMoveBoardFirstMove()
    {
        // Waits half a second before touching the board. It then rebuilds the diagonal corners
        // (which also runs SpawnBomb), waits one frame, and lets MoveBoard fill the empty cells.
        yield return new WaitForSeconds(0.5f);
        SetDiagonalObstrasles();
        //в нашем случаем восстанавливаем все нужные пустые ноды и диогональные обстаклы
        //а дальше от метода для первого запуска уровня уже можно описывать дополнительные действия
        yield return null;
        MoveBoard();
    }

    //нужны ли на поле монстры
    public static bool MoveOrNot(ColorBtn col)
    {
        // Reports whether a color has a target on the field: the color's character for red, blue,
        // green and yellow, or a live enemy for blackBed. Any other color gives false.
        if (col == ColorBtn.red)
        {
            if (redCharacter)
            {
               return true;
            }
            else
            {
                return false;
            }
        }
        else if (col == ColorBtn.blue)
        {
            if (blueCharacer)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else if (col == ColorBtn.green)
        {
            if (greenCharacter)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else if (col == ColorBtn.yellow)
        {
            if (yellowCharacter)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else if (col == ColorBtn.blackBed)
        {
            // True only while an enemy instance exists; ActiveEnemyInBoard is null between enemies
            // and after the last one.
            if (ActiveEnemyInBoard != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        return false;
    }
    public static Vector3 PosToDelMove(ColorBtn col)
    {
        // Returns the fixed character position for the four fruit colors, and Vector3.zero for
        // other colors.
        if (col == ColorBtn.red)
        {
            return redSpPos;
        }
        else if (col == ColorBtn.blue)
        {
            return blueSpPos;
        }
        else if (col == ColorBtn.green)
        {
            return greenSpPos;
        }
        else if (col == ColorBtn.yellow)
        {
            return yellowSpPos;
        }
        else if (col == ColorBtn.blackBed)
        {
            // Uses the current enemy's position, so it needs an enemy on the board.
            return ActiveEnemyInBoard.transform.position;
        }
        return Vector3.zero;
    }
    //метод для множественного мигания для множественных Бомб бомб
    public static void SetBombVisableRow(List<ButtonInf> BombRow)
    {
        // The old targets are unhighlighted before the reference is replaced. The list passed in
        // becomes ButtonInBombRow itself and is not copied.
        foreach (ButtonInf but in ButtonInBombRow)
        {
            but.DeselectButtonForBombTarget();
        }
        ButtonInBombRow = BombRow;
        foreach (ButtonInf but in ButtonInBombRow)
        {
            but.SelectButtonForBombTarget();
        }
    }

    #region Damage
    //отслеживание соответствия противнику
    private void AddToDmg(ButtonInf btn, int Mnozitel)
    {
        // Damage is counted only while an enemy remains. With KilE 1, countEnemy starts at 2, so 2
        // - 1 > 0 holds; after that kill it is 1 and the test fails. A level without enemies keeps
        // countEnemy at -1.
        if (countEnemy - 1 > 0)
        {
            // Mnozitel is +1 when a button joins and -1 when it leaves. The same formula then
            // subtracts exactly what it added, as long as the enemy's shield and weakness are
            // unchanged between the two calls.
            int mult = 1;
            if (btn.selectedState == StateBtn.colorBomb)
            {
                mult = 2;
            }
            // Both calls run for their side effects: the shield check clears the shielded color's
            // CanDmg flag, and the weakness check sets one color's SuperDmg flag. Their return
            // values are not used here.
            GetProtectColorEnemy(btn);
            //расчёт суперурона
            SetSuperDmgForColor(btn);
            //подгоняем под мощность чудика и в любом количестве
            if (btn.selectedColor == ColorBtn.red && RedCanDmg)
            {
                // Example: a red fruit against a red weakness gives mult 1 + 1 = 2, so 60 * 2 =
                // 120 is added. A red bomb in the same case gives (2 + 1) * 60 = 180. Shielded
                // colors and other colors such as blackBed or crystal add nothing.
                if (RedCanSuperDmg)
                {
                    mult++;
                }
                // Color-cube characters use half the base: 30 per fruit, or 60 for their bombs.
                if (RedColorBomb)
                {
                    Dmg += ((BaseFruitDmg / 2) * mult * Mnozitel);
                }
                else
                {
                    Dmg += ((BaseFruitDmg) * mult * Mnozitel);
                }            
            }
            else if (btn.selectedColor == ColorBtn.blue && BlueCanDmg)
            {
                if (BlueCanSuperDmg)
                {
                    mult++;
                }
                if (BlueColorBomb)
                {
                    Dmg += ((BaseFruitDmg / 2) * mult * Mnozitel);
                }
                else
                {
                    Dmg += ((BaseFruitDmg) * mult * Mnozitel);
                }
                
            }
            else if (btn.selectedColor == ColorBtn.green && GreenCanDmg)
            {
                if (GreenCanSuperDmg)
                {
                    mult++;
                }
                if (GreenColorBomb)
                {
                    Dmg += ((BaseFruitDmg / 2) * mult * Mnozitel);
                }
                else
                {
                    Dmg += ((BaseFruitDmg) * mult * Mnozitel);
                }
            }
            else if (btn.selectedColor == ColorBtn.yellow && YellowCanDmg)
            {
                if (YellowCanSuperDmg)
                {
                    mult++;
                }
                if (YellowColorBomb)
                {
                    Dmg += ((BaseFruitDmg / 2) * mult * Mnozitel);
                }
                else
                {
                    Dmg += ((BaseFruitDmg) * mult * Mnozitel);
                }
            }
            // Re-syncs the flat per-character bonuses with the colors now present in the chain and
            // the bomb targets.
            PlusChDmg();
            // Resets the shield and weakness flags so the next call recomputes them from the
            // current enemy.
            SetnormalBoolEnemy();
        }
    }
    private void PlusChDmg()
    {
        // Scans the chain plus the bomb targets. Example: dmgForRed 80 and dmgForBlue 70 with a
        // chain of red, red, blue adds 150 in total, once. Dropping the blue later removes 70.
        List<ButtonInf> BtnDmg = new List<ButtonInf>();
        BtnDmg.AddRange(ButtonRow);
        BtnDmg.AddRange(ButtonInBombRow);
        bool red = false;
        bool green = false;
        bool blue = false;
        bool yellow = false;
        foreach (ButtonInf DmgBtn in BtnDmg)
        {
            if (DmgBtn.selectedColor == ColorBtn.red)
            {
                red = true;
                if (!RedAllreadyPlus && RedCanDmg)
                {
                    Dmg += dmgForRed;
                    RedAllreadyPlus = true;
                }
            }
            if (DmgBtn.selectedColor == ColorBtn.green)
            {
                green = true;
                if (!GreenAllreadyPlus && GreenCanDmg)
                {
                    Dmg += dmgForGreen;
                    GreenAllreadyPlus = true;
                }
            }
            if (DmgBtn.selectedColor == ColorBtn.blue)
            {
                blue = true;
                if (!BlueAllreadyPlus && BlueCanDmg)
                {
                    Dmg += dmgForBlue;
                    BlueAllreadyPlus = true;
                }
            }
            if (DmgBtn.selectedColor == ColorBtn.yellow)
            {
                yellow = true;
                if (!YellowAllreadyPlus && YellowCanDmg)
                {
                    Dmg += dmgForYellow;
                    YellowAllreadyPlus = true;
                }
            }
        }
        // A bonus still marked as added whose color is no longer present is taken back, so Dmg
        // never keeps a bonus for a color that left the chain.
        if (RedAllreadyPlus && !red)
        {
            Dmg -= dmgForRed;
            RedAllreadyPlus = false;
        }
        if (GreenAllreadyPlus && !green)
        {
            Dmg -= dmgForGreen;
            GreenAllreadyPlus = false;
        }
        if (BlueAllreadyPlus && !blue)
        {
            Dmg -= dmgForBlue;
            BlueAllreadyPlus = false;
        }
        if (YellowAllreadyPlus && !yellow)
        {
            Dmg -= dmgForYellow;
            YellowAllreadyPlus = false;
        }

    }
    /// <summary>
    /// Called at the end of every AddToDmg, so CanDmg and CanSuperDmg only hold during a single
    /// damage calculation.
    /// </summary>
    private void SetnormalBoolEnemy()
    {
        RedCanDmg = true;
        BlueCanDmg = true;
        GreenCanDmg = true;
        YellowCanDmg = true;
        RedCanSuperDmg = false;
        BlueCanSuperDmg = false;
        GreenCanSuperDmg = false;
        YellowCanSuperDmg = false;
    }
    #endregion

    #region Faction
    //проверка когда добавляется один элемент
    public void AddBtnToRow(ButtonInf btn, bool bombInRow)
    {
        // The button's own damage is counted first. A bomb preview that follows is rebuilt with
        // its targets' damage removed and added again, so Dmg stays consistent while the target
        // set changes.
        ButtonRow.Add(btn);
        RowCount += 1;
        AddToDmg(btn, 1);

        // && binds tighter than ||. The branch runs when a non-color-cube bomb is in the chain, or
        // when the new button is a bomb of any type.
        if (bombInRow && TouchInputController.hitedBomb != TypeBomb.ColorCubeBomb || btn.selectedState == StateBtn.colorBomb)
        {
            btn.myAnim.SetTrigger("IsSelect");
            List<ButtonInf> TempBtn = new List<ButtonInf>();
            // The bomb effect moves to the chain's end: the new button takes the touched bomb's
            // type and power before the preview is rebuilt from it.
            btn.selectedBombType = TouchInputController.hitedBomb;
            btn.PowerBomb = TouchInputController.Power;
            TempBtn.Add(btn);
            // The old targets' damage leaves Dmg before GameLogicprovider.SetBombRow replaces the
            // preview.
            foreach (ButtonInf but in ButtonInBombRow)
            {
                AddToDmg(but, -1);
                but.DeselectButtonForBombTarget();
            }
            GameLogicprovider.SetBombRow(TempBtn, false);
            HaveBombInRow = true;
            // The damage of whatever ButtonInBombRow holds after SetBombRow is added back.
            foreach (ButtonInf but in ButtonInBombRow)
            {
                AddToDmg(but, 1);
            }
        }
        else if (HaveBombInRow && TouchInputController.hitedBomb != TypeBomb.ColorCubeBomb)
        {
            // Reached when a preview was active but the chain no longer carries a bomb, so the
            // targets and their damage are dropped.
            btn.myAnim.SetTrigger("IsSelect");
            foreach (ButtonInf but in ButtonInBombRow)
            {
                but.DeselectButtonForBombTarget();
                AddToDmg(but, -1);
            }
            ButtonInBombRow.Clear();
            HaveBombInRow = false;
        }
        // Crystals react to the chain plus the bomb targets, then the character poses and the HP
        // preview are refreshed.
        List<ButtonInf> AllToEmitCrystal = new List<ButtonInf>();
        AllToEmitCrystal.AddRange(ButtonRow);
        AllToEmitCrystal.AddRange(ButtonInBombRow);
        GameLogicprovider.EmitCrystal(AllToEmitCrystal);
        PodsvetkaChydikov();
        ShowMobHp();
    }
    //удаление элемента из строки
    public void RemoveBtnForRow(ButtonInf btn, bool bombInRow, ButtonInf newLastBtn)
    {
        //удаляем эту кнопку
        ButtonRow.Remove(btn);
        //минусуем число выбранных кнопок
        RowCount -= 1;
        
        //проверяем какой элемент мы убавили
        if (bombInRow && TouchInputController.hitedBomb != TypeBomb.ColorCubeBomb)
        {
            //отменяем выбор активной кнопки
            btn.myAnim.SetTrigger("Normal");
            //создаём кнопку для множественного мигания
            List<ButtonInf> TempBtn = new List<ButtonInf>();
            //добавляем новую кнопку которую мы теперь отображение будут создавать
            TempBtn.Add(newLastBtn);
            // The preview is re-anchored on newLastBtn, the button now at the chain's end, with
            // the same remove-then-add damage bookkeeping as in AddBtnToRow.
            foreach (ButtonInf but in ButtonInBombRow)
            {
                but.DeselectButtonForBombTarget();
                AddToDmg(but, -1);
            }
            // The removed button's anim trigger "Normal" and the new anchor list are prepared
            // before this call.
            GameLogicprovider.SetBombRow(TempBtn, false);
            HaveBombInRow = true;
            foreach (ButtonInf but in ButtonInBombRow)
            {
                AddToDmg(but, 1);
            }

        }
        //просто отменяем показ если закрыввали последнюю бомбу
        else if (!bombInRow && HaveBombInRow)
        {
            // The bomb just left the chain, so the targets, their highlight and their damage are
            // dropped.
            foreach (ButtonInf but in ButtonInBombRow)
            {
                but.DeselectButtonForBombTarget();
                AddToDmg(but, -1);
            }
            ButtonInBombRow.Clear();
            HaveBombInRow = false;
        }
        // The removed button's own damage is taken out last, after the bomb targets have been
        // settled.
        AddToDmg(btn, -1);
        List<ButtonInf> AllToEmitCrystal = new List<ButtonInf>();
        AllToEmitCrystal.AddRange(ButtonRow);
        AllToEmitCrystal.AddRange(ButtonInBombRow);
        GameLogicprovider.EmitCrystal(AllToEmitCrystal);
        PodsvetkaChydikov();
        ShowMobHp();
    }
    //удаление сразу всех
    public void RemoveBtnForRow()
    {
        //очищаем авто кстати так можно и жёстко сбросить
        Dmg = 0;
        // Full reset without resolving a turn: Dmg and every list are cleared, and all board
        // buttons get SetNormalBasicStats and BlurButton.
        ButtonInBombRow.Clear();
        ToDeleteForSceneObstracle.Clear();
        ButtonRow.Clear();
        foreach (ButtonInf AllBtn in AllButtonInBoard)
        {
            AllBtn.SetNormalBasicStats();
            AllBtn.BlurButton();
        }
        // Clearing the bonus flags matters because Dmg is already 0. Leaving them set would make
        // PlusChDmg subtract bonuses that are no longer counted.
        RowCount = 0;
        myAnim.IdleState(true, true, true, true, true);
        canSelect = true;
        RedAllreadyPlus = false;
        GreenAllreadyPlus = false;
        BlueAllreadyPlus = false;
        YellowAllreadyPlus = false;
        ShowMobHp();
        InfoChydikiGameField.DisableBombPanel();
    }

    //смещение количества действий и отпровка сообщения для останого
    public void ChangeColorUnselectedBtn(ColorBtn SelectColorBtn)
    {
        // Blurs every board button whose color differs from the chosen one; the chosen color's
        // buttons are not touched.
        foreach (ButtonInf but in AllButtonInBoard)
        {
            if (but.selectedColor != SelectColorBtn)
            {
                but.BlurButton();
            }
        }
    }
    #endregion

    /// <summary>
    /// Queues a button for deletion at the end of the current turn.
    /// </summary>
    public static void AddToDel(ButtonInf btn)
    {
        ToDeleteForSceneObstracle.Add(btn);
    }

    //метод применения всего как перемещение, удаление обстаклов действие перемещения и спаун
    public IEnumerator EndRowSelectedCoruntine()
    {
        // Input is blocked for the whole resolution. DealaySelect or the short-chain branch
        // re-enables it.
        canSelect = false;
        btnInPoss = 0;
        yield return null;
        // Only chains of three or more count as a turn. Shorter ones fall to the reset branch and
        // cost nothing.
        if (RowCount > 2)
        {
            // Each counted chain spends one turn and moves the enemy's action countdown one step.
            countTurn -= 1;
            StepForBedPower -= 1;
            TextStepToBedPower.text = StepForBedPower.ToString();
            // Bomb targets flagged ThisDontMyColor are restored and dropped. The rest join
            // ButtonRow, so they are removed, collected and counted like chain buttons.
            if (HaveBombInRow == true)
            {
                List<ButtonInf> otherColorTargets = new List<ButtonInf>();
                foreach (ButtonInf but in ButtonInBombRow)
                {
                    if (but.ThisDontMyColor)
                    {
                        but.SetNormalBasicStats(true, true);
                        otherColorTargets.Add(but);
                    }
                }
                foreach (ButtonInf but in otherColorTargets)
                {
                    ButtonInBombRow.Remove(but);
                }
                ButtonRow.AddRange(ButtonInBombRow);
            }
            //делаем её чистой для отображения
            ButtonInBombRow.Clear();
            //метод для удара по обстаклам
            yield return null;
            // Obstacles are hit with the full row, including merged bomb targets, before any
            // button is removed from the board list.
            GameLogicprovider.DealDamageForObstracles(ButtonRow);
            // Buttons not selected are restored. The null check skips destroyed entries.
            foreach (ButtonInf AllBtn in AllButtonInBoard)
            {
                if (AllBtn != null && AllBtn.IAllreadySelect==false)
                {
                    AllBtn.SetNormalBasicStats();
                }
            }

            //собираем все триггеры
            //нужны переменные
            bool red = false;
            bool blue = false;
            bool green = false;
            bool yellow = false;
            bool bed = false;
            // Each removed button frees its cell, leaves AllButtonInBoard, adds to its color's
            // bomb counter and lowers its task goal, then flies to the enemy. Buttons of any other
            // kind, such as bed or slime covers, still free their cell but are not deleted here.
            foreach (ButtonInf Btn in ButtonRow)
            {
                if (Btn != null)
                {
                    AddToEmptyOneSlot = Btn.MyPos;
                    AllButtonInBoard.Remove(Btn);
                    if (Btn.selectedColor == ColorBtn.red)
                    {
                        red = true;
                        collectedRed += 1;
                        //для прогресса квестов
                        if (colR > 0)
                        {
                            colR -= 1;
                        }
                        Btn.MoveToEnemyAndDel();
                    }
                    else if (Btn.selectedColor == ColorBtn.green)
                    {
                        green = true;
                        collectedGreen += 1;
                        if (colG > 0)
                        {
                            colG -= 1;
                        }
                        Btn.MoveToEnemyAndDel();
                    }
                    else if (Btn.selectedColor == ColorBtn.blue)
                    {
                        blue = true;
                        collectedBlue += 1;
                        if (colB > 0)
                        {
                            colB -= 1;
                        }
                        Btn.MoveToEnemyAndDel();
                    }
                    else if (Btn.selectedColor == ColorBtn.yellow)
                    {
                        yellow = true;
                        collectedYellow += 1;
                        if (colY > 0)
                        {
                            colY -= 1;
                        }
                        Btn.MoveToEnemyAndDel();
                    }
                    else if (Btn.selectedColor == ColorBtn.blackBed)
                    {
                        bed = true;
                        collectedBlackBed += 1;
                        if (colBb > 0)
                        {
                            colBb -= 1;
                        }
                        Btn.MoveToEnemyAndDel();
                     }
                    else if (Btn.selectedColor == ColorBtn.crystal && !Btn.ThisBedBtn && ! Btn.ThisSlimeBtn)
                    {
                        // AllreadyPlusCrystal makes sure a crystal is paid out only once, even if
                        // it also sits in ToDeleteForSceneObstracle below.
                        CrystalsBtn.Remove(Btn);
                        if (!Btn.AllreadyPlusCrystal)
                        {
                            ProviderValue.PlusCrist(1);
                            SoundControl.CollectCrystal();
                            Btn.AllreadyPlusCrystal = true;
                            if (colC > 0)
                            {
                                colC -= 1;
                            }
                            Btn.DelThis();
                        }
                    }
                }
            }
            // Attack animations play only while an enemy is alive. SetPongs receives, per color,
            // whether that color is unshielded. IdleState and AttackState take red, green, yellow,
            // blue, bed in that order.
            if (noLast)
            {
                myAnim.SetPongs(GetProtectColorEnemy(ColorBtn.red), GetProtectColorEnemy(ColorBtn.blue), GetProtectColorEnemy(ColorBtn.green), GetProtectColorEnemy(ColorBtn.yellow));
                myAnim.IdleState(!red, !green, !yellow, !blue, !bed);
                myAnim.AttackState(red, green, yellow, blue, bed);
            }
            else
            {
                myAnim.IdleState(true, true, true, true, true);
            }
            // The chain list must be empty before DealDamage and the next AddBtnToRow.
            ButtonRow.Clear();
            //удаляем все хв обстаклы
            foreach (ButtonInf Btn in ToDeleteForSceneObstracle)
            {
                // Queued obstacles are deleted. Free crystals are also collected and their cell
                // marked empty.
                if (Btn != null)
                {
                    if (Btn.selectedColor == ColorBtn.crystal && !Btn.ThisBedBtn && ! Btn.ThisSlimeBtn)
                    {
                        AddToEmptyOneSlot = Btn.MyPos;
                        AllButtonInBoard.Remove(Btn);
                        CrystalsBtn.Remove(Btn);
                        if (!Btn.AllreadyPlusCrystal)
                        {
                            ProviderValue.PlusCrist(1);
                            SoundControl.CollectCrystal();
                            Btn.AllreadyPlusCrystal = true;
                            if (colC > 0)
                            {
                                colC -= 1;
                            }
                            Btn.DelThis();
                        }
                    }
                    else
                    {
                        AllObstracleInBoard.Remove(Btn);
                        Btn.DelThis();
                    }
                }
            }
            ToDeleteForSceneObstracle.Clear();
            //ставим счётчик в 0
            RowCount = 0;
            // Sorting by row before damage and refill gives MoveBoard its bottom-up order.
            SortButtonH();
            yield return null;
            // Waits for all damage, including overkill carried on to the next enemies, before the
            // task panel refreshes and the board refills.
            yield return StartCoroutine("DealDamage");
            ShowTaskAfterTurn();
            // The refill runs only after the enemy HP is settled, and slime spreads after the
            // refill.
            MoveBoard();
            CheckSlimeBtnAfterTurn();
            // Input returns through DealaySelect after about one second.
            StartCoroutine("DealaySelect");
        }
        else
        {
            //очищаем авто кстати так можно и жёстко сбросить
            Dmg = 0;
            // A short chain restores everything without spending a turn, and input is re-enabled
            // at once.
            ButtonInBombRow.Clear();
            ToDeleteForSceneObstracle.Clear();
            ButtonRow.Clear();
            foreach (ButtonInf AllBtn in AllButtonInBoard)
            {
                AllBtn.SetNormalBasicStats();
            }
            RowCount = 0;
            myAnim.IdleState(true, true, true, true, true);
            canSelect = true;
        }
        // Cleared for both branches, so the next chain starts with no flat bonuses counted.
        RedAllreadyPlus = false;
        GreenAllreadyPlus = false;
        BlueAllreadyPlus = false;
        YellowAllreadyPlus = false;
        ShowMobHp();
        InfoChydikiGameField.DisableBombPanel();
        // Runs right after the turn is set up, while the board is still moving. It can end the
        // level or fire the enemy's special action.
        ChekCompleateQuest();
    }
    //дэлэй до возможности хадить для анимации урона и избегания ошибок с коодинатами 
    //кнопок для нового перемещения с обстаклов
    IEnumerator DealaySelect()
    {
        // The bed damage animation starts 0.25 s in, and input returns at 1 s, but only if
        // fonControl.Select allows it.
        yield return new WaitForSeconds(0.25f);

        if (AnimDealdamage == true)
        {
            myAnim.BedDealDamage();
        }
        AnimDealdamage = false;

        yield return new WaitForSeconds(0.75f);
        if (fonControl.Select)
        {
            canSelect = true;
        }
    }

    //Коуротины вынесены из методов для зашиты от багов
    public void EndRowSelected()
    {
        // Started by name like the other coroutines, so it can be stopped by name.
        StartCoroutine("EndRowSelectedCoruntine");
    }

    //сортировывка для комплектации верной строки массива кнопок
    public void SortButtonH()
    {
        // Rows ascending, so MoveBoard visits lower rows before higher ones. List.Sort is
        // unstable, so buttons in the same row keep no fixed order.
        AllButtonInBoard.Sort(CompareListHight);
    }

    public void SortButtonVL()
    {
        // Columns ascending.
        AllButtonInBoard.Sort(CompareListByVightLeft);
    }
    public void SortButtonVR()
    {
        AllButtonInBoard.Sort(CompareListByVightRight);
    }

    static int CompareListHight(ButtonInf i1, ButtonInf i2)
    {
        return i1.RowH.CompareTo(i2.RowH);
    }
    static int CompareListByVightLeft(ButtonInf i1, ButtonInf i2)
    {
        return i1.RowV.CompareTo(i2.RowV);
    }
    static int CompareListByVightRight(ButtonInf i1, ButtonInf i2)
    {
        // Arguments are swapped, so this sorts columns descending.
        return i2.RowV.CompareTo(i1.RowV);
    }

    #region AnotherForBoard
    //для старта уровня
    public void ClearTurns()
    {
        // Sets the turn count to 0.
        countTurn = 0;
    }
    #endregion
        #region MovingBoard
    //метод передвижения кнопок этот метод будет основным все остальное константы
    public void MoveBoard()
    {
        // Sorted bottom-up so that a button's fall is checked before the buttons above it.
        SortButtonH();

        //в первую очередь нам надо удалить все пересобирающиеся координаты
        for (int i = 0; i < BtnEmptyPos.Count; i++)
        {
            // Drops one entry of each pair of empty positions that share Height and Vight.
            for (int j = 0; j < BtnEmptyPos.Count; j++)
            {
                if (i != j)
                {
                    if (BtnEmptyPos[i].Vight == BtnEmptyPos[j].Vight)
                    {
                        if (BtnEmptyPos[i].Height == BtnEmptyPos[j].Height)
                        {
                            BtnEmptyPos.RemoveAt(i); 
                            break;
                        }
                    }
                }
            }
        }
        //тут четыре варианта
        //вниз
        if (!AnotherWay)
        {
            // First mode: every non-frozen button tries to fall. Any success sets TryMove to
            // false, and SpawnNewBtn then fills top-row gaps and sets HaveEmptyPosInUpRow.
            foreach (ButtonInf ABtn in AllButtonInBoard)
            {
                if (ABtn.selectedState != StateBtn.freez)
                {
                    if (GameLogicprovider.IcanMoveDown(ABtn))
                    {
                        TryMove = false;
                    }
                }
            }
            SpawnNewBtn();
        }
        else if (AnotherWay)
        {
            // Sideways mode: each non-frozen button also tries left and right after down. No new
            // buttons are spawned inside this pass.
            foreach (ButtonInf ABtn in AllButtonInBoard)
            {
                if (ABtn.selectedState != StateBtn.freez)
                {
                    if (GameLogicprovider.IcanMoveDown(ABtn))
                    {
                        TryMove = false;
                    }
                    if (GameLogicprovider.IcanMoveLeft(ABtn))
                    {
                        TryMove = false;
                    }
                    if (GameLogicprovider.IcanMoveRight(ABtn))
                    {
                        TryMove = false;
                    }
                }
            }
        }
        //left trans
        if (TryMove && !AnotherWay && !HaveEmptyPosInUpRow)
        {
            // A falls-only pass that moved nothing and spawned nothing switches to sideways mode.
            // It spawns into any top-row gap and recurses.
            AnotherWay = true;
            TryMove = true;
            HaveEmptyPosInUpRow = false;
            SpawnNewBtn();
            MoveBoard();
        }
        //right trans
        else if (TryMove && AnotherWay && !HaveEmptyPosInUpRow)
        {
            // Settled: a sideways pass moved nothing and the spawn before it found no gap. Only
            // now is every button sent to its position with MoveToPoss, and the diagonals and
            // bombs are rebuilt.
            foreach (ButtonInf ABtn in AllButtonInBoard)
            {
                if (ABtn != null)
                {
                    ABtn.MyFirstEmergance = false;
                    ABtn.MoveToPoss();
                }
            }
            AnotherWay = false;
            // Also runs SpawnBomb, so bombs and enemy heals appear only on a settled board.
            SetDiagonalObstrasles();
            ShowRandomImgInThisTurn = false;
        }
        else
        {
            // Something fell, slid or spawned, so another falls-only pass follows. The recursion
            // ends only with a pass where nothing moved and nothing spawned.
            TryMove = true;
            HaveEmptyPosInUpRow = false;
            AnotherWay = false;
            SpawnNewBtn();
            MoveBoard();
        }
    }
    
    //остельной метод  не является постоянным, он заранее высчитывает есть ли
    //для пользователя непроигрышные позиции
    public void IinMyPoss()
    {
        // Every button reports once it reaches its position. When the count hits one less than the
        // number of board buttons (the 48th report for 49 buttons), the availability check starts.
        btnInPoss += 1;
        if (btnInPoss == AllButtonInBoard.Count - 1)
        {
            btnInPoss = 0;
            InicializeRowCheckCuruntin();
        }
    }
    //и запускает сам метод отвечающии за это
    private void InicializeRowCheckCuruntin()
    {
        if (!AllreadeyRunCheck)
        {
            // GameLogicprovider.RowIsImposible runs before the check loop is restarted.
            GameLogicprovider.RowIsImposible();
            StopCoroutine("ChackAwaibleRow");
            StartCoroutine("ChackAwaibleRow");
            AllreadeyRunCheck = true;
        }
    }
    //коруринта проверяюшая доступность действий для пользователя и если их нет, то запускает метод перестановки
    IEnumerator ChackAwaibleRow()
    {
        // Loops until a playable chain exists. Each failed search reshuffles the board and moves
        // all buttons, then searches again on the next pass.
        while (true)
        {
            bool rowHave = GameLogicprovider.SearchAwaibleRow();
            yield return null;
            // The search result is used after a one-frame wait.
            if (rowHave)
            {
                ShowRandomImgInThisTurn = false;
                AllreadeyRunCheck = false; 
                break;
            }
            // Only the first reshuffle of a check waits 1.5 s and shows the "RandomText" message.
            if (ShowRandomImgInThisTurn == false)
            {
                //показываем анимацию пользователю что никого не смог убрать и мешают свои и комбинация запрещена
                yield return new WaitForSeconds(1.5f);
                UIAnim.SetTrigger("RandomText");
            }
            ShowRandomImgInThisTurn = true;

            // The shuffled buttons animate to their new cells before the next search.
            GameLogicprovider.MixBoardBtn();
            foreach (ButtonInf but in AllButtonInBoard)
            {
                but.MoveToPoss();
            }
        }
    }

    //корутина для подсказок
    public void PlayerTapForField(bool BreakTuch)
    {
        //по истичению какоё та секунд будут добовлять мигание  соответсвтии с кнопками
        if (BreakTuch)
        {
            // A touch restarts the 8-second hint timer; passing false stops it.
            StopCoroutine("DealayForHint");
            StartCoroutine("DealayForHint");
        }
        else
        {
            StopCoroutine("DealayForHint");
        }
    }

    IEnumerator DealayForHint()
    {
        while (true)
        {
            // Every 8 seconds without a touch, each button in HelpRow gets the "HintAnim" trigger.
            yield return new WaitForSeconds(8);
            foreach (ButtonInf but in HelpRow)
            {
                but.myAnim.SetTrigger("HintAnim");
            }
            yield return null;
        }
    }
#region SpawnBoardObj

    //метод спауна в первую постановку поля с настройкой обстаклов и позиций
    public void SpawnBoard()
    {
        // The file name is the saved "LevelToLoad" value.
        BoardreedSerialization.LoadFile(PlayerPrefs.GetString("LevelToLoad"));
        MatrixPosBtnSerialized[] arrayBtn = BoardreedSerialization._boardSet.infoBtn;
        // Cells are visited by parity. Odd row and odd column is a fruit cell; odd row and even
        // column holds a horizontal wall; even row and odd column holds a vertical wall. Even-even
        // corners are skipped here and handled by SetDiagonalObstrasles. A 13 by 13 board gives 7
        // by 7 fruit cells.
        for (int i = 1; i < BoardH + 1; i++)
        {
            if (i % 2 != 0)
            {
                //это мы спауним кнопки для фруктов если i нечетное
                for (int j = 1; j < BoardV + 1; j++)
                {
                    if (j % 2 != 0)
                    {
                        // For each cell, the whole record array is scanned, and the first matching
                        // record that spawns something ends the scan with break.
                        foreach (MatrixPosBtnSerialized btnInfo in arrayBtn)
                        {
                            if (btnInfo.Height == i && btnInfo.Vight == j)
                            {
                                // A normal record spawns a fruit at world (column, row), and
                                // layers are switched for a freshly placed fruit.
                                if (btnInfo._state == StateBtn.normal)
                                {
                                    //настраиваем позицию
                                    Vector3 pos = new Vector3(j, i, 0);
                                    //спаунем объект с кнопкой
                                    GameObject go =
                                        Instantiate(spawnButton, pos, Quaternion.identity);
                                    //берём компонент
                                    ButtonInf btn = go.GetComponent<ButtonInf>();
                                    //изменяем к какому списку и к какой четности принадлежит
                                    btn.RowH = i;
                                    btn.RowV = j;
                                    //изменяем материал
                                    btn.selectedColor = btnInfo._color;
                                    //самое главное запускаем метод для коректной работы кнопок
                                    btn.gameControl = this;
                                    //т.к мы спаунем только элементы не полей мы меняем слои
                                    btn.LayerAfterHardInstance();
                                    AllButtonInBoard.Add(btn);
                                    break;
                                }
                                else if (btnInfo._state == StateBtn.Empty)
                                {
                                    // An Empty record marks the cell as a hole, so the first
                                    // MoveBoard fills it from the top.
                                    MatrixPosBtn NewBtn;
                                    NewBtn.Height = i;
                                    NewBtn.Vight = j;
                                    AddToEmptyOneSlot = NewBtn;
                                }
                                // A block record spawns with its collider off. A crystal becomes a
                                // 1-HP soft block that stays in AllButtonInBoard and falls with
                                // the board. Other blocks go into the obstacle lists and keep
                                // their cell.
                                if (btnInfo._state == StateBtn.obstracleM || btnInfo._state == StateBtn.obstracleMSoft)
                                {
                                    Vector3 pos =
                                        new Vector3(j, i, 0);
                                    GameObject go =
                                        Instantiate(spawnButton, pos, Quaternion.identity);
                                    ButtonInf btn = go.GetComponent<ButtonInf>();
                                    btn.RowH = i;
                                    btn.RowV = j;
                                    btn.selectedColor = btnInfo._color;
                                    btn.WeaknessObstracles = ColorBtn.black;
                                    btn.gameControl = this;
                                    //логика кристаллов
                                    if (btnInfo._color == ColorBtn.crystal)
                                    {
                                        // Crystal setup mirrors SpawnNewBtn, so preplaced and
                                        // dropped crystals behave alike.
                                        btn.myColl.enabled = false;
                                        btn.IfObstracleIsDamagemble = true;
                                        btn.selectedState = StateBtn.obstracleMSoft;
                                        btn.memberState = StateBtn.obstracleMSoft;
                                        btn.CanDealDamage = true;
                                        btn.IfObstracleHp = 1;
                                        CrystalsBtn.Add(btn);
                                        AllButtonInBoard.Add(btn);
                                        break;
                                    }
                                    else if (btnInfo._state == StateBtn.obstracleM)
                                    {
                                        // Hard blocks take no damage.
                                        btn.selectedState = StateBtn.obstracleM;
                                    }
                                    else if(btnInfo._state == StateBtn.obstracleMSoft)
                                    {
                                        btn.selectedState = StateBtn.obstracleMSoft;
                                        btn.CanDealDamage = true;
                                        btn.IfObstracleHp = btnInfo.HpObs;
                                    }

                                    //отключение коллайдера
                                    btn.GetComponent<Collider>().enabled = false;

                                        // Non-crystal blocks are tracked as obstacles, and their
                                        // cell goes into ObstraclePos for the diagonal search.
                                        AllObstracleInBoard.Add(btn);
                                    MatrixPosBtn NewBtn;
                                    NewBtn.Height = i;
                                    NewBtn.Vight = j;
                                    ObstraclePos.Add(NewBtn);
                                    break;
                                }
                                else if (btnInfo._state == StateBtn.colorBomb)
                                {
                                    // A preplaced bomb takes its type from the record, and the
                                    // record's HpObs field supplies its power.
                                    Vector3 pos =
                                        new Vector3(j, i, 0);
                                    GameObject go =
                                        Instantiate(spawnButton, pos, Quaternion.identity);
                                    ButtonInf btn = go.GetComponent<ButtonInf>();
                                    //изменяем к какому списку и к какой четности принадлежит
                                    btn.RowH = i;
                                    btn.RowV = j;
                                    //изменяем материал
                                    btn.selectedColor = btnInfo._color;
                                    btn.selectedBombType = btnInfo.selectedTypeBomb;
                                    //самое главное запускаем метод для коректной работы кнопок
                                    btn.gameControl = this;
                                    btn.selectedState = btnInfo._state;
                                    // HpObs carries bomb power here, not obstacle HP.
                                    btn.PowerBomb = btnInfo.HpObs;
                                    //т.к мы спаунем только элементы не полей мы меняем слои
                                    btn.LayerAfterHardInstance();
                                    AllButtonInBoard.Add(btn);
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Wall slots hold only obstacles. Any record other than Empty spawns one,
                        // hard or with HpObs as HP for the soft kind.
                        foreach (MatrixPosBtnSerialized btnInfo in arrayBtn)
                        {
                            //если он есть то мы вписываем кнопку иначе ничего не делаем
                            if (btnInfo.Height == i && btnInfo.Vight == j && btnInfo._state != StateBtn.Empty)
                            {
                                //настраиваем позицию
                                Vector3 pos = new Vector3(j, i, 0);
                                //спаунем объект с кнопкой
                                GameObject go =
                                    Instantiate(spawnButton, pos, Quaternion.identity);
                                //берём компонент
                                ButtonInf btn =
                                    go.GetComponent<ButtonInf>();
                                //изменяем к какому списку и к какой четности принадлежит
                                btn.RowH = i;
                                btn.RowV = j;
                                //изменяем материал
                                btn.selectedColor = btnInfo._color;
                                btn.WeaknessObstracles = ColorBtn.black;
                                //самое главное запускаем метод для коректной работы кнопок
                                btn.gameControl = this;
                                // Horizontal walls stay unrotated; only the vertical branch below
                                // turns its object.
                                if (btnInfo._state == StateBtn.obstracleH)
                                {
                                    btn.selectedState = StateBtn.obstracleH;
                                }
                                else if (btnInfo._state == StateBtn.obstracleHSoft)
                                {
                                    btn.selectedState = StateBtn.obstracleHSoft;
                                    btn.CanDealDamage = true;
                                    btn.IfObstracleHp = btnInfo.HpObs;
                                }

                                //отключение коллайдера
                                btn.GetComponent<Collider>().enabled = false;

                                //т.к мы спаунем препятствия запускаем метод
                                AllObstracleInBoard.Add(btn);
                                //добавляем позицию в диагональные обстакли
                                MatrixPosBtn NewBtn;
                                NewBtn.Height = i;
                                NewBtn.Vight = j;
                                ObstraclePos.Add(NewBtn);
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                //это мы спауним препятствия
                for (int j = 1; j < BoardV + 1; j++)
                {
                    // Vertical wall slots: the same setup as horizontal walls, plus a 90-degree
                    // turn.
                    if (j % 2 != 0)
                    {
                        foreach (MatrixPosBtnSerialized btnInfo in arrayBtn)
                        {
                            //если он есть то мы вписываем кнопку иначе ничего не делаем
                            if (btnInfo.Height == i && btnInfo.Vight == j && btnInfo._state != StateBtn.Empty)
                            {
                                //настраиваем позицию
                                Vector3 pos = new Vector3(j, i, 0);
                                //спаунем объект с кнопкой
                                GameObject go =
                                    Instantiate(spawnButton, pos, Quaternion.identity);
                                //берём компонент
                                ButtonInf btn =
                                    go.GetComponent<ButtonInf>();
                                //изменяем к какому списку и к какой четности принадлежит
                                btn.RowH = i;
                                btn.RowV = j;
                                //изменяем материал
                                btn.selectedColor = btnInfo._color;
                                //поворачиваем вертикальное препятствие
                                go.transform.Rotate(0f, 0f, 90f);
                                // Vertical walls are rotated 90 degrees on z just above.
                                btn.WeaknessObstracles = ColorBtn.black;
                                //самое главное запускаем метод для коректной работы кнопок
                                btn.gameControl = this;
                                if (btnInfo._state == StateBtn.obstracleV)
                                {
                                    btn.selectedState = StateBtn.obstracleV;
                                }
                                else if (btnInfo._state == StateBtn.obstracleVSoft)
                                {
                                    btn.selectedState = StateBtn.obstracleVSoft;
                                    btn.CanDealDamage = true;
                                    btn.IfObstracleHp = btnInfo.HpObs;
                                }

                                //отключение коллайдера
                                btn.GetComponent<Collider>().enabled = false;

                                //т.к мы спаунем препятствия запускаем метод
                                AllObstracleInBoard.Add(btn);

                                //добавляем позицию в диагональные обстакли
                                MatrixPosBtn NewBtn;
                                NewBtn.Height = i;
                                NewBtn.Vight = j;
                                ObstraclePos.Add(NewBtn);
                                break;
                            }
                        }
                    }
                }
            }
        }
        // Corners between walls are computed from ObstraclePos once all walls exist.
        SetDiagonalObstrasles();
    }

    #endregion

    //метод спауна нового элемента под умолчанием заменить на кнопки кристаллы
    public void SpawnNewBtn()
    {
        //это позиция нашей кнопки
        int pos = BoardH - 1;
        // Scans the top row, BoardH - 1 (12 for 13), for every column from 0 to BoardV - 1,
        // looking for an empty position.
        for (int i = 0; i < BoardV; i++)
        {
            MatrixPosBtn topRowPos;
            topRowPos.Height = pos;
            topRowPos.Vight = i;
            // Each empty entry on that row gets one new button.
            for (int lp = 0; lp < BtnEmptyPos.Count; lp++)
            {
                if (BtnEmptyPos[lp].Vight == topRowPos.Vight)
                {
                    if (BtnEmptyPos[lp].Height == topRowPos.Height)
                    {
                        // Tells MoveBoard that this pass added a button.
                        HaveEmptyPosInUpRow = true;
                        // Spawns 13 units above its grid row, for example at y = 25 for row 12.
                        // Its real position is set through MyPos, RowH and RowV.
                        Vector3 posOnFild = new Vector3(i, pos + 13, 0);
                        // The color is drawn by GameLogicprovider.spColor using the task's drop
                        // setting.
                        ColorBtn chidk = GameLogicprovider.spColor(TaskInMember._chDrop);
                        GameObject go =
                            Instantiate(spawnButton, posOnFild, Quaternion.identity);
                        ButtonInf btn = go.GetComponent<ButtonInf>();
                        btn.MyPos.Height = pos;
                        btn.MyPos.Vight = i;
                        btn.RowH = pos;
                        btn.RowV = i;
                        btn.selectedColor = chidk;
                        // Flags the button as new, until MoveBoard settles the board.
                        btn.MyFirstEmergance = true;
                        btn.selectedState = StateBtn.normal;
                        btn.gameControl = this;
                        AllButtonInBoard.Add(btn);
                        // The position is consumed as soon as its button exists.
                        BtnEmptyPos.RemoveAt(lp);
                        // A dropped crystal becomes a 1-HP soft block like a preplaced one and
                        // joins CrystalsBtn.
                        if (btn.selectedColor == ColorBtn.crystal)
                        {
                            btn.IfObstracleIsDamagemble = true;
                            btn.selectedState = StateBtn.obstracleMSoft;
                            btn.memberState = StateBtn.obstracleMSoft;
                            btn.CanDealDamage = true;
                            btn.IfObstracleHp = 1;
                            CrystalsBtn.Add(btn);
                        }
                        // Start is called directly once all fields are set.
                        btn.Start();
                    }
                }
            }
        }
    }
    #endregion

    #region DiagonalMoving
    //метод обнаружения диагональных кнопок для перемещения
    public void SetDiagonalObstrasles()
    {

        // Rebuilt on every call. An even-even corner counts as diagonal when obstacles stand on
        // two opposite sides of it, above and below or left and right.
        DiagonalObstraclePos.Clear();
        MatrixPosBtn NewDiagonalPos;
        //ищем диогональные позиции
        for (int i = 1; i < BoardH + 1; i++)
        {
            // Only even rows and even columns are corners between wall slots.
            if (i % 2 == 0)
            {
                for (int j = 1; j < BoardV + 1; j++)
                {
                    if (j % 2 == 0)
                    {
                        //добавляем в список всех нод
                        foreach (MatrixPosBtn objObstracle in ObstraclePos)
                        {
                            // Example: corner (2,2) with walls at (1,2) and (3,2) is recorded.
                            // Each side test looks for the matching opposite wall.
                            if (objObstracle.Height - 1 == i && objObstracle.Vight == j)
                            {
                                foreach (MatrixPosBtn objObstracleNext in ObstraclePos)
                                {
                                    if (objObstracleNext.Height + 1 == i && objObstracleNext.Vight == j)
                                    {
                                        NewDiagonalPos.Height = i;
                                        NewDiagonalPos.Vight = j;
                                        DiagonalObstraclePos.Add(NewDiagonalPos);
                                        break;
                                    }
                                }
                            }
                            else if(objObstracle.Height + 1 == i && objObstracle.Vight == j)
                            {
                                foreach (MatrixPosBtn objObstracleNext in ObstraclePos)
                                {
                                    if (objObstracleNext.Height - 1 == i && objObstracleNext.Vight == j)
                                    {
                                        NewDiagonalPos.Height = i;
                                        NewDiagonalPos.Vight = j;
                                        DiagonalObstraclePos.Add(NewDiagonalPos);
                                        break;
                                    }
                                }
                            }
                            else if (objObstracle.Height == i && objObstracle.Vight - 1 == j)
                            {
                                foreach (MatrixPosBtn objObstracleNext in ObstraclePos)
                                {
                                    if (objObstracleNext.Height == i && objObstracleNext.Vight + 1 == j)
                                    {
                                        NewDiagonalPos.Height = i;
                                        NewDiagonalPos.Vight = j;
                                        DiagonalObstraclePos.Add(NewDiagonalPos);
                                        break;
                                    }
                                }
                            }
                            else if (objObstracle.Height == i && objObstracle.Vight + 1 == j)
                            {
                                foreach (MatrixPosBtn objObstracleNext in ObstraclePos)
                                {
                                    if (objObstracleNext.Height == i && objObstracleNext.Vight - 1 == j)
                                    {
                                        NewDiagonalPos.Height = i;
                                        NewDiagonalPos.Vight = j;
                                        DiagonalObstraclePos.Add(NewDiagonalPos);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // Every rebuild, at level start and on each settled board, is also when bombs and the
        // enemy heal are checked.
        SpawnBomb();
    }
    #endregion
    #region BombSpawn
    //спаун случайных бомб при достижении числа на цвет
    private void SpawnBomb()
    {
        //создаём массив в котором будут возможные нод для спауна бомб
        List<ButtonInf> NodPossibleForSpawn = new List<ButtonInf>();
        
        //если будет большое количество возможных нодов, тогда мы воспрепятствуем цепочке бонуса  
        foreach (ButtonInf canSpawn in AllButtonInBoard)
        {
            // Only buttons whose MyPos.Height is 13 can become bombs.
            if (canSpawn.MyPos.Height == 13)
            {
                NodPossibleForSpawn.Add(canSpawn);
            }
        }
        //метод спауна бомбы у которой не будет костра с бакграннадом и слишком много зверюшек 
        //отвечает за нужный игроку тип бонуса и условия спауна бонуса в данный момент активен первый игрок
        if (redCharacter && collectedRed >= valueForRedCollected)
        {
            // The counter resets before spawning, so each threshold reached gives one bomb.
            collectedRed = 0;
            //кидаем бомб
            int numSp = UnityEngine.Random.Range(0, NodPossibleForSpawn.Count);
            // Random.Range with ints excludes the maximum, so any candidate from 0 to Count - 1
            // can be picked.
            AllButtonInBoard.Remove(NodPossibleForSpawn[numSp]);
            ButtonInf BtnWhoBeBomb = NodPossibleForSpawn[numSp];
            // A crystal chosen as a bomb leaves CrystalsBtn, so it is not treated as a crystal any
            // more.
            if (BtnWhoBeBomb.selectedColor == ColorBtn.crystal)
            {
                CrystalsBtn.Remove(BtnWhoBeBomb);
            }
            BtnWhoBeBomb.selectedColor = ColorBtn.red;
            BtnWhoBeBomb.selectedState = StateBtn.colorBomb;
            BtnWhoBeBomb.memberState = StateBtn.colorBomb;
            BtnWhoBeBomb.selectedBombType = redType;
            BtnWhoBeBomb.PowerBomb = redRange;
            BtnWhoBeBomb.myColl.enabled = true;
            // The button is removed and added again, so it ends up at the end of AllButtonInBoard
            // with its bomb color, type, range and an enabled collider.
            AllButtonInBoard.Add(BtnWhoBeBomb);
            BtnWhoBeBomb.gameControl = this;
            BtnWhoBeBomb.CanDealDamage = false;
            BtnWhoBeBomb.IfObstracleIsDamagemble = false;
            BtnWhoBeBomb.SetStatsAfterInstant();
        }
        //метод спауна бомбы у которой не будет костра с бакгроунадом и слишком много зверюшек
        //отвечает за нужный игроку тип бонуса и условия спауна бонуса
        if (greenCharacter && collectedGreen >= valueForGreenCollected)
        {
            // Green, blue and yellow repeat the red steps with their own counts, types and ranges.
            collectedGreen = 0;
            //кидаем бомб
            int numSp = UnityEngine.Random.Range(0, NodPossibleForSpawn.Count);
            AllButtonInBoard.Remove(NodPossibleForSpawn[numSp]);
            ButtonInf BtnWhoBeBomb = NodPossibleForSpawn[numSp];
            if (BtnWhoBeBomb.selectedColor == ColorBtn.crystal)
            {
                CrystalsBtn.Remove(BtnWhoBeBomb);
            }
            BtnWhoBeBomb.selectedColor = ColorBtn.green;
            BtnWhoBeBomb.selectedState = StateBtn.colorBomb;
            BtnWhoBeBomb.memberState = StateBtn.colorBomb;
            BtnWhoBeBomb.selectedBombType = greenType;
            BtnWhoBeBomb.PowerBomb = greenRange;
            BtnWhoBeBomb.myColl.enabled = true;
            AllButtonInBoard.Add(BtnWhoBeBomb);
            BtnWhoBeBomb.gameControl = this;
            BtnWhoBeBomb.CanDealDamage = false;
            BtnWhoBeBomb.IfObstracleIsDamagemble = false;
            BtnWhoBeBomb.SetStatsAfterInstant();
        }
        //метод спауна бомбы у которой не будет костра с бакгроунадом и слишком много зверюшек
        //отвечает за нужный игроку тип бонуса и условия спауна бонуса
        if (blueCharacer && collectedBlue >= valueForBlueCollected)
        {
            collectedBlue = 0;
            //кидаем бомб
            int numSp = UnityEngine.Random.Range(0, NodPossibleForSpawn.Count);
            AllButtonInBoard.Remove(NodPossibleForSpawn[numSp]);
            ButtonInf BtnWhoBeBomb = NodPossibleForSpawn[numSp];
            if (BtnWhoBeBomb.selectedColor == ColorBtn.crystal)
            {
                CrystalsBtn.Remove(BtnWhoBeBomb);
            }
            BtnWhoBeBomb.selectedColor = ColorBtn.blue;
            BtnWhoBeBomb.selectedState = StateBtn.colorBomb;
            BtnWhoBeBomb.memberState = StateBtn.colorBomb;
            BtnWhoBeBomb.selectedBombType = blueType;
            BtnWhoBeBomb.PowerBomb = blueRange;
            BtnWhoBeBomb.myColl.enabled = true;
            AllButtonInBoard.Add(BtnWhoBeBomb);
            BtnWhoBeBomb.gameControl = this;
            BtnWhoBeBomb.CanDealDamage = false;
            BtnWhoBeBomb.IfObstracleIsDamagemble = false;
            BtnWhoBeBomb.SetStatsAfterInstant();
        }
        //метод спауна бомбы у которой не будет костра с бакгроунадом и слишком много зверюшек
        //отвечает за нужный игроку тип бонуса и условия спауна бонуса
        if (yellowCharacter && collectedYellow >= valueForYellowCollected) 
        {
            collectedYellow = 0;
            //кидаем бомб
            int numSp = UnityEngine.Random.Range(0, NodPossibleForSpawn.Count);
            AllButtonInBoard.Remove(NodPossibleForSpawn[numSp]);
            ButtonInf BtnWhoBeBomb = NodPossibleForSpawn[numSp];
            if (BtnWhoBeBomb.selectedColor == ColorBtn.crystal)
            {
                CrystalsBtn.Remove(BtnWhoBeBomb);
            }
            BtnWhoBeBomb.selectedColor = ColorBtn.yellow;
            BtnWhoBeBomb.selectedState = StateBtn.colorBomb;
            BtnWhoBeBomb.memberState = StateBtn.colorBomb;
            BtnWhoBeBomb.selectedBombType = yellowType;
            BtnWhoBeBomb.PowerBomb = yellowRange;
            BtnWhoBeBomb.myColl.enabled = true;
            AllButtonInBoard.Add(BtnWhoBeBomb);
            BtnWhoBeBomb.gameControl = this;
            BtnWhoBeBomb.CanDealDamage = false;
            BtnWhoBeBomb.IfObstracleIsDamagemble = false;
            BtnWhoBeBomb.SetStatsAfterInstant();
        }
        //энергия врага
        if (noLast && collectedBlackBed >= valueForBlackBedCollected)
        {
            // Enemy heal: with an enemy alive and enough blackBed fruits collected, the count
            // resets and HP rises.
            collectedBlackBed = 0;
            // The divisor is 10 to 14 and the division is on ints before CeilToInt. Example: base
            // HP 1000 with divisor 12 adds 83.
            MobHealP +=
                Mathf.CeilToInt(enemyHp[firstContEnemy - countEnemy] /
                  UnityEngine.Random.Range(10, 15));
            // Keeps ShowMobHp off the sliders until HealEnemy finishes.
            NeedHealEnemy = true;
            StartCoroutine("HealEnemy");
            // The rage amount is an int from 15 to 19.
            GetComponent<GameFieldResourseVisabler>().InrageAngry(UnityEngine.Random.Range(15, 20));
            SoundControl.EnemyGetPowerSound();
        }
    }
    //подхил врага
    IEnumerator HealEnemy()
    {
        // Waits until no damage animation holds the sliders.
        while (NowVisableMobHpChange)
        {
            yield return null;
        }
        NowVisableMobHpChange = true;
        // The dynamic slider jumps to the new HP, and the main slider then climbs toward it.
        MobHpDynamicVusabler.value = MobHealP;
        while (MobHpVisabler.value != MobHpDynamicVusabler.value)
        {
            // A fifth of the enemy's base HP per second, so a full bar takes about five seconds.
            MobHpVisabler.value = Mathf.MoveTowards(MobHpVisabler.value, MobHpDynamicVusabler.value, (MobBaseHpFor / 5f) * Time.deltaTime);
            yield return null;
        }
        // Releases the lock and lets ShowMobHp drive the sliders again.
        NowVisableMobHpChange = false;
        NeedHealEnemy = false;
    }
    #endregion

    #region VisableDamage
    //куротина дамага по врагу с отображением значений для дамага по рантайму
    public IEnumerator DdT(int count)
    {
        // Waits two seconds, subtracts count from HP, sets the main slider, then after one more
        // second animates the dynamic slider down.
        yield return new WaitForSeconds(2f);
        Debug.Log("I DO IT!");
        // Applies the damage directly, with no enemy-change logic.
        MobHealP -= count;
        MobHpVisabler.value = MobHealP;
        yield return new WaitForSeconds(1f);
        StartCoroutine("VisableDamage");
    }
    IEnumerator DealDamage()
    {
        // Takes the lock that VisableDamage releases.
        NowVisableMobHpChange = true;
        // Ordinary hit: HP covers the damage, so it is subtracted and Dmg is emptied.
        if (MobHealP >= Dmg && noLast)
        {
            MobHealP -= Dmg;
            Dmg = 0;

            yield return StartCoroutine("VisableDamage");
        }
        else
        {
            if (noLast)
            {
                // Overkill: the remaining HP is taken from Dmg and HP drops to 0. ShowMobHp then
                // loads the next enemy, or clears noLast, and the rest carries over by recursion.
                // Example: HP 100 and Dmg 250 leave 150 for a next enemy of 500, which ends at
                // 350.
                Dmg -= MobHealP;
                MobHealP = 0;
                yield return StartCoroutine("VisableDamage");
                ShowMobHp();
                // With no enemy left, noLast is false and the recursive call does nothing.
                yield return StartCoroutine("DealDamage");
            }
        }
    }
    //со зверюшками 
    public IEnumerator VisableDamage()
    {
        // Slides the dynamic slider down to the main one at MobBaseHpFor per second, so a full bar
        // takes about a second.
        while (MobHpDynamicVusabler.value != MobHpVisabler.value)
        {
            MobHpDynamicVusabler.value = Mathf.MoveTowards(MobHpDynamicVusabler.value, MobHpVisabler.value, MobBaseHpFor * Time.deltaTime);
            yield return null;
        }
        // Releases the lock taken by DealDamage.
        NowVisableMobHpChange = false;

    }
    //метод показа хп дамага и самого уровня врага и спауна новых врагов если цикл прошёл
    private void ShowMobHp()
    {
        // No enemy left: the enemy UI is hidden, and StepForBedPower is set to 9999 so the enemy
        // action never comes due.
        if (!noLast)
        {
            MobHpPanel.SetActive(false);
            MobHp.gameObject.SetActive(false);
            EnemyProtectObject.SetActive(false);
            EnemyWeakObject.SetActive(false);
            StepForBedPower = 9999;
            GoStepToBedPower.SetActive(false);
        }
        else
        {
            // An enemy with HP at or below zero counts as killed.
            if (MobHealP <= 0 && noLast)
            {
                // The next enemy index, firstContEnemy - countEnemy, grows by one.
                countEnemy -= 1;
                if (EnemyToKill > 0)
                {
                    EnemyToKill -= 1;
                    NEnemyCountKill.text = string.Empty + EnemyToKill;
                    // With one kill left, the cage preview shows when ReturnNewChydik's result is
                    // not -64.
                    if (EnemyToKill == 1)
                    {
                        int newChydikIndex = ProviderValue.ReturnNewChydik(int.Parse(PlayerPrefs.GetString("LevelToLoad")), false);
                        if (newChydikIndex != -64)
                        {
                            GhydikVkletke.sprite = ChydikiKletka[newChydikIndex];
                            UIAnim.SetTrigger("ShowKletka");
                        }
                    }
                }
                // Example: KilE 2 starts countEnemy at 3. After the first kill it is 2, and 2 - 1
                // > 0 loads enemy index 1. After the second kill it is 1, and the last-enemy
                // branch runs.
                if (countEnemy - 1 > 0)
                {
                    myAnim.SetBedDeadTrigger(ActiveEnemyInBoard);
                    SoundControl.PlyEnemyDieSound();
                    ActiveEnemyInBoard = null;
                    // The next enemy's HP also becomes both sliders' maximum and the speed base.
                    MobHealP = enemyHp[firstContEnemy - countEnemy];
                    MobHpVisabler.maxValue = MobHealP;
                    MobHpDynamicVusabler.maxValue = MobHealP;
                    MobBaseHpFor = MobHealP;
                    ActiveEnemyInBoard = fonControl.SpawnNewEnemy(EnemyT[firstContEnemy - countEnemy]);
                    myAnim.BedAnim = ActiveEnemyInBoard.GetComponent<Animator>();
                    fonControl.MoveToNextPos();
                    // Shield and weakness icons follow the new enemy's entries in the task.
                    if (TaskInMember._enProt[firstContEnemy - countEnemy] != EnemyProtect.NoneProt)
                    {
                        EnemyProtectObject.SetActive(true);
                        ProtectImg.sprite = GetSpriteProtectCurrEnemy();
                    }
                    else
                    {
                        EnemyProtectObject.SetActive(false);
                    }
                    if (TaskInMember._enWeak[firstContEnemy - countEnemy] != EnemyWeakness.NoneWeak)
                    {
                        EnemyWeakObject.SetActive(true);
                        WeakBomb.sprite = GetSpriteWeakCurrEnemy();
                    }
                    else
                    {
                        EnemyWeakObject.SetActive(false);
                    }
                    // Its action countdown starts from its own entry. The indicator stays hidden
                    // for the pow5 power.
                    StepForBedPower = EnemyStepsToAction[firstContEnemy - countEnemy];
                    TextStepToBedPower.text = StepForBedPower.ToString();
                    // The countdown indicator is shown for every special power except pow5.
                    if (TaskInMember._enSpPower[firstContEnemy - countEnemy] != EnemySpPower.pow5)
                    {
                        GoStepToBedPower.SetActive(true);
                    }
                    else
                    {
                        GoStepToBedPower.SetActive(false);
                    }
                }
                else
                {
                    // Last enemy: noLast becomes false, which stops damage, heals and attack
                    // animations for the rest of the level.
                    myAnim.SetBedDeadTrigger(ActiveEnemyInBoard);
                    SoundControl.PlyEnemyDieSound();
                    ActiveEnemyInBoard = null;
                    // From here on AddToDmg, SpawnBomb's heal and the attack animations are
                    // skipped.
                    noLast = false;
                    MobHp.text = string.Empty;
                    MobHpPanel.SetActive(false);
                    MobHp.gameObject.SetActive(false);
                    EnemyProtectObject.SetActive(false);
                    EnemyWeakObject.SetActive(false);
                    StepForBedPower = 9999;
                    GoStepToBedPower.SetActive(false);
                }
            }
            // With damage pending, the text shows current HP and pending damage, and the main
            // slider previews HP after the hit.
            if (Dmg > 0 && noLast)
            {
                MobHp.text = MobHealP.ToString() + " / " + Dmg.ToString();
                // The dynamic slider keeps the current HP, so the gap shows the pending damage.
                MobHpVisabler.value = MobHealP - Dmg;
            }
            else if (noLast)
            {
                MobHp.text = string.Empty;
                // Both sliders snap to HP unless a heal animation is running.
                if (NeedHealEnemy == false)
                {
                    MobHpVisabler.value = MobHealP;
                    MobHpDynamicVusabler.value = MobHealP;
                }
            }
        }
        // Runs on every call, enemy or not, to refresh the bomb progress display.
        VisableBombFillArea();
    }

    //подсветка чудиков
    private void PodsvetkaChydikov()
    {
        // Colors present in the chain and its bomb targets decide which characters stand ready and
        // which stay idle.
        List<ButtonInf> btnChydikSearch = new List<ButtonInf>();
        btnChydikSearch.AddRange(ButtonRow);
        btnChydikSearch.AddRange(ButtonInBombRow);
        bool red = false;
        bool green = false;
        bool blue = false;
        bool yellow = false;
        bool black = false;
        foreach (ButtonInf btn in btnChydikSearch)
        {
            if (btn.selectedColor == ColorBtn.red)
            {
                red = true;
            }
            if (btn.selectedColor == ColorBtn.blue)
            {
                blue = true;
            }
            if (btn.selectedColor == ColorBtn.green)
            {
                green = true;
            }
            if (btn.selectedColor == ColorBtn.yellow)
            {
                yellow = true;
            }
            if (btn.selectedColor == ColorBtn.blackBed)
            {
                black = true;
            }
            // Stops early once all five colors have been seen.
            if (red && green && blue && yellow && black)
            {
                break;
            }
        }
            // IdleState and StandState take red, green, yellow, blue, black, in that order.
            myAnim.IdleState(!red, !green, !yellow, !blue, !black);
            myAnim.StandState(red, green, yellow, blue, black);
        
    }
    #endregion
    #region TaskPanel

    //глобальные задания 
    private void ShowTaskAfterTurn()
    {
        // Refreshes every counter after a resolved turn.
        NEnemyCountKill.text = string.Empty + EnemyToKill;
        NcolRed.text = string.Empty + colR;
        NcolGreen.text = string.Empty + colG;
        NcolBlue.text = string.Empty + colB;
        NcolYellow.text = string.Empty + colY;
        NcolCrystal.text = string.Empty + colC;
        NcolBlack.text = string.Empty + colBb;
        turns.text = string.Empty + countTurn;
        //условия выполнения квеста
        if (EnemyToKill <= 0)
        {
            if (EnemyKill.activeSelf)
            {
                EnemyKill.GetComponent<TaskPanelGalochka>().StartCoroutine("EnableGalochka");
            }
        }
        // A check mark starts for each goal at zero whose panel was activated by ReedTask. Goals
        // the level does not set keep their panels inactive and are skipped. This repeats every
        // turn while the goal stays met.
        if (colR <= 0)
        {
            if (CollRed.activeSelf)
            {
               CollRed.GetComponent<TaskPanelGalochka>().StartCoroutine("EnableGalochka");
            }
        }
        if (colG <= 0)
        {
            if (CollGreen.activeSelf)
            {
                CollGreen.GetComponent<TaskPanelGalochka>().StartCoroutine("EnableGalochka");
            }
        }
        if (colB <= 0)
        {
            if (CollBlue.activeSelf)
            {
               CollBlue.GetComponent<TaskPanelGalochka>().StartCoroutine("EnableGalochka");
            }
        }
        if (colY <= 0)
        {
            if (CollYellow.activeSelf)
            {
                CollYellow.GetComponent<TaskPanelGalochka>().StartCoroutine("EnableGalochka");
            }
        }
        if (colBb <= 0)
        {
            if (CollBed.activeSelf)
            {
                CollBed.GetComponent<TaskPanelGalochka>().StartCoroutine("EnableGalochka");
            }
        }
        if (colC <= 0)
        {
            if (CollCrystal.activeSelf)
            {
                CollCrystal.GetComponent<TaskPanelGalochka>().StartCoroutine("EnableGalochka");
            }
        }

    }

    /// <summary>
    /// True while ReedTask is still reading, so CloseTaskPanelEarly ignores early calls. ReedTask
    /// sets it false once the panel is shown, and CloseTaskPanelEarly sets it back so a second call
    /// does nothing.
    /// </summary>
    bool readTask = true;
    //для дейстсия заданий читаем их и работаем над ними
    IEnumerator ReedTask() 
    {
        // Input stays blocked until CloseTaskPanelEarly runs.
        canSelect = false;
        // The start panel is found by its tag.
        StartTaskObjects ObjTaskPanel = GameObject.FindGameObjectWithTag("TaskStartPanel").GetComponent<StartTaskObjects>();
        TaskrReedSerialization.LoadFile(PlayerPrefs.GetString("LevelToLoad"));
        // Only the first task entry of the file is used.
        TaskSerialized _task = TaskrReedSerialization.TaskSet.TaskSet[0];
        TaskInMember = _task;
        // Levels with enemies. KilE sets the enemy count, so both counters start at KilE + 1 and
        // the first index is 0.
        if (_task._KilE > 0)
        {
            // The extra 1 lets AddToDmg and ShowMobHp test countEnemy - 1 > 0 for "an enemy
            // remains".
            countEnemy = _task._KilE + 1;
            firstContEnemy = countEnemy;
            EnemyToKill = _task._toKillEnemy;
            EnemyStepsToAction = _task._enStepToAction;
            // The kill goal shows on both the in-game and the start panel.
            if (EnemyToKill > 0)
            {
                EnemyKill.SetActive(true);
                NEnemyCountKill.text = string.Empty + EnemyToKill;
                ObjTaskPanel.KillPanel.SetActive(true);
                ObjTaskPanel.EnemyToKill.text = EnemyToKill.ToString();
                // With exactly one kill required, or none, the unlockable character's cage preview
                // is shown at the start.
                if (EnemyToKill == 1)
                {
                    int newChydikIndex = ProviderValue.ReturnNewChydik(int.Parse(PlayerPrefs.GetString("LevelToLoad")), false);
                    if (newChydikIndex != -64)
                    {
                        GhydikVkletke.sprite = ChydikiKletka[newChydikIndex];
                        UIAnim.SetTrigger("ShowKletka");
                    }
                }
            }
            else
            {
                // A level with enemies but no kill goal also shows the cage preview.
                int newChydikIndex = ProviderValue.ReturnNewChydik(int.Parse(PlayerPrefs.GetString("LevelToLoad")), false);
                if (newChydikIndex != -64)
                {
                    GhydikVkletke.sprite = ChydikiKletka[newChydikIndex];
                    UIAnim.SetTrigger("ShowKletka");
                }
            }
            // The first enemy's HP sets the sliders' maximum and the speed base for the slider
            // animations.
            enemyHp = _task._en;
            MobHealP = enemyHp[0];
            MobHpVisabler.maxValue = MobHealP;
            MobHpDynamicVusabler.maxValue = MobHealP;
            MobBaseHpFor = MobHealP;
            EnemyT = _task._enTypeEn;

            // The background gets one slot per enemy, and the first enemy is spawned.
            fonControl.SpawnFon1(_task._KilE);
            ActiveEnemyInBoard = fonControl.SpawnNewEnemy(EnemyT[0]);
            // Waits one frame before reading the spawned enemy's Animator.
            yield return null;
            myAnim.BedAnim = ActiveEnemyInBoard.GetComponent<Animator>();
            StepForBedPower = EnemyStepsToAction[0];
            TextStepToBedPower.text = StepForBedPower.ToString();
            // firstContEnemy - countEnemy is 0 here, the first enemy.
            if (TaskInMember._enSpPower[firstContEnemy - countEnemy] != EnemySpPower.pow5)
            {
                GoStepToBedPower.SetActive(true);
            }
            if (_task._enProt[0] != EnemyProtect.NoneProt)
            {
                EnemyProtectObject.SetActive(true);
                ProtectImg.sprite = GetSpriteProtectCurrEnemy();
            }
            if (_task._enWeak[0] != EnemyWeakness.NoneWeak)
            {
                EnemyWeakObject.SetActive(true);
                WeakBomb.sprite = GetSpriteWeakCurrEnemy();
            }
        }
        else
        {
            // No enemies: the HP panel is hidden and noLast is cleared.
            MobHpPanel.SetActive(false);
            noLast = false;
        }
        //читаем таниия
        yield return null;
        // True if any collect goal exists, and it decides whether the collect section of the start
        // panel shows.
        bool collect = false;
        // Each positive goal sets its counter and activates its entries on both panels. Goals of 0
        // leave their counters at 0.
        if (_task._ColR > 0)
        {
            colR = _task._ColR;
            CollRed.SetActive(true);
            NcolRed.text = string.Empty + colR;
            ObjTaskPanel.CollectRedGo.SetActive(true);
            ObjTaskPanel.RedToCollectText.text = NcolRed.text;
            collect = true;
        }
        if (_task._ColG > 0)
        {
            colG = _task._ColG;
            CollGreen.SetActive(true);
            NcolGreen.text = string.Empty + colG;
            ObjTaskPanel.CollectGreenGo.SetActive(true);
            ObjTaskPanel.GreenToCollectText.text = NcolGreen.text;
            collect = true;
        }
        if (_task._ColB > 0)
        {
            colB = _task._ColB;
            CollBlue.SetActive(true);
            NcolBlue.text = string.Empty + colB;
            ObjTaskPanel.CollectBlueGo.SetActive(true);
            ObjTaskPanel.BlueToCollectText.text = NcolBlue.text;
            collect = true;
        }
        if (_task._ColY > 0)
        {
            colY = _task._ColY;
            CollYellow.SetActive(true);
            NcolYellow.text = string.Empty + colY;
            ObjTaskPanel.CollectYellowGo.SetActive(true);
            ObjTaskPanel.YellowToCollectText.text = NcolYellow.text;
            collect = true;
        }
        if (_task._ColC > 0)
        {
            colC = _task._ColC;
            CollCrystal.SetActive(true);
            NcolCrystal.text = string.Empty + colC;
            ObjTaskPanel.CollectCrystalGo.SetActive(true);
            ObjTaskPanel.CrystalToCollectText.text = NcolCrystal.text;
            collect = true;

        }
        if (_task._ColBb > 0)
        {
            colBb = _task._ColBb;
            CollBed.SetActive(true);
            NcolBlack.text = string.Empty + colBb;
            ObjTaskPanel.CollectedBedGo.SetActive(true);
            ObjTaskPanel.BedToCollectText.text = NcolBlack.text;
            collect = true;
        }
        yield return null;
        ObjTaskPanel.CollectPanel.SetActive(collect);
        // The turn count comes from the task's _Step.
        countTurn = _task._Step;
        ObjTaskPanel.StepCountText.text = countTurn.ToString();
        turns.text = ObjTaskPanel.StepCountText.text;
        // The reload cost text here is what ReloadCostColor colors.
        CostEnerForReload.text = string.Empty + _task._costEner;
        // The level name uses the localized label text plus the saved level name.
        LevelPauseMenuName.text = LocalizationReedSerialization.GetNeedTextToUI("AtName78") + ":" + PlayerPrefs.GetString("LevelToLoad");
        //всё прочитали теперь стартуем анимацию и ждём выполнения на экране задания
        yield return null;
        // The "Show" trigger plays once every field is filled.
        ObjTaskPanel.PanelAnim.SetTrigger("Show");
        //говорим ловить не надо 

        yield return new WaitForSeconds(1f);
        // From here on a tap can close the panel.
        readTask = false;
        // The panel closes on its own after five more seconds.
        yield return new WaitForSeconds(5f);
        CloseTaskPanelEarly();
    }
    public void CloseTaskPanelEarly()
    {
        //есть обратная связь если код уже поймал ноль то значит мы не нуждаемся в отключении но курантина уже запущена
        if (readTask)
        {
            // Ignored while the task is still being read.
            return;
        }
        //возвращаем обратную связь
        readTask = true;
        // Works because ReedTask was started by name.
        StopCoroutine("ReedTask");
        //ищем панельку и прогружаем её изобажение
        StartTaskObjects ObjTaskPanel = GameObject.FindGameObjectWithTag("TaskStartPanel").GetComponent<StartTaskObjects>();
        ObjTaskPanel.PanelAnim.SetTrigger("hide");
        SoundControl.HideTask();
        // Training locations hand control to Train.StartTrain instead of enabling input.
        if (TaskInMember._typeLocation != LocationType.TrainLocation)
        {
            canSelect = true;
        }
        else
        {
            // Looks up the Train object in the scene.
            Train train = (Train)FindObjectOfType(typeof(Train));
            train.StartTrain();
        }
    }

    #endregion
    #region NewFieldPlan

    /// <summary>
    /// ChekCompleateQuest treats true as a win whatever the goals; Awake sets it false.
    /// </summary>
    public bool win;
    /// <summary>
    /// True while an enemy remains. It gates damage counting, the enemy UI, the heal in SpawnBomb
    /// and the attack animations.
    /// </summary>
    public bool noLast = true;

    /// <summary>
    /// True once a slime exists, so new slime grows next to an existing one instead of at random.
    /// CheckSlimeBtnAfterTurn clears it when none remain.
    /// </summary>
    bool SlimeWillBe;
    /// <summary>
    /// Set when a slime is created or destroyed during a turn, which stops it spreading at the end
    /// of that turn.
    /// </summary>
    bool SlimeDestroyToThisStep;

    //проигрыш или выигрыш в этом методе фактор выяснения и анимации выиграша и проиграша
    private void ChekCompleateQuest()
    {
        // && binds tighter than ||, so either win is set or every goal is at zero. The win is
        // checked before the turn count, so completing the goals on the last turn still wins.
        if (win || colR <= 0 && colG <= 0 && colB <= 0 && colY <= 0 && colC <= 0 && colBb <= 0 && EnemyToKill <= 0)
        {
            // LevelToLoad must hold a number here, since int.Parse throws otherwise. Winning the
            // highest open level unlocks the next one and sets OpnNew.
            if (int.Parse(PlayerPrefs.GetString("LevelToLoad")) == ProviderValue.GetOpnLvl())
            {
                OpnNew = true;
                ProviderValue.OpnNLvlPlus();
                ProviderValue.LastGameResult(true);
            }
            // Stops the pending DealaySelect so input stays blocked during the win sequence.
            StopCoroutine("DealaySelect");
            canSelect = false;
            ProviderValue.StopGameSession();
            StartCoroutine(LoadWinLevel());
        }
        else if (countTurn < 1)
        {
            // Out of turns: the loss panel follows, and the result is reported as false.
            StopCoroutine("DealaySelect");
            canSelect = false;
            GetChudikStats.DebugChudikStats("ChekCompleateQuest");
            ProviderValue.StopGameSession();
            StartCoroutine(ShowLouseMenu());
            ProviderValue.LastGameResult(false);
        }
        else
        {
            // The countdown runs out only while an enemy exists; with none it sits at 9999.
            if (StepForBedPower <= 0)
            {
                // The current enemy's special power fires.
                GameLogicprovider.RageEnemy(TaskInMember._enSpPower[firstContEnemy - countEnemy]);
                ParicteActiovBedPover.GetComponent<ParticleSystem>().Play();
                // The countdown restarts from that enemy's own entry.
                StepForBedPower = EnemyStepsToAction[firstContEnemy - countEnemy];
                TextStepToBedPower.text = StepForBedPower.ToString();
            }
        }
    }
    public void ByStep()
    {
        // Ten gold buys five turns and resumes play from the loss panel. Without enough gold the
        // gold shop opens, if a ShopManager sits on this object.
        if (ProviderValue.GetGold() >= 10)
        {
            ProviderValue.MinesGold(10);
            // The panel is hidden and the counters refreshed before input returns.
            countTurn += 5;
            LousePanel.SetActive(false);
            ShowTaskAfterTurn();
            canSelect = true;
        }
        else
        {
            // Without enough gold, the shop is looked up on this same object.
            ShopManager shop = GetComponent<ShopManager>();
            if (shop != null)
            {
                shop.CallGoldShop();
            }
        }
    }


    //работа с выиграшем
    IEnumerator LoadWinLevel()
    {
        // Waits one frame before asking ProviderValue for the unlocked character.
        yield return null;
        // Uses the open level minus one, and OpnNew tells ProviderValue whether a level was just
        // unlocked.
        int newChydikIndex = ProviderValue.ReturnNewChydik(ProviderValue.GetOpnLvl() - 1, OpnNew);
        // The reveal starts two seconds after the win.
        yield return new WaitForSeconds(2f);
        if (newChydikIndex != -64)
        {
            UIAnim.SetTrigger("OpnKletka");
            ChydikiSerialized Chydik = ChydikireedSerialization.ChydikiSet.ChydikiSet[newChydikIndex];
            // The temporary object only carries color, bomb type and state into NeedSpriteForBtn
            // to pick the reveal's bomb and fruit sprites.
            ButtonInf tempNew = new ButtonInf();
            tempNew.selectedBombType = Chydik._bomb;
            tempNew.selectedColor = Chydik._color;
            tempNew.selectedState = StateBtn.colorBomb;
            BombKletka.sprite = NeedSpriteForBtn(StateBtn.colorBomb, Chydik._color, tempNew);
            // The state is switched back to normal so the second call returns the fruit sprite.
            tempNew.selectedState = StateBtn.normal;
            FruitKletka.sprite = NeedSpriteForBtn(StateBtn.normal, Chydik._color, tempNew);
            NameKletka.text = Chydik._name;
            NameKletka.color = NameColorKletka(tempNew.selectedColor);
            // The reveal stays on screen for 6.5 s before the win panel.
            yield return new WaitForSeconds(6.5f);
            WinPanel.SetActive(true);
            UIAnim.SetTrigger("WinText");
        }
        else
        {
            WinPanel.SetActive(true);
            UIAnim.SetTrigger("WinText");
        }
        SoundControl.PlayWinMusic();
        yield return new WaitForSeconds(3.4f);
        // After 3.4 s of win music the scene changes: "WinLevel" when a new level was unlocked,
        // "WinNoSpin" otherwise.
        if (OpnNew)
        {
            SceneManager.LoadScene("WinLevel");
        }
        else
        {
            SceneManager.LoadScene("WinNoSpin");
        }
    }
    private Color NameColorKletka(ColorBtn color)
    {
        // Maps the character's color to a name text color.
        if (color == ColorBtn.red)
        {
            return Color.red;
        }
        else if (color == ColorBtn.blue)
        {
            return Color.blue;
        }
        else if (color == ColorBtn.green)
        {
            return Color.green;
        }
        // Any color other than red, blue or green becomes yellow.
        return Color.yellow;
    }
    //вывод проигрышной панельки
    private IEnumerator ShowLouseMenu()
    {
        // After 2.5 s, each unmet goal is listed with its remaining amount, along with the current
        // gold for the buy-turns offer.
        yield return null;
        yield return new WaitForSeconds(2.5f);
        // Only goals still above zero get an entry.
        if (colR > 0)
        {
            _luseInfoPanel.RedTaskObj.SetActive(true);
            _luseInfoPanel.RedTaskCount.text = string.Empty + colR;
        }
        if (colG > 0)
        {
            _luseInfoPanel.GreenTaskObj.SetActive(true);
            _luseInfoPanel.GreenTaskCount.text = string.Empty + colG;
        }
        if (colB > 0)
        {
            _luseInfoPanel.BlueTaskObj.SetActive(true);
            _luseInfoPanel.BlueTaskCount.text = string.Empty + colB;
        }
        if (colY > 0)
        {
            _luseInfoPanel.YellowTaskObj.SetActive(true);
            _luseInfoPanel.YellowTaskCount.text = string.Empty + colY;
        }
        if (colC > 0)
        {
            _luseInfoPanel.CrystalTaskObj.SetActive(true);
            _luseInfoPanel.CrystalTaskCount.text = string.Empty + colC;
        }
        if (colBb > 0)
        {
            _luseInfoPanel.BlackBedTaskObj.SetActive(true);
            _luseInfoPanel.BlackBedTaskCount.text = string.Empty + colBb;
        }
        if (EnemyToKill > 0)
        {
            _luseInfoPanel.EnemyTaskObj.SetActive(true);
            _luseInfoPanel.EnemyTaskCount.text = string.Empty + EnemyToKill;
        }
        // The gold shown here can be refreshed later with ResetHaveGoldCount.
        _luseInfoPanel.GoldCount.text = string.Empty + ProviderValue.GetGold();
        LousePanel.SetActive(true);
        SoundControl.PlayLouseMusic();
        GetChudikStats.DebugChudikStats("ShowLouseMenu");
    }
    public void ResetHaveGoldCount()
    {
        // Refreshes the gold count on the loss panel.
        _luseInfoPanel.GoldCount.text = ProviderValue.GetGold().ToString();
    }
    public void ShowWinowYouArShure()
    {
        // Opens the confirmation window unless it is already shown.
        if (ShureWindow.activeInHierarchy == false)
        {
            ShureWindow.SetActive(true);
        }
    }

    public void GoToMainMenu()
    {
        // Leaving costs one energy. The menu is reached through the "LoadLevel" scene with "Menu"
        // as the target.
        ProviderValue.LevelToLoad = "Menu";
        ProviderValue.StopGameSession();
        // One energy is charged whatever the level's cost.
        ProviderValue.MinusEnergy(1);
        SceneManager.LoadScene("LoadLevel");
    }
    public void GotToLouseMenu()
    {
        // Ends the session, charges one energy and loads the "LouseLevel" scene.
        GetChudikStats.DebugChudikStats("GotToLouseMenu");
        ProviderValue.StopGameSession();
        ProviderValue.MinusEnergy(1);
        SceneManager.LoadScene("LouseLevel");
    }
    public void ReloadLevel()
    {
        // Reload runs when energy covers the level cost shown in the pause menu.
        if (TaskInMember._costEner <= ProviderValue.GetEnergy())
        {
            //текущий лвл
            ProviderValue.MinusEnergy(1);
            // The current scene name becomes the load target, so "LoadLevel" reopens this same
            // level.
            ProviderValue.LevelToLoad = SceneManager.GetActiveScene().name;
            ProviderValue.StopGameSession();
            SceneManager.LoadScene("LoadLevel");
        }
        else
        {
            // Without enough energy, the energy shop opens instead, if a ShopManager is present.
            ShopManager shop = GetComponent<ShopManager>();
            if (shop != null)
            {
                shop.CallEnergyShop();
            }
        }
    }

    #endregion
    #region ProtectWeak

    public bool SetSuperDmgForColor(ButtonInf btn)
    {
        // Only with an enemy that has a weakness. Colors are checked in the order red, blue,
        // green, yellow, and the first character whose bomb type matches the weakness gets its
        // SuperDmg flag. AddToDmg ignores the return value and uses only the flag, so the extra
        // multiplier applies to that color's buttons alone.
        if (noLast)
        {
            // The current enemy's weakness is read by index.
            if (TaskInMember._enWeak[firstContEnemy - countEnemy] != EnemyWeakness.NoneWeak)
            {
                EnemyWeakness enSt = TaskInMember._enWeak[firstContEnemy - countEnemy];
                // Each weakness value names one color and one bomb type, so at most one branch
                // across all colors can match.
                if (redCharacter && redType == TypeBomb.HorizontalBomb && (enSt == EnemyWeakness.RedHorizontalBomb))
                {
                    RedCanSuperDmg = true;
                    if (btn.selectedColor == ColorBtn.red)
                    {
                        return true;
                    }
                    return false;
                }
                else if (redCharacter && redType == TypeBomb.VerticalBomb && (enSt == EnemyWeakness.RedVerticalBomb))
                {
                    RedCanSuperDmg = true;
                    if (btn.selectedColor == ColorBtn.red)
                    {
                        return true;
                    }
                    return false;
                }
                else if (redCharacter && redType == TypeBomb.ColorCubeBomb && (enSt == EnemyWeakness.RedColorBomb))
                {
                    RedCanSuperDmg = true;
                    if (btn.selectedColor == ColorBtn.red)
                    {
                        return true;
                    }
                    return false;
                }
                else if (redCharacter && redType == TypeBomb.RombBomb && (enSt == EnemyWeakness.RedRombBomb))
                {
                    RedCanSuperDmg = true;
                    if (btn.selectedColor == ColorBtn.red)
                    {
                        return true;
                    }
                    return false;
                }
                if (blueCharacer && blueType == TypeBomb.HorizontalBomb && (enSt == EnemyWeakness.BlueHorizontalBomb))
                {
                    BlueCanSuperDmg = true;
                    if (btn.selectedColor == ColorBtn.blue)
                    {
                        return true;
                    }
                    return false;
                }
                else if (blueCharacer && blueType == TypeBomb.VerticalBomb && (enSt == EnemyWeakness.BlueVerticalBomb))
                {
                    BlueCanSuperDmg = true;
                    return true;
                }
                else if (blueCharacer && blueType == TypeBomb.ColorCubeBomb && (enSt == EnemyWeakness.BlueColorBomb))
                {
                    BlueCanSuperDmg = true;
                    if (btn.selectedColor == ColorBtn.blue)
                    {
                        return true;
                    }
                    return false;
                }
                else if (blueCharacer && blueType == TypeBomb.RombBomb && (enSt == EnemyWeakness.BlueRombBomb))
                {
                    BlueCanSuperDmg = true;
                    if (btn.selectedColor == ColorBtn.blue)
                    {
                        return true;
                    }
                    return false;
                }
                if (greenCharacter && greenType == TypeBomb.HorizontalBomb && (enSt == EnemyWeakness.GreenHorizontalBomb))
                {
                    GreenCanSuperDmg = true;
                    if (btn.selectedColor == ColorBtn.green)
                    {
                        return true;
                    }
                    return false;
                }
                else if (greenCharacter && greenType == TypeBomb.VerticalBomb && enSt == EnemyWeakness.GreenVerticalBomb)
                {
                    GreenCanSuperDmg = true;
                    if (btn.selectedColor == ColorBtn.green)
                    {
                        return true;
                    }
                    return false;
                }
                else if (greenCharacter && greenType == TypeBomb.ColorCubeBomb && (enSt == EnemyWeakness.GreenColorBomb))
                {
                    GreenCanSuperDmg = true;
                    if (btn.selectedColor == ColorBtn.green)
                    {
                        return true;
                    }
                    return false;
                }
                else if (greenCharacter && greenType == TypeBomb.RombBomb && (enSt == EnemyWeakness.GreenRombBomb))
                {
                    GreenCanSuperDmg = true;
                    if (btn.selectedColor == ColorBtn.green)
                    {
                        return true;
                    }
                    return false;
                }
                if (yellowCharacter && yellowType == TypeBomb.HorizontalBomb && (enSt == EnemyWeakness.YellowHorizontalBomb))
                {
                    YellowCanSuperDmg = true;
                    if (btn.selectedColor == ColorBtn.yellow)
                    {
                        return true;
                    }
                    return false;
                }
                else if (yellowCharacter && yellowType == TypeBomb.VerticalBomb && (enSt == EnemyWeakness.YellowVerticalBomb))
                {
                    YellowCanSuperDmg = true;
                    if (btn.selectedColor == ColorBtn.yellow)
                    {
                        return true;
                    }
                    return false;
                }
                else if (yellowCharacter && yellowType == TypeBomb.ColorCubeBomb && (enSt == EnemyWeakness.YellowColorBomb))
                {
                    YellowCanSuperDmg = true;

                    if (btn.selectedColor == ColorBtn.yellow)
                    {
                        return true;
                    }
                    return false;
                }
                else if (yellowCharacter && yellowType == TypeBomb.RombBomb && (enSt == EnemyWeakness.YellowRombBomb))
                {
                    YellowCanSuperDmg = true;
                    if (btn.selectedColor == ColorBtn.yellow)
                    {
                        return true;
                    }
                    return false;
                }
                // No character matches the weakness, so no flag is set.
                return false;
            }
            else
            {
                return false;

            }
        }
        else
        {
            return false;
        }
    }

    //метод получения картинки и пытки над слабостями для объектов в поле
    private Sprite GetSpriteWeakCurrEnemy()
    {
        // Side effect: the weakness frame gets the sword sprite for the color, index 0 red to 3
        // yellow. The return value is the matching bomb sprite shown inside it.
        EnemyWeakness enSt = TaskInMember._enWeak[firstContEnemy - countEnemy];

        if (enSt == EnemyWeakness.RedHorizontalBomb)
        {
            EnemyWeakObject.GetComponent<Image>().sprite = EnemyWeakObjForColorSword[0];
            return RedBombHorizontal;
        }
        else if (enSt == EnemyWeakness.RedVerticalBomb)
        {
            EnemyWeakObject.GetComponent<Image>().sprite = EnemyWeakObjForColorSword[0];
            return RedBombVertical;
        }
        else if (enSt == EnemyWeakness.RedRombBomb)
        {
            EnemyWeakObject.GetComponent<Image>().sprite = EnemyWeakObjForColorSword[0];
            return RedBombRomb;
        }
        else if (enSt == EnemyWeakness.RedColorBomb)
        {
            EnemyWeakObject.GetComponent<Image>().sprite = EnemyWeakObjForColorSword[0];
            return RedBombColor;
            
        }
        else if (enSt == EnemyWeakness.BlueHorizontalBomb)
        {
            EnemyWeakObject.GetComponent<Image>().sprite = EnemyWeakObjForColorSword[1];
            return BlueBombHorizontal;
        }
        else if (enSt == EnemyWeakness.BlueVerticalBomb)
        {
            EnemyWeakObject.GetComponent<Image>().sprite = EnemyWeakObjForColorSword[1];
            return BlueBombVertical;
        }
        else if (enSt == EnemyWeakness.BlueRombBomb)
        {
            EnemyWeakObject.GetComponent<Image>().sprite = EnemyWeakObjForColorSword[1];
            return BlueBombRomb;
        }
        else if (enSt == EnemyWeakness.BlueColorBomb)
        {
            EnemyWeakObject.GetComponent<Image>().sprite = EnemyWeakObjForColorSword[1];
            return BlueBombColor;
        }
        else if (enSt == EnemyWeakness.GreenHorizontalBomb)
        {
            EnemyWeakObject.GetComponent<Image>().sprite = EnemyWeakObjForColorSword[2];
            return GreenBombHorizontal;
        }
        else if (enSt == EnemyWeakness.GreenVerticalBomb)
        {
            EnemyWeakObject.GetComponent<Image>().sprite = EnemyWeakObjForColorSword[2];
            return GreenBombVertical;
        }
        else if (enSt == EnemyWeakness.GreenRombBomb)
        {
            EnemyWeakObject.GetComponent<Image>().sprite = EnemyWeakObjForColorSword[2];
            return GreenBombRomb;
        }
        else if (enSt == EnemyWeakness.GreenColorBomb)
        {
            EnemyWeakObject.GetComponent<Image>().sprite = EnemyWeakObjForColorSword[2];
            return GreenBombColor;
            
        }
        else if (enSt == EnemyWeakness.YellowHorizontalBomb)
        {
            EnemyWeakObject.GetComponent<Image>().sprite = EnemyWeakObjForColorSword[3];
            return YellowBombHorizontal;
        }
        else if (enSt == EnemyWeakness.YellowVerticalBomb)
        {
            EnemyWeakObject.GetComponent<Image>().sprite = EnemyWeakObjForColorSword[3];
            return YellowBombVertical;
        }
        else if (enSt == EnemyWeakness.YellowRombBomb)
        {
            EnemyWeakObject.GetComponent<Image>().sprite = EnemyWeakObjForColorSword[3];
             return YellowBombRomb;
        }
        else if (enSt == EnemyWeakness.YellowColorBomb)
        {
            EnemyWeakObject.GetComponent<Image>().sprite = EnemyWeakObjForColorSword[3];
            return YellowBombColor;
        }

        // Used for any weakness value not listed above.
        return UvMask;
    }

    private Sprite GetSpriteProtectCurrEnemy()
    {
        // Sets the shield frame by color and returns that color's fruit sprite. Any other value
        // returns UvMask.
        EnemyProtect enSt = TaskInMember._enProt[firstContEnemy - countEnemy];

        if (enSt == EnemyProtect.Rp)
        {
            EnemyProtectObject.GetComponent<Image>().sprite = EnemyProtObjForColorShield[0];
            return ColorRed;
        }
        else if (enSt == EnemyProtect.Bp)
        {
            EnemyProtectObject.GetComponent<Image>().sprite = EnemyProtObjForColorShield[1];
            return ColorBlue;
        }
        else if (enSt == EnemyProtect.Gp)
        {
            EnemyProtectObject.GetComponent<Image>().sprite = EnemyProtObjForColorShield[2];
            return ColorGreen;
        }
        else if (enSt == EnemyProtect.Yp)
        {
            EnemyProtectObject.GetComponent<Image>().sprite = EnemyProtObjForColorShield[3];
            return ColorYellow;
        }

        return UvMask;
    }

    //для слота
    public bool GetProtectColorEnemy(ColorBtn selectedColor)
    {
        // Returns false only when the color is the current enemy's shielded color. It returns true
        // with no enemy, with no shield, and for every other color.
        if (noLast)
        {
            if (TaskInMember._enProt[firstContEnemy - countEnemy] != EnemyProtect.NoneProt)
            {
                EnemyProtect enSt = TaskInMember._enProt[firstContEnemy - countEnemy];

                // Each color is checked against its own shield value.
                if (selectedColor == ColorBtn.red)
                {
                    if (enSt == EnemyProtect.Rp)
                    {
                        return false;
                    }
                }
                else if (selectedColor == ColorBtn.blue)
                {
                    if (enSt == EnemyProtect.Bp)
                    {
                        return false;
                    }
                }
                else if (selectedColor == ColorBtn.green)
                {
                    if (enSt == EnemyProtect.Gp)
                    {
                        return false;
                    }
                }
                else if (selectedColor == ColorBtn.yellow)
                {
                    if (enSt == EnemyProtect.Yp)
                    {
                        return false;
                    }
                }

                return true;
            }

            return true;
        }

        return true;

    }
    //для бомбы
    //добавляет дмг за какой нибудь элемент добавляет 
    public bool GetProtectColorEnemy(ButtonInf btn)
    {
        // Marks the shielded color's CanDmg flag false for the current AddToDmg call. Any shield
        // value other than Rp, Bp or Gp falls through to yellow. The return value says whether btn
        // is the shielded color, and AddToDmg does not use it.
        if (noLast)
        {
            if (TaskInMember._enProt[firstContEnemy - countEnemy] != EnemyProtect.NoneProt)
            {
                EnemyProtect enSt = TaskInMember._enProt[firstContEnemy - countEnemy];

                // Red, blue and green shields are handled by name.
                if (enSt == EnemyProtect.Rp)
                {
                    RedCanDmg = false;
                    if (btn.selectedColor == ColorBtn.red)
                    {
                        return true;
                    }
                    return false;
                }
                else if (enSt == EnemyProtect.Bp)
                {
                    BlueCanDmg = false;
                    if (btn.selectedColor == ColorBtn.blue)
                    {
                        return true;
                    }
                    return false;
                }
                else if (enSt == EnemyProtect.Gp)
                {
                    GreenCanDmg = false;
                    if (btn.selectedColor == ColorBtn.green)
                    {
                        return true;
                    }
                    return false;
                }

                // Reached for any remaining shield value.
                YellowCanDmg = false;
                if (btn.selectedColor == ColorBtn.yellow)
                {
                    return true;
                } 
                return false;
            }

            return false;
        }

        return false;
    }
    #endregion
    
    #region BombEttingek

    //для получения значений спауна бомб и активном панели доступа для игрока в интерфейсе
    public void SetNeedValueToBombPanel()
    {
        // Sends thresholds and current counts for every color and for the enemy heal to the info
        // panel, then refreshes the fill display.
        InfoChydikiGameField.ValueForBomb(valueForRedCollected, valueForGreenCollected, valueForBlueCollected, valueForYellowCollected,collectedRed, collectedGreen, collectedBlue, collectedYellow, collectedBlackBed, valueForBlackBedCollected);
        VisableBombFillArea();
    }

    void VisableBombFillArea()
    {
        // The fill display sees the chain plus its bomb targets, the same set used for damage.
        List<ButtonInf> btnList = new List<ButtonInf>();
        btnList.AddRange(ButtonRow);
        btnList.AddRange(ButtonInBombRow);
        InfoChydikiGameField.ShowBombFill(btnList);
    }
    #endregion

    public void ProstoMove()
    {
        // Spawns the "EnemyRandomField" resource at (7, 7, -3) with zero rotation, then sends
        // every board button to its position.
        GameObject troller = (GameObject)Instantiate(Resources.Load("EnemyRandomField"), new Vector3(7, 7, -3), Quaternion.identity);
        troller.transform.eulerAngles = new Vector3(0, 0, 0);
        foreach (ButtonInf btn in AllButtonInBoard)
        {
            btn.MoveToPoss();
        }
    }
    #region AbilityForPowerBedEnemy
    public void DelAllBtnEnemyPower()
    {
        // Collects every button except blackBed, bed and slime buttons. Removal happens in a
        // second loop, since changing AllButtonInBoard inside its own foreach would throw.
        List<ButtonInf> delListBtn = new List<ButtonInf>();
        foreach (ButtonInf btn in AllButtonInBoard)
        {
            if (btn.selectedColor != ColorBtn.blackBed)
            {
                if (btn.ThisBedBtn == false)
                {
                    if (btn.ThisSlimeBtn == false)
                    {
                        delListBtn.Add(btn);
                    }
                }
            }
        }
        // Each collected button leaves the board lists and frees its cell before any of them
        // moves.
        foreach (ButtonInf btn in delListBtn)
        {
            if (btn.selectedColor == ColorBtn.crystal)
            {
                CrystalsBtn.Remove(btn);
            }
            AllButtonInBoard.Remove(btn);
            AddToEmptyOneSlot = btn.MyPos;
        }
        // The removed buttons fly to (7, 7, 0) and are deleted, and MoveBoard refills the freed
        // cells.
        Vector3 posToMove = new Vector3(7, 7, 0);
        foreach (ButtonInf btn in delListBtn)
        {
            btn.MoveToThisPossAdnDel(posToMove);
        }
        MoveBoard();
    }

    public void SetBedBtnPower(bool SetNormal, ButtonInf ifSetNoral)
    {
        // Restore: the saved state comes back and the button rejoins AllButtonInBoard.
        // Non-crystals get their collider back, and the cover object is removed.
        if (SetNormal)
        {
            // memberState holds the state to restore.
            ifSetNoral.selectedState = ifSetNoral.memberState;
            AllButtonInBoard.Add(ifSetNoral);
            if (ifSetNoral.selectedColor != ColorBtn.crystal)
            {
                ifSetNoral.CanDealDamage = false;
                ifSetNoral.GetComponent<Collider>().enabled = true;
            }
            ifSetNoral.ThisBedBtn = false;
            ifSetNoral.SetBedBtnObstracle(null);
        }
        else
        {
            // Cover: a random board button becomes a damageable soft obstacle with its collider
            // off. It moves from AllButtonInBoard into the obstacle lists.
            int randomIndex = UnityEngine.Random.Range(0, AllButtonInBoard.Count);
            ButtonInf btn = AllButtonInBoard[randomIndex];
            btn.CanDealDamage = true;
            btn.GetComponent<Collider>().enabled = false;
            // Removed by index, the same one that was picked.
            AllButtonInBoard.RemoveAt(randomIndex);   
            btn.ThisBedBtn = true;
            btn.selectedState = StateBtn.obstracleMSoft;
            AllObstracleInBoard.Add(btn);
            ObstraclePos.Add(btn.MyPos);
            Vector3 posToSp = btn.pos;
            // The cover object spawns at z = -2.5.
            posToSp.z = -2.5f;
            btn.SetBedBtnObstracle(Instantiate(DynamicMObsSoft, posToSp, Quaternion.identity));
        }
    }
    public void SetSlimeBtnPower(bool Set, ButtonInf btn, bool New)
    {
        // Pick a target: a random button when New is set. Otherwise, while slime exists, the first
        // board button next to any slime, checked up, down, left, right; with no slime, a random
        // one.
        if (Set)
        {
            ButtonInf btnToMove = null;
            // A new slime goes on a random board button.
            if (New)
            {
                int randomIndex = UnityEngine.Random.Range(0, AllButtonInBoard.Count);
                btnToMove = AllButtonInBoard[randomIndex];
            }
            else
            {
                // Slimes are scanned in list order, and the search stops at the first neighbour
                // found.
                if (SlimeWillBe)
                {
                    foreach (ButtonInf BtnSr in SlimeObstracles)
                    {
                        if (btnToMove == null)
                        {
                            foreach (ButtonInf BtnSrImaposible in AllButtonInBoard)
                            {
                                // Each board button is tested in the four directions against the
                                // slime's position.
                                if (GameLogicprovider.AskUp(BtnSr.MyPos, BtnSrImaposible.MyPos, true) ||
                                    GameLogicprovider.AskDown(BtnSr.MyPos, BtnSrImaposible.MyPos, true) ||
                                    GameLogicprovider.AskLeft(BtnSr.MyPos, BtnSrImaposible.MyPos, true) ||
                                    GameLogicprovider.AskRight(BtnSr.MyPos, BtnSrImaposible.MyPos, true))
                                {
                                    btnToMove = BtnSrImaposible;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                else
                {
                    // With no slime on the board, a random button is picked instead.
                    int randomIndex = UnityEngine.Random.Range(0, AllButtonInBoard.Count);
                    btnToMove = AllButtonInBoard[randomIndex];
                }
            }
            // When no neighbour exists nothing happens.
            if (btnToMove != null)
            {
                btnToMove.CanDealDamage = true;
                btnToMove.GetComponent<Collider>().enabled = false;
                AllButtonInBoard.Remove(btnToMove);
                // A crystal taken over by slime leaves CrystalsBtn.
                if (btnToMove.selectedColor == ColorBtn.crystal)
                {
                    CrystalsBtn.Remove(btnToMove);
                }
                btnToMove.ThisSlimeBtn = true;
                btnToMove.selectedState = StateBtn.obstracleMSoft;
                btnToMove.IfObstracleHp = 1;
                AllObstracleInBoard.Add(btnToMove);
                ObstraclePos.Add(btnToMove.MyPos);
                SlimeObstracles.Add(btnToMove);
                // The target becomes a 1-HP soft obstacle with a slime cover, tracked in the
                // obstacle lists and in SlimeObstracles.
                SlimeWillBe = true;
                // Creating slime counts as this turn's slime event, so it does not spread again at
                // the end of the same turn.
                SlimeDestroyToThisStep = true;
                Vector3 posToSp = btnToMove.pos;
                posToSp.z = -2.5f;
                btnToMove.SetBedBtnObstracle(Instantiate(SlimeObstracle, posToSp, Quaternion.identity));
            }
        }
        else
        {
            // Clear: the cover is removed, the button leaves SlimeObstracles and is deleted, and
            // the turn is marked so the slime does not spread this turn.
            btn.SetBedBtnObstracle(null);
            SlimeObstracles.Remove(btn);
            btn.SetBedBtnObstracle(null);
            btn.ProstoDelete();
            SlimeDestroyToThisStep = true;
        }
    }

    /// <summary>
    /// Replaced by Awake with a new list for each level.
    /// </summary>
    List<ButtonInf> SlimeObstracles = new List<ButtonInf>();

    private void CheckSlimeBtnAfterTurn()
    {
        // Runs after every resolved turn. Slime spreads by one button only when slime exists and
        // none was created or destroyed during the turn.
        if (SlimeObstracles.Count != 0)
        {
            // A slime event this turn blocks the spread.
            if (SlimeDestroyToThisStep == false)
            {
                SetSlimeBtnPower(true, null, false);
            }
        }
        else
        {
            // No slime is left, so the next slime will again start at a random button.
            SlimeWillBe = false;
        }
        // Cleared for the next turn.
        SlimeDestroyToThisStep = false;
    }

    #endregion
}

/*
 * Drives the panel shown before a level starts. It reads the level's goals from its task file into
 * the goal rows and shows which of the 16 chydiki are open. It keeps one selected chydik per
 * colour in the PlayerPrefs keys MemberRed, MemberBlue, MemberGreen and MemberYellow, where -5
 * means none. The four TestValueChange strips report their scroll slot through
 * SelectAnotherChydik, which maps it to an index (red 0–3, blue 4–7, green 8–11, yellow 12–15) and
 * stores it, or pushes the strip left when that slot is locked. StartLevel checks energy against
 * the loaded task's cost and picks the scene to load.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PrestartMenu : MonoBehaviour
{
    public NewMapController mapControl;
    public GameObject PrestartMenuBur;
    public TestValueChange RedValueChydik;
    public TestValueChange GreenValueChydik;
    public TestValueChange BlueValueChydik;
    public TestValueChange YellowValueChydik;
    public Text turns;
    public Text NcolRed;
    public Text NcolBlue;
    public Text NcolGreen;
    public Text NcolYellow;
    public Text NcolCrystal;
    public Text NcolBedFruit;
    public Text NEnemyCountKill;
    public GameObject EnemyKill;
    public GameObject CollRed;
    public GameObject CollBlue;
    public GameObject CollGreen;
    public GameObject CollYellow;
    public GameObject CollCrystal;
    public GameObject CollBedFruit;
    public Text NameLevel;
    public Text CountEnergy;
    /// <summary>
    /// ShowChydikov reads this array and the three image arrays by index 0 to 15, so each must keep
    /// at least 16 entries assigned in the inspector.
    /// </summary>
    public Sprite[] Chydiki = new Sprite[16];
    public Image[] ChydikiImg = new Image[16];
    public Image[] FruitImg = new Image[16];
    public Image[] BombImg = new Image[16];
    void Awake()
    {
        // Loads the chydik data early, so ChydikireedSerialization.ChydikiSet is filled before a
        // strip calls ShowRightArrow or a selection reads a chydik's colour.
        ChydikireedSerialization.LoadFile("ChydikiData");    
    }
    void Start()
    {
        // Each strip calls back into this panel through myComandor, so it must be set before a
        // strip reports a slot.
        RedValueChydik.myComandor = this;
        GreenValueChydik.myComandor = this;
        BlueValueChydik.myComandor = this;
        YellowValueChydik.myComandor = this;
    }
    public void HidePanel()
    {
        PrestartMenuBur.SetActive(false);
    }
    public void ShowPreStartMenuAndSetLevel(string nameLevel)
    {
        // The data is reloaded and the strips rebound here as well, so both are in place even when
        // this runs before Start.
        ChydikireedSerialization.LoadFile("ChydikiData");
        GetComponent<AudioControl>().OpnPrestartPanel();
        RedValueChydik.myComandor = this;
        GreenValueChydik.myComandor = this;
        BlueValueChydik.myComandor = this;
        YellowValueChydik.myComandor = this;

        PrestartMenuBur.SetActive(true);
        // The level name is stored as a string: ReedTask uses it as the task file name and
        // StartLevel parses it as an integer.
        PlayerPrefs.SetString("LevelToLoad", nameLevel);
        ReedTask();

        // Stored selections are checked before ShowChydikov, so the strips are then positioned on
        // the corrected indices.
        NaVsakiyCheckAvaibleChydikov();

        ShowChydikov();
    }
    /// <summary>
    /// For each colour, a stored index of 0 or more that now points to a locked chydik is replaced
    /// by -5. Both that case and an already stored -5 then fall back to the first open chydik of
    /// that colour's four. If none of the four is open, the key stays -5, and other negative values
    /// are left as they are. A key never set reads as 0 through PlayerPrefs.GetInt's default.
    /// </summary>
    void NaVsakiyCheckAvaibleChydikov()
    {
        if (PlayerPrefs.GetInt("MemberRed") > -1)
        {
            if (!ProviderValue.GetInfoOpnChidikOrNot(PlayerPrefs.GetInt("MemberRed")))
            {
                PlayerPrefs.SetInt("MemberRed", -5);
                // IfChydickClosed takes 0 for red, 1 for blue, 2 for green and 3 for yellow, and
                // any other number falls to red.
                IfChydickClosed(0);
            }
        }
        else if (PlayerPrefs.GetInt("MemberRed") == -5)
        {
            IfChydickClosed(0);
        }

        if (PlayerPrefs.GetInt("MemberBlue") > -1)
        {
            if (!ProviderValue.GetInfoOpnChidikOrNot(PlayerPrefs.GetInt("MemberBlue")))
            {
                PlayerPrefs.SetInt("MemberBlue", -5);
                IfChydickClosed(1);
            }
        }
        else if (PlayerPrefs.GetInt("MemberBlue") == -5)
        {
            IfChydickClosed(1);
        }
        if (PlayerPrefs.GetInt("MemberGreen") > -1)
        {
            if (!ProviderValue.GetInfoOpnChidikOrNot(PlayerPrefs.GetInt("MemberGreen")))
            {
                PlayerPrefs.SetInt("MemberGreen", -5);
                IfChydickClosed(2);
            }
        }
        else if (PlayerPrefs.GetInt("MemberGreen") == -5)
        {
            IfChydickClosed(2);
        }
        if (PlayerPrefs.GetInt("MemberYellow") > -1)
        {
            if (!ProviderValue.GetInfoOpnChidikOrNot(PlayerPrefs.GetInt("MemberYellow")))
            {
                PlayerPrefs.SetInt("MemberYellow", -5);
                IfChydickClosed(3);
            }
        }
        else if (PlayerPrefs.GetInt("MemberYellow") == -5)
        {
            IfChydickClosed(3);
        }


    }
    /// <summary>
    /// Every chydik keeps its own sprite. Open ones are drawn white with their fruit and bomb icons
    /// visible, and locked ones as a black silhouette with those icons fully transparent.
    /// </summary>
    void ShowChydikov()
    {
        for (int i = 0; i < 16; i++)
        {
            if (ProviderValue.GetInfoOpnChidikOrNot(i))
            {
                ChydikiImg[i].sprite = Chydiki[i];
                ChydikiImg[i].color = Color.white;
                FruitImg[i].color = new Color(1, 1, 1, 1);
                BombImg[i].color = new Color(1, 1, 1, 1);
            }
            else
            {
                ChydikiImg[i].sprite = Chydiki[i];
                ChydikiImg[i].color = Color.black;
                FruitImg[i].color = new Color(0, 0, 0, 0);
                BombImg[i].color = new Color(0, 0, 0, 0);
            }
        }
        // Moves each strip to its stored selection; the strip reports the slot back through
        // SelectAnotherChydik, which can rewrite the key.
        RedValueChydik.SetPositionToSelectedChydik(PlayerPrefs.GetInt("MemberRed"));
        GreenValueChydik.SetPositionToSelectedChydik(PlayerPrefs.GetInt("MemberGreen"));
        BlueValueChydik.SetPositionToSelectedChydik(PlayerPrefs.GetInt("MemberBlue"));
        YellowValueChydik.SetPositionToSelectedChydik(PlayerPrefs.GetInt("MemberYellow"));
    }

    /// <summary>
    /// Returns false only when the chydik just right of the colour's stored selection is open and
    /// of the same colour. Every other case, including any exception thrown by the lookups, returns
    /// true, and the caller then dims the right arrow. Example: a red selection of 3 looks at index
    /// 4, a blue chydik, so the result is true.
    /// </summary>
    public bool ShowRightArrow(ColorBtn AskerColor)
    {
        try
        {
            if (AskerColor == ColorBtn.red)
            {
                if (ProviderValue.GetInfoOpnChidikOrNot(PlayerPrefs.GetInt("MemberRed")+1))
                {
                    if (ChydikireedSerialization.ChydikiSet.ChydikiSet[PlayerPrefs.GetInt("MemberRed")+1]._color == ColorBtn.red)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }
            else if (AskerColor == ColorBtn.green)
            {
                if (ProviderValue.GetInfoOpnChidikOrNot(PlayerPrefs.GetInt("MemberGreen")+1))
                {
                    if (ChydikireedSerialization.ChydikiSet.ChydikiSet[PlayerPrefs.GetInt("MemberGreen")+1]._color == ColorBtn.green)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }
            else if (AskerColor == ColorBtn.blue)
            {
                if (ProviderValue.GetInfoOpnChidikOrNot(PlayerPrefs.GetInt("MemberBlue")+1))
                {
                    if (ChydikireedSerialization.ChydikiSet.ChydikiSet[PlayerPrefs.GetInt("MemberBlue")+1]._color == ColorBtn.blue)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }
            else
            {
                // Any colour other than red, green and blue is treated as yellow here.
                if (ProviderValue.GetInfoOpnChidikOrNot(PlayerPrefs.GetInt("MemberYellow") + 1))
                {
                    if (ChydikireedSerialization.ChydikiSet.ChydikiSet[PlayerPrefs.GetInt("MemberYellow") + 1]._color == ColorBtn.yellow)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }
        }
        catch
        {
            return true;
        }
    }

    /// <summary>
    /// Maps the strip's slot position to a chydik index: 0, 0.33 and 0.66 give the colour's first
    /// three slots, and any other value gives the fourth. The bases are red 0, green 8, blue 4 and
    /// yellow 12, so green at 0.66 gives 10. The float compares are exact and rely on
    /// TestValueChange assigning these same literals. Only the first slot passes Minimum as true.
    /// </summary>
    public void SelectAnotherChydik(float parceIndex, ColorBtn messegerColor)
    {
        if(messegerColor == ColorBtn.red)
        {
            if(parceIndex == 0)
            {
                TrySetNewIndexToSelectedChydik(0, true);
            }
            else if(parceIndex == 0.33f)
            {
                TrySetNewIndexToSelectedChydik(1, false);
            }
            else if(parceIndex == 0.66f)
            {
                TrySetNewIndexToSelectedChydik(2,false);
            }
            else
            {
                TrySetNewIndexToSelectedChydik(3, false);
            }
        }
        else if (messegerColor == ColorBtn.green)
        {
            if (parceIndex == 0)
            {
                TrySetNewIndexToSelectedChydik(8, true);
            }
            else if (parceIndex == 0.33f)
            {
                TrySetNewIndexToSelectedChydik(9, false);
            }
            else if (parceIndex == 0.66f)
            {
                TrySetNewIndexToSelectedChydik(10, false);
            }
            else
            {
                TrySetNewIndexToSelectedChydik(11, false);
            }
        }
        else if (messegerColor == ColorBtn.blue)
        {
            if (parceIndex == 0)
            {
                TrySetNewIndexToSelectedChydik(4, true);
            }
            else if (parceIndex == 0.33f)
            {
                TrySetNewIndexToSelectedChydik(5, false);
            }
            else if (parceIndex == 0.66f)
            {
                TrySetNewIndexToSelectedChydik(6, false);
            }
            else
            {
                TrySetNewIndexToSelectedChydik(7, false);
            }
        }
        else
        {
            if (parceIndex == 0)
            {
                TrySetNewIndexToSelectedChydik(12, true);
            }
            else if (parceIndex == 0.33f)
            {
                TrySetNewIndexToSelectedChydik(13, false);
            }
            else if (parceIndex == 0.66f)
            {
                TrySetNewIndexToSelectedChydik(14, false);
            }
            else
            {
                TrySetNewIndexToSelectedChydik(15, false);
            }
        }
    }


    /// <summary>
    /// An open chydik is stored under the key chosen by its own _color from the data, not by the
    /// calling strip. A locked one sets that colour's key to -5 and, unless it is the first slot,
    /// steps the strip one slot left through MinesChudik, which reports the new slot back here. The
    /// chain repeats until it reaches an open slot or the first slot. Example: if red slot 2 is
    /// locked and slot 1 is open, MemberRed ends as 1.
    /// </summary>
    void TrySetNewIndexToSelectedChydik(int Index, bool Minimum)
    {
        if (ProviderValue.GetInfoOpnChidikOrNot(Index))
        {
            switch (ChydikireedSerialization.ChydikiSet.ChydikiSet[Index]._color)
            {
                case ColorBtn.red:
                    PlayerPrefs.SetInt("MemberRed", Index);
                    break;
                case ColorBtn.green:
                    PlayerPrefs.SetInt("MemberGreen", Index);
                    break;
                case ColorBtn.blue:
                    PlayerPrefs.SetInt("MemberBlue", Index);
                    break;
                case ColorBtn.yellow:
                    PlayerPrefs.SetInt("MemberYellow", Index);
                    break;
            }
        }
        else
        {
            switch (ChydikireedSerialization.ChydikiSet.ChydikiSet[Index]._color)
            {
                case ColorBtn.red:
                    PlayerPrefs.SetInt("MemberRed", -5);
                    if (!Minimum)
                    {
                        RedValueChydik.MinesChudik();
                    }
                    break;
                case ColorBtn.green:
                    PlayerPrefs.SetInt("MemberGreen", -5);
                    if (!Minimum)
                    {
                        GreenValueChydik.MinesChudik();
                    }
                    break;
                case ColorBtn.blue:
                    PlayerPrefs.SetInt("MemberBlue", -5);
                    if (!Minimum)
                    {
                        BlueValueChydik.MinesChudik();
                    }
                    break;
                case ColorBtn.yellow:
                    PlayerPrefs.SetInt("MemberYellow", -5);
                    if (!Minimum)
                    {
                        YellowValueChydik.MinesChudik();
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// Scans the colour's four indices from the lowest and selects the first open one, storing it
    /// and moving that colour's strip there; if none is open, nothing changes.
    /// </summary>
    void IfChydickClosed(int color)
    {
        switch(color)
        {
            case 1:
                for (int i = 4; i < 8; i++)
                {
                    if (ProviderValue.GetInfoOpnChidikOrNot(i))
                    {
                        PlayerPrefs.SetInt("MemberBlue", i);
                        BlueValueChydik.SetPositionToSelectedChydik(i);
                        break;
                    }
                }
                break;
            case 2:
                for (int i = 8; i < 12; i++)
                {
                    if (ProviderValue.GetInfoOpnChidikOrNot(i))
                    {
                        PlayerPrefs.SetInt("MemberGreen", i);
                        GreenValueChydik.SetPositionToSelectedChydik(i);
                        break;
                    }
                }
                break;
            case 3:
                for (int i = 12; i < 16; i++)
                {
                    if (ProviderValue.GetInfoOpnChidikOrNot(i))
                    {
                        PlayerPrefs.SetInt("MemberYellow", i);
                        YellowValueChydik.SetPositionToSelectedChydik(i);
                        break;
                    }
                }
                break;
            default:
                for(int i =0; i< 4; i++)
                {
                    if (ProviderValue.GetInfoOpnChidikOrNot(i))
                    {
                        PlayerPrefs.SetInt("MemberRed", i);
                        RedValueChydik.SetPositionToSelectedChydik(i);
                        break;
                    }
                }    
                break;
        }
    }
    /// <summary>
    /// Goal rows are hidden first so rows from a previously shown level do not remain, and only
    /// goals with a positive count are shown again. Only the first entry of the task file is read,
    /// while the turn count, energy cost and level label are always set.
    /// </summary>
    void ReedTask()
    {
        AllSetActiveFalse();
        TaskrReedSerialization.LoadFile(PlayerPrefs.GetString("LevelToLoad"));
        TaskSerialized reed_task = TaskrReedSerialization.TaskSet.TaskSet[0];
        if(reed_task._toKillEnemy > 0)
        {
            EnemyKill.SetActive(true);
            NEnemyCountKill.text = reed_task._toKillEnemy.ToString();
        }
        if(reed_task._ColR > 0)
        {
            CollRed.SetActive(true);
            NcolRed.text = reed_task._ColR.ToString();
        }
        if(reed_task._ColG >0)
        {
            CollGreen.SetActive(true);
            NcolGreen.text = reed_task._ColG.ToString();
        }
        if(reed_task._ColB>0)
        {
            CollBlue.SetActive(true);
            NcolBlue.text = reed_task._ColB.ToString();
        }
        if(reed_task._ColY>0)
        {
            CollYellow.SetActive(true);
            NcolYellow.text = reed_task._ColY.ToString();
        }
        if(reed_task._ColC>0)
        {
            CollCrystal.SetActive(true);
            NcolCrystal.text = reed_task._ColC.ToString();
        }
        if(reed_task._ColBb > 0)
        {
            CollBedFruit.SetActive(true);
            NcolBedFruit.text = reed_task._ColBb.ToString();
        }
        turns.text = reed_task._Step.ToString();

        // The localized prefix under AtName78 is followed directly by the stored level string.
        NameLevel.text = LocalizationReedSerialization.GetNeedTextToUI("AtName78") + PlayerPrefs.GetString("LevelToLoad");
        CountEnergy.text = reed_task._costEner.ToString();
    }
    void AllSetActiveFalse()
    {
        EnemyKill.SetActive(false);
        CollRed.SetActive(false);
        CollGreen.SetActive(false);
        CollBlue.SetActive(false);
        CollYellow.SetActive(false);
        CollCrystal.SetActive(false);
        CollBedFruit.SetActive(false);
    }

    /// <summary>
    /// Relies on ReedTask having loaded this level's task, since the cost and location come from
    /// TaskSet[0].
    /// </summary>
    public void StartLevel()
    {
        int GetPotrebenie = TaskrReedSerialization.TaskSet.TaskSet[0]._costEner;
        if (ProviderValue.GetEnergy() >= GetPotrebenie)
        {
            // Level "1" goes through ComicsScene with TrainLevel queued. int.Parse throws if the
            // stored name is not a number.
            if (int.Parse(PlayerPrefs.GetString("LevelToLoad")) == 1)
            {
                ProviderValue.LevelToLoad = "TrainLevel";
                SceneManager.LoadScene("ComicsScene");

            }
            else
            {
                // The location picks the scene name that Loader later reads from
                // ProviderValue.LevelToLoad; a location not listed leaves the previous value in
                // place.
                switch (TaskrReedSerialization.TaskSet.TaskSet[0]._typeLocation)
                {
                    case LocationType.Meadow:
                        ProviderValue.LevelToLoad = "t1";
                        break;
                    case LocationType.Snow:
                        ProviderValue.LevelToLoad = "t2";
                        break;

                    case LocationType.Island:
                        ProviderValue.LevelToLoad = "t3";
                        break;

                    case LocationType.Desert:
                        ProviderValue.LevelToLoad = "t4";
                        break;
                    case LocationType.Cave:
                        ProviderValue.LevelToLoad = "t5";
                        break;
                    case LocationType.TrainLocation:
                        ProviderValue.LevelToLoad = "TrainLevel";
                        break;
                }
                // The map's vertical scroll is saved in ProviderValue.Scroll before the scene
                // changes.
                ProviderValue.Scroll = mapControl.verticalScroll.value;
                SceneManager.LoadScene("LoadLevel");
            }
        }
        else
        {
            // With too little energy, the energy shop found on the main camera or its parents is
            // opened and the panel is closed.
            Camera.main.GetComponentInParent<ShopManager>().CallEnergyShop();
            HidePanel();
        }
    }
}

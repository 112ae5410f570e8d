/*
 * Shows a stats panel for one of 16 creatures and handles upgrading it. Start loads the serialized
 * data, locks or unlocks each slot from ProviderValue, and fills Chydiki with per-level stats from
 * GameLogicprovider. ShowChydikStat fills the panel for an unlocked index: sprites are picked by
 * colour and bomb type, damage comes from the inspector lists, and costs come from one of three
 * CostUp tables. It also caches the index and costs that the upgrade methods use. Upgread either
 * levels up directly, pays with resources, or opens a panel quoting a crystal price, which
 * UpgreadForAlterCost then parses back from its text fields.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class HouseInfoChudik : MonoBehaviour {

    public GameObject PanelForStat;
    public Text NameChydik;
    public Text DamageChydik;
    public Image ChudikBomb;
    public Image FruitChudik;
    public Text ChydikLvl;
    public Slider ChydikLvlSlider;
    public Sprite[] BombRed = new Sprite[4];
    public Sprite[] BombGreen = new Sprite[4];
    public Sprite[] BombBlue = new Sprite[4];
    public Sprite[] BombYellow = new Sprite[4];
    /// <summary>
    /// One slot per creature, indexed by the same creature index used for Chydiki, AllChydikiSprite
    /// and the collider names in HouseLvlController.
    /// </summary>
    public ChydikInThree[] chydikiInThree = new ChydikInThree[16];  
    public Sprite redFruit;
    public Sprite greenFruit;
    public Sprite blueFruit;
    public Sprite yellowFruit;
    public Image Iimage;
    public Sprite Ired;
    public Sprite Igreen;
    public Sprite Iblue;
    public Sprite Iyellow;
    public Image BgSliderImg;
    public Sprite BgSliderRed;
    public Sprite BgSliderGreen;
    public Sprite BgSliderBlue;
    public Sprite BgSliderYellow;
    public GameObject ImageCrystal;
    /// <summary>
    /// All five slider buttons get the same colour sprite in ShowChydikStat.
    /// </summary>
    public Image[] BtnInSlider = new Image[5];
    public Image GardientImage;
    public Sprite GardientRed;
    public Sprite GardientGreen;
    public Sprite GardientBlue;
    public Sprite GardientYellow;
    public Sprite RedSliderBtn;
    public Sprite GreenSliderBtn;
    public Sprite BlueSliderBtn;
    public Sprite YellowSliderBtn;
    /// <summary>
    /// Panel portrait for each creature, looked up by creature index.
    /// </summary>
    public Sprite[] AllChydikiSprite = new Sprite[16];
    public Image ChydikInPanelImg;

    Vector3 PosMemberIndex = new Vector3();
    
    public Text CostRes1toUpgread;
    public Text CostRes2toUpgread;
    /// <summary>
    /// Costs cached by ShowChydikStat for the shown creature's current level; Upgread reads them,
    /// so the panel must have been shown first.
    /// </summary>
    int CostRes1;
    int CostRes2;
    /// <summary>
    /// Set only when ShowChydikStat opens the panel for an unlocked slot; every upgrade path levels
    /// up this index.
    /// </summary>
    private int MemberIndexChydika;
    private List<ChydikiSerialized> Chydiki = new List<ChydikiSerialized>();
    /// <summary>
    /// Damage tables indexed by level - 1. RombBomb reads CubeBombDmg and ColorCubeBomb reads
    /// ColorBombDmg.
    /// </summary>
    public List<int> HorAndVertBombDmg = new List<int>();
    public List<int> CubeBombDmg = new List<int>();
    public List<int> ColorBombDmg = new List<int>();
    /// <summary>
    /// Replaced in Start by the ResourVisabler on this same object, so the inspector value is not
    /// kept.
    /// </summary>
    public ResourVisabler Rv;
    public GameObject PanelUppChydik;
    public Text textRes1Up;
    public Text textRes2Up;
    public Text textResCUp;
    public Text ChudikInfoText;
    /// <summary>
    /// Horizontal and vertical bombs share this table; getCost picks among the three.
    /// </summary>
    public CostUp VertiCalAndHorizontalCostUp;
    public CostUp RombCostUp;
    public CostUp ColorCostUp;
     
    // Use this for initialization
    void Start () {
        Rv = GetComponent<ResourVisabler>();
        // The file must be loaded before Calculate reads ChydikireedSerialization.ChydikiSet.
        ChydikireedSerialization.LoadFile("ChydikiData");
        SetVisibleAfterStartAndReed();
        Calculate();

    }
    /// <summary>
    /// Reads one unlock flag per index from 0 to 15; chydikiInThree needs all 16 entries assigned,
    /// or Show throws on a null slot.
    /// </summary>
    void SetVisibleAfterStartAndReed()
    {
        for (int k = 0; k < 16; k++)
        {
            if (ProviderValue.GetInfoOpnChidikOrNot(k))
            {
                chydikiInThree[k].Show(true);
            }
            else
            {
                chydikiInThree[k].Show(false);
            }
               
        }

    }

    /// <summary>
    /// Replaces each of the first 16 entries with GameLogicprovider's stats for that index; a
    /// loaded list shorter than 16 throws.
    /// </summary>
    void Calculate()
    {
        Chydiki = ChydikireedSerialization.ChydikiSet.ChydikiSet;
       
        for (int i = 0; i < 16; i++)
        {           
            Chydiki[i] = GameLogicprovider.GetChydikStatForlevel(Chydiki[i],i);            
        }
      

    }

    /// <summary>
    /// Runs the same pass as Calculate after a level change, so Chydiki holds the new level before
    /// the panel is redrawn and the animation reads it.
    /// </summary>
    void Recalculate()
    {
        Chydiki = ChydikireedSerialization.ChydikiSet.ChydikiSet;

        for (int i = 0; i < 16; i++)
        {
            Chydiki[i] = GameLogicprovider.GetChydikStatForlevel(Chydiki[i], i);
      
        }


    }


    /// <summary>
    /// A locked slot leaves the panel closed and keeps the previously cached index and costs;
    /// HouseLvlController checks PanelForStat.activeSelf to learn which happened.
    /// </summary>
    public void ShowChydikStat(int index)
    {
        if (chydikiInThree[index].IisActive)
        {
            ChudikInfoText.text = ChudikiLocalizationReedSerialization.GetTextTiChudikiInfo(index);
            MemberIndexChydika = index;
            PanelForStat.SetActive(true);
            ChydikInPanelImg.sprite = AllChydikiSprite[index];
            ChydikiSerialized val = Chydiki[index];
            ColorBtn myColor = val._color;
            NameChydik.text = val._name;
            ChydikLvl.text = val._lvl.ToString();
            ChydikLvlSlider.value = val._lvl;       
            // Damage is looked up at level - 1, so a level of 0 would throw here.
            DamageChydik.text = ReturnDmgForChudik(val._bomb, val._lvl).ToString();
            FruitChudik.sprite = Fuit(myColor);
            ChudikBomb.sprite = Bomb(myColor, val._bomb);
            Iimage.sprite = IImage(myColor);
            BgSliderImg.sprite = BgSlider(myColor);
            GardientImage.sprite = Gardient(myColor);
            Sprite btnSprite = BtnForSlider(myColor);
            foreach (var item in BtnInSlider)
            {
                item.sprite = btnSprite;
            }
            SetColors(myColor);
            // Cost tables are indexed by the current level directly, not by level - 1 as the
            // damage lists are, so a level equal to the table length throws.
            CostUp costUp = getCost(val._bomb);
            CostRes1 = costUp.GetCostR1(val._lvl);
            CostRes2 = costUp.GetCostR2(val._lvl);


            // The crystal icon shows while the upgrade is not affordable with resources alone.
            if (ProviderValue.GetRes1() < CostRes1 || ProviderValue.GetRes2() < CostRes2)
            {
                ImageCrystal.SetActive(true);
            }
            else
            {
                ImageCrystal.SetActive(false);
            }
            CostRes1toUpgread.text = CostRes1.ToString();
            CostRes2toUpgread.text = CostRes2.ToString();
        }
    }

    /// <summary>
    /// ColorCubeBomb maps to ColorCostUp and RombBomb to RombCostUp; any other bomb type,
    /// horizontal or vertical, falls through to the shared table.
    /// </summary>
    private CostUp getCost(TypeBomb bomb)
    {
        if (bomb == TypeBomb.ColorCubeBomb)
        {
            return ColorCostUp;
        }
        else if(bomb == TypeBomb.RombBomb)
        {
            return RombCostUp;
        }
       return VertiCalAndHorizontalCostUp;
    }

    /// <summary>
    /// Uses MemberIndexChydika and the cached costs from the last ShowChydikStat call.
    /// </summary>
    public void Upgread()
    {
            // While TutorialsManager.isShown is true the level-up charges nothing and skips
            // Rv.ResetValue.
            if (TutorialsManager.isShown)
            {
                ProviderValue.UpLvlChydik(MemberIndexChydika);               
                Recalculate();
                ShowChydikStat(MemberIndexChydika);
                PlayUpgreadAnim();
            }
            else
            {
                // Resources are deducted before the level-up, so the recalculated panel shows the
                // next level's costs against the reduced stock.
                if (ProviderValue.GetRes1() >= CostRes1 && ProviderValue.GetRes2() >= CostRes2)
                {

                    ProviderValue.MinesRes1(CostRes1);
                    ProviderValue.MinesRes2(CostRes2);
                    ProviderValue.UpLvlChydik(MemberIndexChydika);
                    Recalculate();
                    ShowChydikStat(MemberIndexChydika);
                    // Refreshes the on-screen counters after the deduction.
                    Rv.ResetValue();
                    PlayUpgreadAnim();
                }
                else
                {
                    // The quote is one crystal per 25 missing Res1 plus one per 5 missing Res2,
                    // plus one. Worked example: missing 60 Res1 and 7 Res2 gives 60 / 25 = 2 and 7
                    // / 5 = 1 in integer arithmetic, so the quote is 2 + 1 + 1 = 4.
                    int crystalCost = 0;
                    if (ProviderValue.GetRes1() < CostRes1)
                    {
                        int shortfall = CostRes1 - ProviderValue.GetRes1();
                        shortfall = Mathf.CeilToInt(shortfall / 25);
                        crystalCost += shortfall;
                        // These texts hold the amounts that will actually be spent: the player's
                        // whole stock when short, otherwise the full cost. UpgreadForAlterCost
                        // parses them back.
                        textRes1Up.text = ProviderValue.GetRes1().ToString();
                    }
                    else
                    {
                        textRes1Up.text = CostRes1.ToString();
                    }
                    if (ProviderValue.GetRes2() < CostRes2)
                    {
                        int shortfall = CostRes2 - ProviderValue.GetRes2();
                        shortfall = Mathf.CeilToInt(shortfall / 5);
                        crystalCost += shortfall;
                        textRes2Up.text = ProviderValue.GetRes2().ToString();
                    }
                    else
                    {
                        textRes2Up.text = CostRes2.ToString();
                    }


                    // The added crystal makes every quote at least 1; for example, 24 missing Res1
                    // gives 24 / 25 = 0, so the quote is 1.
                    crystalCost++;
                    textResCUp.text = crystalCost.ToString();
                    PanelUppChydik.SetActive(true);
                }
            }
        
    }

    /// <summary>
    /// Charges the amounts left in the three texts by Upgread's quote branch rather than re-reading
    /// the cached costs.
    /// </summary>
    public void UpgreadForAlterCost()
    {
        // int.Parse throws if these texts hold anything but whole numbers, so this relies on
        // Upgread having written them first.
        int Addres1 = int.Parse(textRes1Up.text);
        int Addres2 = int.Parse(textRes2Up.text);
        int AddresC = int.Parse(textResCUp.text);

        if (ProviderValue.GetCryst() >= AddresC)
        {

            ProviderValue.MinesRes1(Addres1);
            ProviderValue.MinesRes2(Addres2);
            ProviderValue.MinesCrist(AddresC);
            PanelUppChydik.SetActive(false);
            ProviderValue.UpLvlChydik(MemberIndexChydika);
            Rv.ResetValue();
            Recalculate();
            ShowChydikStat(MemberIndexChydika);        
            PlayUpgreadAnim();
        }
        else
        {
            // Without enough crystals nothing is charged, the quote panel stays open, and the
            // ShopManager found on this object or a parent opens its crystal shop.
            GetComponentInParent<ShopManager>().CallCrystalShop();
        }
    }
    /// <summary>
    /// Closes the quote panel as well, so neither panel is left open on its own.
    /// </summary>
    public void HideChydikStat()
    {
        PanelUppChydik.SetActive(false);
        PanelForStat.SetActive(false);
    }



    /// <summary>
    /// A colour outside the four cases leaves the name text with its previous colour.
    /// </summary>
    private void SetColors(ColorBtn _color)
    {
            if(_color == ColorBtn.red)
            {
                NameChydik.color = Color.red;
            }
            if (_color == ColorBtn.green)
            {
                NameChydik.color = Color.green;
            }
            if (_color == ColorBtn.blue)
            {
                NameChydik.color = Color.blue;
            }
            if (_color == ColorBtn.yellow)
            {
                NameChydik.color = Color.yellow;
            }
    }

    /// <summary>
    /// This helper and the four sprite helpers below return null for a colour outside red, green,
    /// blue and yellow, which leaves the target Image with no sprite.
    /// </summary>
    private Sprite BtnForSlider(ColorBtn _color)
    {
        if (_color == ColorBtn.red)
        {
            return RedSliderBtn;
        }
        if (_color == ColorBtn.green)
        {
            return GreenSliderBtn;
        }
        if (_color == ColorBtn.blue)
        {
            return BlueSliderBtn;
        }
        if (_color == ColorBtn.yellow)
        {
            return YellowSliderBtn;
        }
        return null;
    }

    private Sprite Gardient(ColorBtn _color)
    {
        if (_color == ColorBtn.red)
        {
            return GardientRed;
        }
        if (_color == ColorBtn.green)
        {
            return GardientGreen;
        }
        if (_color == ColorBtn.blue)
        {
            return GardientBlue;
        }
        if (_color == ColorBtn.yellow)
        {
            return GardientYellow;
        }
        return null;
    }

    private Sprite Fuit(ColorBtn _color)
    {
        if (_color == ColorBtn.red)
        {
            return redFruit;
        }
        if (_color == ColorBtn.green)
        {
            return greenFruit;
        }
        if (_color == ColorBtn.blue)
        {
            return blueFruit;

        }
        if (_color == ColorBtn.yellow)
        {
            return yellowFruit;
        }
        return null;
    }

    private Sprite IImage(ColorBtn _color)
    {
        if (_color == ColorBtn.red)
        {
            return Ired;

        }
        if (_color == ColorBtn.green)
        {
            return Igreen;

        }
        if (_color == ColorBtn.blue)
        {
            return Iblue;
        }
        if (_color == ColorBtn.yellow)
        {
            return Iyellow;
        }
        return null;
    }

    private Sprite BgSlider(ColorBtn _color)
    {
        if (_color == ColorBtn.red)
        {
            return BgSliderRed;

        }
        if (_color == ColorBtn.green)
        {
            return BgSliderGreen;

        }
        if (_color == ColorBtn.blue)
        {
            return BgSliderBlue;

        }
        if (_color == ColorBtn.yellow)
        {
            return BgSliderYellow;
        }
        return null;
    }

    /// <summary>
    /// Within each colour array, index 0 is horizontal, 1 vertical, 2 colour cube and 3 romb; any
    /// unmatched pair returns null.
    /// </summary>
    private Sprite Bomb(ColorBtn _color, TypeBomb _bomb)
    {

        if (_color == ColorBtn.red)
        {
            if (_bomb == TypeBomb.HorizontalBomb)
            {
                return BombRed[0];
            }
            if (_bomb == TypeBomb.VerticalBomb)
            {
                return BombRed[1];
            }
            if (_bomb == TypeBomb.ColorCubeBomb)
            {
                return BombRed[2];
            }
            if (_bomb == TypeBomb.RombBomb)
            {
                return BombRed[3];
            }
        }
        if (_color == ColorBtn.green)
        {
            if (_bomb == TypeBomb.HorizontalBomb)
            {
                return BombGreen[0];
            }
            if (_bomb == TypeBomb.VerticalBomb)
            {
                return BombGreen[1];
            }
            if (_bomb == TypeBomb.ColorCubeBomb)
            {
                return BombGreen[2];
            }
            if (_bomb == TypeBomb.RombBomb)
            {
                return BombGreen[3];
            }
        }
        if (_color == ColorBtn.blue)
        {
            if (_bomb == TypeBomb.HorizontalBomb)
            {
                return BombBlue[0];
            }
            if (_bomb == TypeBomb.VerticalBomb)
            {
                return BombBlue[1];
            }
            if (_bomb == TypeBomb.ColorCubeBomb)
            {
                return BombBlue[2];
            }
            if (_bomb == TypeBomb.RombBomb)
            {
                return BombBlue[3];
            }
        }
        if (_color == ColorBtn.yellow)
        {
            if (_bomb == TypeBomb.HorizontalBomb)
            {
                return BombYellow[0];
            }
            if (_bomb == TypeBomb.VerticalBomb)
            {
                return BombYellow[1];
            }
            if (_bomb == TypeBomb.ColorCubeBomb)
            {
                return BombYellow[2];
            }
            if (_bomb == TypeBomb.RombBomb)
            {
                return BombYellow[3];
            }
        }
        return null;
    }

    /// <summary>
    /// Level is 1-based. Worked example: a vertical bomb at level 3 reads HorAndVertBombDmg[2]. Any
    /// other bomb type returns 0.
    /// </summary>
    public int ReturnDmgForChudik(TypeBomb myBomb, int level)
    {
        if (myBomb == TypeBomb.HorizontalBomb || myBomb == TypeBomb.VerticalBomb)
        {
            return HorAndVertBombDmg[level-1];
        }
        if (myBomb == TypeBomb.ColorCubeBomb)
        {
            return ColorBombDmg[level-1];
        }
        if (myBomb == TypeBomb.RombBomb)
        {
            return CubeBombDmg[level-1];
        }
        return 0;
    }

    /// <summary>
    /// Returns how much damage the last level added; the level must be at least 2, since level 1
    /// would read index -1 and throw.
    /// </summary>
    int DamageUpForLevel(TypeBomb myBomb, int level)
    {
        int dmg = 0;
        if (myBomb == TypeBomb.HorizontalBomb || myBomb == TypeBomb.VerticalBomb)
        {
            // Worked example: with a table of 10, 15, 22 and level 3, the gain is 22 - 15 = 7.
            dmg = HorAndVertBombDmg[level- 1] - HorAndVertBombDmg[level - 2];
        }
        else if (myBomb == TypeBomb.ColorCubeBomb)
        {
            dmg = ColorBombDmg[level - 1] - ColorBombDmg[level - 2]; ;
        }
        else if (myBomb == TypeBomb.RombBomb)
        {
            dmg = CubeBombDmg[level - 1] - CubeBombDmg[level - 2];
        }
        else
            return 0;
        return dmg;
    }

    /// <summary>
    /// True at levels 5, 10, 15 and so on, and also at 0.
    /// </summary>
    bool NewBombRadius(int currLevel)
    {
        if ((currLevel%5) == 0)
            return true;
        return false;
    }
    
    /// <summary>
    /// Loads the UpgreadChudikAnim prefab from Resources and places it under the object tagged
    /// HousePanel; FindWithTag returns null if no such object is active, and SetParent then throws.
    /// </summary>
    public void PlayUpgreadAnim()
    {        
            GameObject canvasGo = GameObject.FindWithTag("HousePanel");
            GameObject Anim = (GameObject)Instantiate(Resources.Load("UpgreadChudikAnim"), Vector3.zero, Quaternion.identity);
            // Passing false keeps the prefab's local layout instead of its world position under
            // the canvas.
            Anim.transform.SetParent(canvasGo.transform, false);
            Animator AnimA = Anim.GetComponent<Animator>();
            Text DmgUpAnimText = Anim.transform.Find("DmgUpgreadText").gameObject.GetComponent<Text>();
            // Reads the already-upgraded level, so callers must run Recalculate before this
            // method, as all three upgrade paths do.
            ChydikiSerialized val = Chydiki[MemberIndexChydika];         
            DmgUpAnimText.text = "+" + DamageUpForLevel(val._bomb, val._lvl).ToString();
            // On every fifth level the BombRadius trigger is set in addition to Upgread.
            if (NewBombRadius(val._lvl))
            {
                AnimA.SetTrigger("BombRadius");
            }
                        
            AnimA.SetTrigger("Upgread");
    }
}

/*
 * Drives an info overlay with four colour slots (red, green, blue, yellow) and a separate bed
 * slot. Callers first mark a colour active with SetActivePanelForColor and fill its name, damage,
 * level and bomb sprite with SetValueForColorPanel. ValueForBomb stores the maximum and current
 * count for each slot. ShowBombFill then previews a row of buttons by adding the row's distinct
 * buttons of each colour to the current counts. SetVareblesFill turns these totals into shown or
 * hidden bomb panels and fill bars. The whole overlay starts hidden, and ShowChydikiInfo toggles
 * it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class InfoPanelGameField : MonoBehaviour {

    public GameProcessController GameControl;

    public GameObject AllPAnelTogeather;

    public GameObject RedPanel;
    public GameObject GreenPanel;
    public GameObject BluePanel;
    public GameObject YellowPanel;

    public Image RedBombImage;
    public Image GreenBombImage;
    public Image BlueBombImage;
    public Image YellowBombImage;

    public Text RedName;
    public Text GreenName;
    public Text BlueName;
    public Text YellowName;

    public Text RedDmg;
    public Text GreenDmg;
    public Text BlueDmg;
    public Text YellowDmg;

    public Text RedLvl;
    public Text GreenLvl;
    public Text BlueLvl;
    public Text YellowLvl;


    public GameObject RedBombPanel;
    public GameObject GreenBombPanel;
    public GameObject BlueBombPanel;
    public GameObject YellowBombPanel;

    public Image RedBombObject;
    public Image GreenBombObject;
    public Image BlueBombObject;
    public Image YellowBombObject;

    public Image FillRed;
    public Image FillGreen;
    public Image FillBlue;
    public Image FillYellow;

    public GameObject BedBombPanel;
    public Image FillBed;

    /// <summary>
    /// Capacity for each slot, used as the divisor for fillAmount. Only ValueForBomb sets these.
    /// </summary>
    private int MaxToRed;
    private int MaxToGreen;
    private int MaxToBlue;
    private int MaxToYellow;

    /// <summary>
    /// Counts before any preview. ResetValue puts the Temp counts back to these values.
    /// </summary>
    private int CurrToRed;
    private int CurrToGreen;
    private int CurrToBlue;
    private int CurrToYellow;

    /// <summary>
    /// Current count plus the matching buttons from the preview row, which is the value the fill
    /// bar shows.
    /// </summary>
    private int TempRed;
    private int TempGreen;
    private int TempBlue;
    private int TempYellow;


    private int MaxToBed;
    private int CurrToBed;
    private int TempBed;

    /// <summary>
    /// SetActivePanelForColor sets these to true and nothing here clears them. A colour's bomb
    /// panel can appear only while its flag is set.
    /// </summary>
    bool ActiveRed, ActiveGreen, ActiveBlue, ActiveYellow;
    /// <summary>
    /// Tracks whether AllPAnelTogeather is visible. It starts false to match Start hiding the
    /// overlay.
    /// </summary>
    bool Show;

    // Use this for initialization
    void Start () {
        // The overlay is hidden while Show is still false, so the first ShowChydikiInfo call opens
        // it.
        AllPAnelTogeather.SetActive(false);
    }



    /// <summary>
    /// Any colour other than these four, such as blackBed, leaves both the panels and the flags
    /// unchanged.
    /// </summary>
    public void SetActivePanelForColor(ColorBtn _color)
    {
        if (_color == ColorBtn.red)
        {
            RedPanel.SetActive(true);
            ActiveRed = true;
        }
        else if (_color == ColorBtn.green)
        {
            GreenPanel.SetActive(true);
            ActiveGreen = true;
        }
        else if (_color == ColorBtn.blue)
        {
            BluePanel.SetActive(true);
            ActiveBlue = true;
        }
        else if (_color == ColorBtn.yellow)
        {
            YellowPanel.SetActive(true);
            ActiveYellow = true;
        }
    }

    public void SetValueForColorPanel(ColorBtn _color, string NameChydik, int DmgChydik, TypeBomb _bomb, int _lvl)
    {
        // This temporary ButtonInf carries only the bomb type, which NeedSpriteForBtn uses to pick
        // the colour bomb sprite.
        ButtonInf _selectedBtn = new ButtonInf();
        _selectedBtn.selectedBombType = _bomb;

        if (_color == ColorBtn.red)
        {
            RedName.text = NameChydik;
            RedDmg.text = "" + DmgChydik;
            RedBombImage.sprite = GameControl.NeedSpriteForBtn(StateBtn.colorBomb, _color, _selectedBtn);
            // The bomb object reuses the sprite just picked, so both images show the same bomb.
            RedBombObject.sprite = RedBombImage.sprite;
            RedLvl.text = "" + _lvl;
        }
        else if (_color == ColorBtn.green)
        {
            GreenName.text = NameChydik;
            GreenDmg.text = "" + DmgChydik;
            GreenBombImage.sprite = GameControl.NeedSpriteForBtn(StateBtn.colorBomb, _color, _selectedBtn);
            GreenBombObject.sprite = GreenBombImage.sprite;
            GreenLvl.text = "" + _lvl;
        }
        else if (_color == ColorBtn.blue)
        {
            BlueName.text = NameChydik;
            BlueDmg.text = "" + DmgChydik;
            BlueBombImage.sprite = GameControl.NeedSpriteForBtn(StateBtn.colorBomb, _color, _selectedBtn);
            BlueBombObject.sprite = BlueBombImage.sprite;
            BlueLvl.text = "" + _lvl;
        }
        else if (_color == ColorBtn.yellow)
        {
            YellowName.text = NameChydik;
            YellowDmg.text = "" + DmgChydik;
            YellowBombImage.sprite = GameControl.NeedSpriteForBtn(StateBtn.colorBomb, _color, _selectedBtn);
            YellowBombObject.sprite = YellowBombImage.sprite;
            YellowLvl.text = "" + _lvl;
        }
    }

    public void ShowChydikiInfo()
    {
        Show = !Show;
        AllPAnelTogeather.SetActive(Show);
    }

    /// <summary>
    /// Parameters come as the maximums for red, green, blue and yellow, then their current counts,
    /// then current and then maximum for bed. Temp copies the current values, so this call ends
    /// with every bomb panel hidden.
    /// </summary>
    public void ValueForBomb(int MR, int MG, int MB, int MY, int CR, int CG, int CB, int CY, int CBB, int MBB)
    {
        MaxToRed = MR;
        MaxToGreen = MG;
        MaxToBlue = MB;
        MaxToYellow = MY;
        CurrToRed = CR;
        CurrToGreen = CG;
        CurrToBlue = CB;
        CurrToYellow = CY;

        TempRed = CR;
        TempGreen = CG;
        TempBlue = CB;
        TempYellow = CY;

        MaxToBed = MBB;
        CurrToBed = CBB;
        TempBed = CBB;

        SetVareblesFill();
    }

    /// <summary>
    /// Each call starts again from the stored current counts, so previews never add up across
    /// calls. For example, max 10, current 4 and three distinct red buttons give TempRed 7 and a
    /// red fill of 0.7. ValueForBomb must run first to set those counts.
    /// </summary>
    public void ShowBombFill(List<ButtonInf> MainRow)
    {
        ResetValue();
        // Distinct uses ButtonInf's default equality, so an entry listed more than once in the row
        // counts once. Null entries are skipped below.
        List<ButtonInf> TempFilerForSimmilarItem = MainRow.Distinct().ToList();

        foreach (ButtonInf _btn in TempFilerForSimmilarItem)
        {
            if (_btn != null)
            {
                if (_btn.selectedColor == ColorBtn.red)
                {
                    TempRed++;
                }
                else if (_btn.selectedColor == ColorBtn.green)
                {
                    TempGreen++;
                }
                else if (_btn.selectedColor == ColorBtn.blue)
                {
                    TempBlue++;
                }
                else if (_btn.selectedColor == ColorBtn.yellow)
                {
                    TempYellow++;
                }
                else if (_btn.selectedColor == ColorBtn.blackBed)
                {
                    TempBed++;
                }
            }
        }
        SetVareblesFill();
    }

    void ResetValue()
    {
        TempRed = CurrToRed;
        TempBlue = CurrToBlue;
        TempGreen = CurrToGreen;
        TempYellow = CurrToYellow;
        TempBed = CurrToBed;
    }

    /// <summary>
    /// Temp never drops below Curr, so each test is true exactly when the preview added at least
    /// one button. A colour panel also needs its Active flag, while the bed panel has none. Fill is
    /// Temp divided by Max, computed as 1.0f / Max * Temp.
    /// </summary>
    void SetVareblesFill()
    {
        if (TempRed > CurrToRed)
        {
            RedBombPanel.SetActive(ActiveRed);
            FillRed.fillAmount = 1.0f / MaxToRed * TempRed;
        }
        else
        {
            RedBombPanel.SetActive(false);
        }

        if (TempGreen != CurrToGreen)
        {
            GreenBombPanel.SetActive(ActiveGreen);
            FillGreen.fillAmount = 1.0f / MaxToGreen * TempGreen;
        }
        else
        {
            GreenBombPanel.SetActive(false);
        }

        if (TempBlue > CurrToBlue)
        {
            BlueBombPanel.SetActive(ActiveBlue);
            FillBlue.fillAmount = 1.0f / MaxToBlue * TempBlue;
        }
        else
        {
            BlueBombPanel.SetActive(false);
        }

        if (TempYellow > CurrToYellow)
        {
            YellowBombPanel.SetActive(ActiveYellow);
            FillYellow.fillAmount = 1.0f / MaxToYellow * TempYellow;
        }
        else
        {
            YellowBombPanel.SetActive(false);
        }

        if (TempBed > CurrToBed)
        {
            BedBombPanel.SetActive(true);
            FillBed.fillAmount = 1.0f / MaxToBed * TempBed;
        }
        else
        {
            BedBombPanel.SetActive(false);
        }

    }

    /// <summary>
    /// Hides all five bomb panels but keeps the stored counts, so the next ShowBombFill can show
    /// them again.
    /// </summary>
    public void DisableBombPanel()
    {

        RedBombPanel.SetActive(false);
        GreenBombPanel.SetActive(false);
        BlueBombPanel.SetActive(false);
        YellowBombPanel.SetActive(false);
        BedBombPanel.SetActive(false);
    }

}

/*
 * Restores the map's last scroll position, then keeps only a window of three neighbouring map
 * fragments active as the vertical scrollbar moves through fourteen equal bands. ShowPrestartmenu
 * saves the scroll value to ProviderValue.Scroll and opens the PrestartMenu on the same object
 * when the level is unlocked; the hide and start methods forward to that menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

// Класс отвечающий за отоброжения виджетов на карте
public class NewMapController : MonoBehaviour 
{
    // Подключаем скрол-ректу с игрой и ручку с кодом
    public ScrollRect myScrollrect;
    public Scrollbar verticalScroll;
    /// <summary>
    /// SetEnabledPartMap refers to fragment indices 0 to 13; every element must be non-null, since
    /// each one is toggled.
    /// </summary>
    public GameObject[] ScrollVievObj = new GameObject[0];

    // диапозоны для выключения частей карты
    readonly float OnePosScroll = 1f / 14f;
    readonly float Pos2 = 2f / 14f;
    readonly float Pos3 = 3f / 14f;
    readonly float Pos4 = 4f / 14f;
    readonly float Pos5 = 5f / 14f;
    readonly float Pos6 = 6f / 14f;
    readonly float Pos7 = 7f / 14f;
    readonly float Pos8 = 8f / 14f;
    readonly float Pos9 = 9f / 14f;
    readonly float Pos10 = 10f / 14f;
    readonly float Pos11 = 11f / 14f;
    readonly float Pos12 = 12f / 14f;
    readonly float Pos13 = 13f / 14f;

    /// <summary>
    /// Taken in Start from this object, so the click, hide and start handlers need Start to have
    /// run.
    /// </summary>
    private PrestartMenu startMenu;

    // Является ли откртая панель с навигацией по уровнею
    private bool ShowPreStartMenu = false;

	void Start ()
    {
        startMenu = this.GetComponent<PrestartMenu>();
        // A nonzero saved value is restored; zero means nothing was saved, so the bar is set to 0.
        if(ProviderValue.Scroll != 0)
        { 
            myScrollrect.verticalScrollbar.value = ProviderValue.Scroll;
        }
        else
        {
            ProviderValue.Scroll = 0;
            myScrollrect.verticalScrollbar.value = 0;
        }
        // Applies the fragment window for the restored value; at exactly 0 or 1 the handler
        // toggles nothing, so fragments keep their scene state.
        ScrollWalueChanged();
    }

    // слушатель события движения камеры 
    public void ScrollWalueChanged()
    {
        float pos = verticalScroll.value;
        if(pos > 0 && pos < 1)
        {
            SetEnabledPartMap(pos);
        }
    }

    // обработчик клика по кнопке
    public void ShowPrestartmenu(Button cliker)
    {
        ProviderValue.Scroll = verticalScroll.value;
        string btnName = cliker.gameObject.name;
        // Button names must parse as integers, or int.Parse throws; with opened level 12, button
        // "12" opens the menu and "13" does not.
        if(int.Parse(btnName) <= ProviderValue.GetOpnLvl())
        {
            startMenu.ShowPreStartMenuAndSetLevel(btnName);
        }
        // These five names open the menu whatever the opened level is.
        if(btnName == "500" || btnName == "501" || btnName == "502" || btnName == "503" || btnName == "504")
        {
            startMenu.ShowPreStartMenuAndSetLevel(btnName);
        }
    }

    public void HidePrestartPanel()
    {
        startMenu.HidePanel();
    }

    public void StartLevel()
    {
        startMenu.StartLevel();
    }

    // Заглушка для не разработанного режима обзорки дома
    public void LoadHouseVievLevel()
    {
        if(!ShowPreStartMenu)
        {
            // The target is stored in ProviderValue.LevelToLoad before switching to the LoadLevel
            // scene.
            ProviderValue.LevelToLoad = "House";
            SceneManager.LoadScene("LoadLevel");
        }
    }

    #region методы для включени отключения частей карты
    /// <summary>
    /// Example: 0.3 × 14 = 4.2 lies between Pos4 and Pos5, activating fragments 3, 4 and 5.
    /// Comparisons are strict, so a value exactly on a boundary, or above 13/14, matches no branch
    /// and changes nothing.
    /// </summary>
    private void SetEnabledPartMap(float posScroll)
    {
        if(posScroll < OnePosScroll)
        {
            ActiveAndDisableMapFragment(0, 0, 1);
        }
        else if(posScroll > OnePosScroll && posScroll < Pos2)
        {
            ActiveAndDisableMapFragment(0, 1, 2);
        }
        else if(posScroll > Pos2 && posScroll < Pos3)
        {
            ActiveAndDisableMapFragment(1, 2, 3);
        }
        else if(posScroll > Pos3 && posScroll < Pos4)
        {
            ActiveAndDisableMapFragment(2, 3, 4);
        }
        else if(posScroll > Pos4 && posScroll < Pos5)
        {
            ActiveAndDisableMapFragment(3, 4, 5);
        }
        else if(posScroll > Pos5 && posScroll < Pos6)
        {
            ActiveAndDisableMapFragment(4, 5, 6);
        }
        else if(posScroll > Pos6 && posScroll < Pos7)
        {
            ActiveAndDisableMapFragment(5, 6, 7);
        }
        else if(posScroll > Pos7 && posScroll < Pos8)
        {
            ActiveAndDisableMapFragment(6, 7, 8);
        }
        else if(posScroll > Pos8 && posScroll < Pos9)
        {
            ActiveAndDisableMapFragment(7, 8, 9);
        }
        else if(posScroll > Pos9 && posScroll < Pos10)
        {
            ActiveAndDisableMapFragment(8, 9, 10);
        }
        else if(posScroll > Pos10 && posScroll < Pos11)
        {
            ActiveAndDisableMapFragment(9, 10, 11);
        }
        else if(posScroll > Pos11 && posScroll < Pos12)
        {
            ActiveAndDisableMapFragment(10, 11, 12);
        }
        else if(posScroll > Pos12 && posScroll < Pos13)
        {
            ActiveAndDisableMapFragment(11, 12, 13);
        }
    }

    /// <summary>
    /// Elements whose index equals one of the three parts are activated and all others deactivated;
    /// the first band passes 0 twice, so only two fragments show there.
    /// </summary>
    private void ActiveAndDisableMapFragment(int part1, int part2, int part3)
    {
        for(int i = 0; i < ScrollVievObj.Length; i++)
        {
            if(i != part1 && i != part2 && i != part3)
            {
                ScrollVievObj[i].SetActive(false);
            }
            else
            {
                ScrollVievObj[i].SetActive(true);
            }
        }
    }
    #endregion
}

/*
 * Opens and closes two groups of UI panels that are loaded lazily from Resources. The shop group
 * holds the gold, crystal and energy panels (ShopMetods). The options group holds the options,
 * language and Fb panels (OptionsPanelsMetods). Each Call method starts the Loader coroutine when
 * its panel has never been loaded, and toggles the panel otherwise. Whenever it loads or opens a
 * panel, it also closes the other two panels of its group. Loader instantiates the prefab, wires
 * its references, stores it in the matching field, opens it and refreshes the texts of every
 * loaded panel. SetFrom records where the gold shop was opened from, for analytics.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using com.adjust.sdk;


public class ShopManager : MonoBehaviour
{
    /// <summary>
    /// These fields stay null until Loader stores the instance. The if (!field) tests use Unity's
    /// object check, which is also false for destroyed objects.
    /// </summary>
    private ShopMetods GoldMetods;
    private ShopMetods CrystalMetods;
    private ShopMetods EnergyMetods;

    private OptionsPanelsMetods OptPanel;
    private OptionsPanelsMetods Langpanel;
    private OptionsPanelsMetods FbPanel;

    public GameObject LoadPanel;
    public Transform ParentShopTransform;
    public Purchaser myPurchaser;

    /// <summary>
    /// These paths must match the string literals in Loader's switch statements, or the loaded
    /// panel is never stored.
    /// </summary>
    private readonly string GoldShop = "G_shop";
    private readonly string CrystalShop = "C_shop";
    private readonly string EnergyShop = "E_shop";
    private readonly string FbPaneloptions = "Fb_panel";
    private readonly string langPaneloptins = "Lang_panel";
    private readonly string OptionsPanel = "OptionsPanel";

    private AudioControl myAudio;

    /// <summary>
    /// Read only by CallGoldShop. Every shop Call method resets it to null, while the options panel
    /// methods leave it untouched.
    /// </summary>
    private string from;

    public void SetFrom(string name)
    {
        from = name;
    }

    private void Start()
    {
        // Whatever Purchaser was set in the inspector is replaced by the first Purchaser found in
        // the scene. That reference is handed to every shop panel that Loader creates.
        myAudio = Camera.main.GetComponent<AudioControl>();
        myPurchaser = FindObjectOfType<Purchaser>();

    }


    /// <summary>
    /// An Adjust event is sent only when SetFrom was given "upgrade" or "lose" just before this
    /// call.
    /// </summary>
    public void CallGoldShop()
    {
        if(from == "upgrade")
        {
            AdjustEvent gold = new AdjustEvent("ADJUST_EVENT_TOKEN_SHOP_FROM_UPGRADE");
            Adjust.trackEvent(gold);
        }
        else if(from == "lose")
        {
            AdjustEvent gold = new AdjustEvent("ADJUST_EVENT_TOKEN_SHOP_FROM_LOSE");
            Adjust.trackEvent(gold);
        }

        if (!GoldMetods)
        {
            StartCoroutine("Loader", GoldShop);

            if (CrystalMetods)
            {
                CrystalMetods.ClosePanel();
            }
            if (EnergyMetods)
            {
                EnergyMetods.ClosePanel();
            }
        }
        else
        {
            // A second call on an open panel closes it, so the button works as a toggle.
            if (!GoldMetods.iAllreadyOpn)
            {
                GoldMetods.OpenPanel();

                if (CrystalMetods)
                {
                    CrystalMetods.ClosePanel();
                }
                if (EnergyMetods)
                {
                    EnergyMetods.ClosePanel();
                }
            }
            else
            {
                GoldMetods.ClosePanel();
            }
        }

        // Clearing the origin stops a later open of the gold shop from being counted as coming
        // from upgrade or lose.
        from = null;
    }

    /// <summary>
    /// Follows the same load-or-toggle pattern as CallGoldShop, but for the crystal shop, and sends
    /// no origin event.
    /// </summary>
    public void CallCrystalShop()
    {
        if (!CrystalMetods)
        {
            StartCoroutine("Loader", CrystalShop);

            if (GoldMetods)
            {
                GoldMetods.ClosePanel();
            }
            if (EnergyMetods)
            {
                EnergyMetods.ClosePanel();
            }
        }
        else
        {
            if (!CrystalMetods.iAllreadyOpn)
            {
                CrystalMetods.OpenPanel();

                if (GoldMetods)
                {
                    GoldMetods.ClosePanel();
                }
                if (EnergyMetods)
                {
                    EnergyMetods.ClosePanel();
                }
            }
            else
            {
                CrystalMetods.ClosePanel();
            }
        }

        from = null;
    }

    /// <summary>
    /// Follows the same load-or-toggle pattern for the energy shop. It closes the crystal and gold
    /// panels.
    /// </summary>
    public void CallEnergyShop()
    {
        if (!EnergyMetods)
        {
            StartCoroutine("Loader", EnergyShop);

            if (CrystalMetods)
            {
                CrystalMetods.ClosePanel();
            }
            if (GoldMetods)
            {
                GoldMetods.ClosePanel();
            }
        }
        else
        {
            if (!EnergyMetods.iAllreadyOpn)
            {
                EnergyMetods.OpenPanel();

                if (CrystalMetods)
                {
                    CrystalMetods.ClosePanel();
                }
                if (GoldMetods)
                {
                    GoldMetods.ClosePanel();
                }
            }
            else
            {
                EnergyMetods.ClosePanel();
            }
        }

        from = null;
    }

    /// <summary>
    /// The options group uses the same toggle pattern but checks the IallreadyOpn flag of
    /// OptionsPanelsMetods. It never touches the shop panels or the from value.
    /// </summary>
    public void CallOptionsPanel()
    {
        if (!OptPanel)
        {
            StartCoroutine("Loader", OptionsPanel);

            if (Langpanel)
            {
                Langpanel.ClosePanel();
            }
            if (FbPanel)
            {
                FbPanel.ClosePanel();
            }
        }
        else
        {
            if (!OptPanel.IallreadyOpn)
            {
                OptPanel.OpenPanel();

                if (Langpanel)
                {
                    Langpanel.ClosePanel();
                }
                if (FbPanel)
                {
                    FbPanel.ClosePanel();
                }
            }
            else
            {
                OptPanel.ClosePanel();
            }
        }
    }

    public void CallLangPanel()
    {
        if (!Langpanel)
        {
            StartCoroutine("Loader", langPaneloptins);

            if (OptPanel)
            {
                OptPanel.ClosePanel();
            }
            if (FbPanel)
            {
                FbPanel.ClosePanel();
            }
        }
        else
        {
            if (!Langpanel.IallreadyOpn)
            {
                Langpanel.OpenPanel();

                if (OptPanel)
                {
                    OptPanel.ClosePanel();
                }
                if (FbPanel)
                {
                    FbPanel.ClosePanel();
                }
            }
            else
            {
                Langpanel.ClosePanel();
            }
        }
    }

    public void CallFbPanel()
    {
        if (!FbPanel)
        {
            StartCoroutine("Loader", FbPaneloptions);

            if (OptPanel)
            {
                OptPanel.ClosePanel();
            }
            if (Langpanel)
            {
                Langpanel.ClosePanel();
            }
        }
        else
        {
            if (!FbPanel.IallreadyOpn)
            {
                FbPanel.OpenPanel();

                if (OptPanel)
                {
                    OptPanel.ClosePanel();
                }
                if (Langpanel)
                {
                    Langpanel.ClosePanel();
                }
            }
            else
            {
                FbPanel.ClosePanel();
            }
        }
    }

    /// <summary>
    /// The loading overlay stays visible for the asynchronous load and is hidden in whichever
    /// branch wires up the result.
    /// </summary>
    IEnumerator Loader(string patch)
    {
        ResourceRequest myRequest = Resources.LoadAsync(patch);
        LoadPanel.SetActive(true);
        yield return myRequest;
        GameObject go = Instantiate(myRequest.asset as GameObject, Vector3.zero, Quaternion.identity);

        try
        {
            // For a prefab without ShopMetods, shop is null and the next line throws. The catch
            // block then wires the object as an options panel.
            ShopMetods shop = go.GetComponent<ShopMetods>();
            shop.myManager = this;
            shop.myPurchaser = myPurchaser;
            go.transform.SetParent(ParentShopTransform, false);
            shop.memberPatentTransform = ParentShopTransform;

            // The loaded instance is stored by its path, so the next Call for it toggles this
            // instance instead of loading a new one.
            switch (patch)
            {
                case "G_shop":
                    GoldMetods = shop;
                    break;
                case "C_shop":
                    CrystalMetods = shop;
                    break;
                case "E_shop":
                    EnergyMetods = shop;
                    break;
            }

            LoadPanel.SetActive(false);
            shop.OpenPanel();
        }
        catch
        {
            // Only the options group gets the camera's AudioControl. SetStringInBtn is called only
            // for the Fb panel.
            OptionsPanelsMetods openpannel = go.GetComponent<OptionsPanelsMetods>();
            openpannel.myAudioControl = myAudio;
            openpannel.myManager = this;
            go.transform.SetParent(ParentShopTransform, false);
            openpannel.memberPatentTransform = ParentShopTransform;

            switch (patch)
            {

                case "Fb_panel":
                    FbPanel = openpannel;
                    openpannel.SetStringInBtn();
                    break;
                case "Lang_panel":
                    Langpanel = openpannel;
                    break;
                case "OptionsPanel":
                    OptPanel = openpannel;
                    break;
            }

            LoadPanel.SetActive(false);
            openpannel.OpenPanel();

        }
        // Runs after either branch, so newly loaded and already loaded panels all show the current
        // localization.
        ChangeAllTexsts();
    }

    /// <summary>
    /// Public, so other code can refresh every loaded panel, for example after a language change.
    /// Panels that are not loaded yet are skipped.
    /// </summary>
    public void ChangeAllTexsts()
    {
        if (GoldMetods)
        {
            GoldMetods.ChangeText();
        }
        if (CrystalMetods)
        {
            CrystalMetods.ChangeText();
        }
        if (EnergyMetods)
        {
            EnergyMetods.ChangeText();
        }
        if (OptPanel)
        {
            OptPanel.ChangeText();
        }
        if (Langpanel)
        {
            Langpanel.ChangeText();
        }
        if (FbPanel)
        {
            FbPanel.ChangeText();
        }


    }



}

/*
 * Runs one shop panel. Crystals and energy are bought with gold through ProviderValue; when the
 * player cannot pay, the gold shop opens and this panel closes. Real-money gold goes through
 * Purchaser. The waitCallback flag blocks new requests until Purchaser calls ProductBy,
 * ProductByFail or ProductDontModereteYet, and each of these hides the loading panel and clears
 * the flag. The panel's texts are localized from the strings they held when the panel awoke.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using com.adjust.sdk;

public class ShopMetods : MonoBehaviour
{
    public ShopManager myManager;

    public Animator myAnimator;

    public Transform memberPatentTransform;
    public bool iAllreadyOpn;
    [Space(10)]
    public Purchaser myPurchaser;

    public GameObject NoInternetConnection;
    public GameObject YouByGold;
    public GameObject YouByStarterKit;
    public Text ByestGoldCount;
    public GameObject FailPurchasing;
    public GameObject FailPurchasingDonthaveProduct;

    AdjustEvent AdEvent;

    /// <summary>
    /// Set by ByGold and cleared only by the three Purchaser callbacks, so only one purchase can be
    /// pending per panel.
    /// </summary>
    bool waitCallback = false;
    public GameObject loadPanel;

    public List<Text> myTexts = new List<Text>();
    private List<string> myTextString = new List<string>();


    /// <summary>
    /// The original texts are kept as lookup keys, so ChangeText always translates from the key,
    /// never from text that was already translated.
    /// </summary>
    void Awake()
    {
        foreach (Text text in myTexts)///локализуем панель
        {
            myTextString.Add(text.text);
        }
        ChangeText();
    }
    public void ChangeText()
    {
        for(int i = 0;i < myTexts.Count; i++)
        {
            myTexts[i].text = LocalizationReedSerialization.GetNeedTextToUI(myTextString[i]);
        }
    }
    IEnumerator ChText()
    {
        yield return null;
        for (int i = 0; i < myTexts.Count; i++)
        {
            myTexts[i].text = LocalizationReedSerialization.GetNeedTextToUI(myTextString[i]);
        }
    }

    /// <summary>
    /// When ByCrystForGold returns false, the panel hands over to the gold shop, plays the panel
    /// sound and closes itself.
    /// </summary>
    public void ByCrystal(int GoldCount)
    {
        if (ProviderValue.ByCrystForGold(GoldCount))
        {
            ResourVisabler res = Camera.main.GetComponent<ResourVisabler>();
            if (res != null)
                res.ResetValue();


            AdjustEvent byCrist = new AdjustEvent("ADJUST_EVENT_TOKEN_BUY_CRYSTAL");
            Adjust.trackEvent(byCrist);
        }
        else
        {
            myManager.CallGoldShop();
            Camera.main.GetComponent<AudioControl>().OpnPanel();
            ClosePanel();
        }
    }



    /// <summary>
    /// For example, ByEnergy(10) asks ProviderValue to charge 20 gold. On success it refreshes the
    /// resource display and the cost colours.
    /// </summary>
    public void ByEnergy(int EnergyCount)
    {
        ///стоимость энергии =  2 золото за кол-во тира энергии
        if (ProviderValue.ByEnergyForGold(EnergyCount * 2))
        {
            ResourVisabler res = Camera.main.GetComponent<ResourVisabler>();
            if (res != null)
                res.ResetValue();

            GameProcessController GameProsMetod = Camera.main.GetComponent<GameProcessController>();
            if(GameProsMetod != null)
            {
                GameProsMetod.ReloadCostColor();
            }

            AdjustEvent byEnergy = new AdjustEvent("ADJUST_EVENT_TOKEN_BUY_ENERGY");
            Adjust.trackEvent(byEnergy);
        }
        else
        {
            myManager.CallGoldShop();
            Camera.main.GetComponent<AudioControl>().OpnPanel();
            ClosePanel();
        }
    }


    /// <summary>
    /// A second tap while a purchase is pending is ignored.
    /// </summary>
    public void ByGold(int IDproduct)
    {
        if (waitCallback)
            return;

        waitCallback = true;

        // Searches for the loading panel by its tag only the first time it is needed.
        if (loadPanel == null)
        {
            loadPanel = GameObject.FindWithTag("LoadingPanel");
        }

        loadPanel.SetActive(true);

        myPurchaser.BuyConsumable(IDproduct, this);
    }

    public void ProductBy(string ProductName,int count)
    {
        loadPanel.SetActive(false);

        // Purchaser sends "Gold" with the amount for gold packs and "Kit" for the starter pack, so
        // any other name shows the starter-kit panel.
        if (ProductName == "Gold")
        {
            ByestGoldCount.text = "+" + count.ToString();
            YouByGold.SetActive(true);
        }
        else
        {
            YouByStarterKit.SetActive(true);
        }

        ResourVisabler res = Camera.main.GetComponent<ResourVisabler>();
        if (res != null)
            res.ResetValue();

        waitCallback = false;
    }
    public void ProductByFail(PurchaseFailureReason failureReason)
    {
        if (failureReason.ToString() == "PaymentDeclined")
        {
        }
        else if (failureReason.ToString() == "UserCancelled")
        {
        }

        loadPanel.SetActive(false);
        FailPurchasing.SetActive(true);
        waitCallback = false;
    }
    public void ProductDontModereteYet()
    {
        loadPanel.SetActive(false);
        FailPurchasingDonthaveProduct.SetActive(true);
        waitCallback = false;
    }


    /// <summary>
    /// Open and close fire the same "Opn" trigger, which toggles the animator. The flag ensures
    /// each trigger really flips the state, so repeated calls cannot desynchronize it.
    /// </summary>
    public void ClosePanel()
    {
        if (iAllreadyOpn)
        {
            myAnimator.SetTrigger("Opn");
            iAllreadyOpn = false;
        }
    }

    public void OpenPanel()
    {
        if (!iAllreadyOpn)
        {
            ChangeText();
            myAnimator.SetTrigger("Opn");
            iAllreadyOpn = true;
        }
    }
}

/*
 * Wraps Unity IAP for five consumable products and routes store results back to the ShopMetods
 * panel that asked for a purchase. The controller and extension provider are static, so an
 * initialization done by one instance serves later ones. BuyConsumable maps a number from 1 to 5
 * to a product ID and remembers the calling panel. BuyProductID then either starts the
 * asynchronous store purchase or reports failure at once. ProcessPurchase grants resources through
 * ProviderValue by exact ID match, sends an Adjust event and notifies the remembered panel.
 * OnPurchaseFailed forwards the failure reason to that same panel.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;
using UnityEngine.Purchasing.Security;
using System;
using com.adjust.sdk;
public class Purchaser : MonoBehaviour,IStoreListener
{

    /// <summary>
    /// The class keeps four ID sets, but only the *_All IDs are registered and matched within this
    /// class.
    /// </summary>
    public static string ProductID_1 = "Gold_12";
    public static string ProductID_2 = "Gold_55";
    public static string ProductID_3 = "Gold_120";
    public static string ProductID_4 = "Gold_300";
    public static string ProductID_5 = "StarterPack";

    public static string ProductID_1_Google = "fluff.gold.12";
    public static string ProductID_2_Google = "fluff.gold.55";
    public static string ProductID_3_Google = "fluff.gold.120";
    public static string ProductID_4_Google = "fluff.gold.300";
    public static string ProductID_5_Google = "fluff.gold.starter";

    public static string ProductID_1_Apple = "fluff.gold.12";
    public static string ProductID_2_Apple = "fluff.gold.55";
    public static string ProductID_3_Apple = "fluff.gold.120";
    public static string ProductID_4_Apple = "fluff.gold.300";
    public static string ProductID_5_Apple = "fluff.gold.starter";

    public static string ProductID_1_All = "fluff.gold.12";
    public static string ProductID_2_All = "fluff.gold.55";
    public static string ProductID_3_All = "fluff.gold.120";
    public static string ProductID_4_All = "fluff.gold.300";
    public static string ProductID_5_All = "fluff.gold.starter";


    /// <summary>
    /// Static, so a new Purchaser finds the store already connected. IsInitialized needs both this
    /// and the extension provider to be set.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;


    AdjustEvent AdEvent;



    /// <summary>
    /// The panel that started the latest purchase, and the target of every callback. While it is
    /// null, ProcessPurchase still grants rewards but notifies no panel.
    /// </summary>
    ShopMetods currLisener;




    /// <summary>
    /// Connects to the store only when no earlier instance has already done so.
    /// </summary>
    void Start()
    {
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }






    /// <summary>
    /// All products are consumable, so each can be bought repeatedly. The result arrives later in
    /// OnInitialized or OnInitializeFailed.
    /// </summary>
    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(ProductID_1_All, ProductType.Consumable);
        builder.AddProduct(ProductID_2_All, ProductType.Consumable);
        builder.AddProduct(ProductID_3_All, ProductType.Consumable);
        builder.AddProduct(ProductID_4_All, ProductType.Consumable);
        builder.AddProduct(ProductID_5_All, ProductType.Consumable);
        UnityPurchasing.Initialize(this, builder);
    }


    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    /// <summary>
    /// The mapping runs 1 → fluff.gold.12, 2 → fluff.gold.55, 3 → fluff.gold.120, 4 →
    /// fluff.gold.300 and 5 → fluff.gold.starter. For example, ProductIdint 3 buys the 120-gold
    /// pack.
    /// </summary>
    public void BuyConsumable(int ProductIdint,ShopMetods lisener)
    {
        // Buy the consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        string ProductId = string.Empty;
        if (ProductIdint == 1)
        {
            ProductId = ProductID_1_All;
        }
        else if(ProductIdint == 2)
        {
            ProductId = ProductID_2_All;
        }
        else if (ProductIdint == 3)
        {
            ProductId = ProductID_3_All;
        }
        else if (ProductIdint == 4)
        {
            ProductId = ProductID_4_All;
        }
        else if (ProductIdint == 5)
        {
            ProductId = ProductID_5_All;
        }

        // The listener is stored before BuyProductID runs because the failure branches there
        // report to it synchronously.
        currLisener = lisener;
        BuyProductID(ProductId);
    }




    /// <summary>
    /// Every outcome reaches the listener. A store purchase ends in ProcessPurchase or
    /// OnPurchaseFailed, and the two failure branches below call ProductDontModereteYet right away.
    /// </summary>
    void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            Product product = m_StoreController.products.WithID(productId);

            // A product is skipped when the store does not know the ID or marks it unavailable for
            // purchase.
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));

                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                currLisener.ProductDontModereteYet();
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
            currLisener.ProductDontModereteYet();


            // This attempt has already been reported as failed. Re-initializing only lets a later
            // tap succeed.
            InitializePurchasing();

        }
    }


    /// <summary>
    /// Stores both objects from the store. From then on, IsInitialized is true and purchases can
    /// start.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");

        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }




    /// <summary>
    /// Only logs the reason. The controller stays null, so every later BuyProductID call fails and
    /// retries initialization.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }




    /// <summary>
    /// Calls ResetHaveGoldCount on any GameProcessController in the scene before granting anything,
    /// then branches on the ordinal product ID.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        GameProcessController myControll = FindObjectOfType<GameProcessController>();
        if (myControll != null)
        {
            myControll.ResetHaveGoldCount();
        }

        Debug.Log(args.purchasedProduct.definition.id);
        // Example: fluff.gold.55 adds 55 gold, tells the panel ProductBy("Gold", 55) so it shows
        // "+55", and tracks the matching Adjust event.
        if (String.Equals(args.purchasedProduct.definition.id, ProductID_1_All, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            ProviderValue.PlusGold(12);
            if (currLisener != null)
                currLisener.ProductBy("Gold", 12);

            AdjustEvent gold1 = new AdjustEvent("ADJUST_EVENT_TOKEN_GOLD_12");
            Adjust.trackEvent(gold1);

        }
        else if (String.Equals(args.purchasedProduct.definition.id, ProductID_2_All, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            ProviderValue.PlusGold(55);
            if (currLisener != null)
                currLisener.ProductBy("Gold", 55);

            AdjustEvent gold2 = new AdjustEvent("ADJUST_EVENT_TOKEN_GOLD_55");
            Adjust.trackEvent(gold2);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, ProductID_3_All, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            ProviderValue.PlusGold(120);
            if (currLisener != null)
                currLisener.ProductBy("Gold", 120);

            AdjustEvent gold3 = new AdjustEvent("ADJUST_EVENT_TOKEN_GOLD_120");
            Adjust.trackEvent(gold3);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, ProductID_4_All, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            ProviderValue.PlusGold(300);
            if (currLisener != null)
                currLisener.ProductBy("Gold", 300);

            AdjustEvent gold4 = new AdjustEvent("ADJUST_EVENT_TOKEN_GOLD_300");
            Adjust.trackEvent(gold4);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, ProductID_5_All, StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            // The starter pack grants four resources at once. It reports the name "Kit" with a
            // count of 0, which makes ShopMetods show its starter-kit panel instead of a gold
            // amount.
            ProviderValue.PlusGold(50);
            ProviderValue.PlusCrist(500);
            ProviderValue.PlusRes1(1500);
            ProviderValue.PlusRes2(300);
            if (currLisener != null)
                currLisener.ProductBy("Kit",0);

            AdjustEvent gold5 = new AdjustEvent("ADJUST_EVENT_TOKEN_STARTER");
            Adjust.trackEvent(gold5);

        }
        else
        {
            // An unrecognized ID grants nothing, but it still falls through to the Complete result
            // below.
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
            if (currLisener != null)
                currLisener.ProductDontModereteYet();
        }





        // Complete tells the store that the transaction is finished for every product ID,
        // including unrecognized ones.
        return PurchaseProcessingResult.Complete;
    }





    /// <summary>
    /// The panel hides its loading overlay, shows the failure message and allows a new purchase.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        if (currLisener != null)
            currLisener.ProductByFail(failureReason);
    }



    /// <summary>
    /// Restoring runs only on iPhone and macOS players and needs a finished initialization. The
    /// callback only logs whether the restore request succeeded.
    /// </summary>
    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            apple.RestoreTransactions((result) => {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }











    static Action<bool> pa;



}

// The prefabs that the code loads by name (Resources.Load), and the daily reward cell the reward list instantiates.
using NiobiumStudios;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static class Prefabs
{
    /// <summary>
    /// Built on the first DailyRewardCell call and kept, so later calls reuse the same object
    /// instead of making a second cell.
    /// </summary>
    static GameObject dailyRewardCell;

    /// <summary>
    /// Builds each prefab under its name through Prefab or UiPrefab, then the shop and options
    /// frames. Register does not check for names it has already built, so each name is expected to
    /// be registered once.
    /// </summary>
    public static void Register()
    {
        // The Soon prefab is just an image with a plain Text child. That text is not added to any
        // localizer, so it is not treated as a key.
        var soon = UiPrefab("Soon");
        soon.AddComponent<Image>().sprite = Blank("Soon");
        MakeText("Text", soon);

        UiPrefab("BlockLevelBtn").AddComponent<Image>().sprite = Blank("BlockLevelBtn");

        // The rate prompt: translates its own texts; its buttons hide it.
        var rate = UiPrefab("RateApp");
        rate.AddComponent<Image>().sprite = Blank("RateApp");
        var rateLoc = rate.AddComponent<LocalizationUI>();
        // Each text and button label goes into the prompt's own LocalizationUI list, so the keys
        // are translated wherever the prefab is instantiated, whether or not the scene has a
        // canvas localizer.
        rateLoc.myTexts.Add(MakeText("Title", rate, "AtName73"));
        rateLoc.myTexts.Add(MakeText("Text", rate, "AtName74"));
        rateLoc.myTexts.Add(Label(MakeButton("NowBtn", rate, "AtName76")));
        rateLoc.myTexts.Add(Label(MakeButton("LaterBtn", rate, "AtName75")));
        rateLoc.myTexts.Add(Label(MakeButton("NoBtn", rate, "AtName77")));
        rate.AddComponent<ForInterfacesDisable>();

        var anim = UiPrefab("ShopAnim");
        anim.AddComponent<Animator>();
        // AnimShopValues gets the gold-spent text, the bought resource's image and the
        // gained-amount text that the trade animation shows.
        var values = anim.AddComponent<AnimShopValues>();
        values.minesGoldCount = MakeText("MinusGold", anim);
        values.TextureByestResource = MakeImage("BoughtResource", anim);
        values.plusByestResource = MakeText("PlusResource", anim);

        var plus = Prefab("PlusOneText");
        plus.AddComponent<SpriteRenderer>().sprite = Blank("PlusOneText");

        var splash = Prefab("Splash");
        splash.AddComponent<SpriteRenderer>().sprite = Blank("Splash");
        splash.AddComponent<ParticleSystem>();

        Prefab("BedFruitParticle").AddComponent<ParticleSystem>();

        var troll = Prefab("EnemyRandomField");
        troll.AddComponent<SpriteRenderer>().sprite = Blank("EnemyRandomField");
        troll.AddComponent<Animator>();

        var upgrade = UiPrefab("UpgreadChudikAnim");
        upgrade.AddComponent<Animator>();
        MakeText("DmgUpgreadText", upgrade);

        // The shop and options frames come last. Each one goes through ShopFrame or OptionsFrame,
        // which adds the shared close button and puts the title key into the frame's myTexts.
        GoldShop();
        // Example: with perGold 10, the ByCrystal5 button gets minesGold 5 and plusRes2 50.
        ExchangeShop("C_shop", "AtName31", "ByCrystal", new[] { 1, 5, 10 }, 10, "ResC");
        // Example: with perGold 1 and the ByEnergy doubling, the ByEnergy5 button gets minesGold
        // 10 and plusRes2 5.
        ExchangeShop("E_shop", "AtName72", "ByEnergy", new[] { 1, 5, 10 }, 1, "ResE");
        OptionsPanel();
        LangPanel();
        FbPanel();
    }

    // The cell DailyRewardsInterface instantiates for each day (an inspector reference, not loaded by name).
    public static GameObject DailyRewardCell()
    {
        // Because of the cache, every DailyRewardsInterface built in any scene shares this one
        // cell as its prefab.
        if (dailyRewardCell != null)
        {
            return dailyRewardCell;
        }
        var cell = EngineHost.NewPrefab("DailyReward");
        cell.AddComponent<RectTransform>();
        cell.AddComponent<Image>().sprite = Blank("DailyReward");
        var ui = cell.AddComponent<DailyRewardUI>();
        ui.textDay = MakeText("Day", cell);
        ui.imageReward = MakeImage("RewardImage", cell);
        ui.textReward = MakeText("Reward", cell);
        ui.textState = MakeText("State", cell);
        ui.shines = Panel("Shines", cell);
        // The cell is cached only after all of its children are attached, so a returned cell is
        // always complete.
        dailyRewardCell = cell;
        return cell;
    }

    /// <summary>
    /// Adds a RectTransform to the plain prefab so it can be placed as a UI element under a canvas.
    /// </summary>
    static GameObject UiPrefab(string path)
    {
        var go = Prefab(path);
        go.AddComponent<RectTransform>();
        return go;
    }

    // The shop frame: ShopMetods with its animator, result panels and own loading panel, and its title.
    static ShopMetods ShopFrame(string path, string titleKey)
    {
        var go = UiPrefab(path);
        go.AddComponent<Image>().sprite = Blank(path);
        var shop = go.AddComponent<ShopMetods>();
        shop.myAnimator = go.AddComponent<Animator>();
        // The title and every panel text made through ShopPanel collect in shop.myTexts, with
        // their keys as their text.
        shop.myTexts.Add(MakeText("Title", go, titleKey));
        shop.NoInternetConnection = ShopPanel(shop, "NoInternetConnection", "AtName15");
        shop.YouByGold = ShopPanel(shop, "YouBuyGold", "AtName82");
        // The bought-gold count sits under the YouBuyGold panel but stays out of myTexts, because
        // its text is a number, not a key.
        shop.ByestGoldCount = MakeText("GoldCount", shop.YouByGold);
        shop.YouByStarterKit = ShopPanel(shop, "YouBuyStarterKit", "AtName82");
        shop.FailPurchasing = ShopPanel(shop, "FailPurchasing", "AtName83");
        shop.FailPurchasingDonthaveProduct = ShopPanel(shop, "FailPurchasingNoProduct", "AtName86");
        // The frame's own loading panel is separate from the LoadingPanel that MenuScenes.MakeShop
        // gives ShopManager.
        shop.loadPanel = ShopPanel(shop, "LoadPanel", "AtName45");
        MakeButton("CloseBtn", go);
        return shop;
    }

    /// <summary>
    /// Creates a panel as a child of the shop's object, with one keyed Text inside. The panel is
    /// returned so the caller can store it in the matching ShopMetods field.
    /// </summary>
    static GameObject ShopPanel(ShopMetods shop, string name, string key)
    {
        var panel = Panel(name, shop.gameObject);
        shop.myTexts.Add(MakeText("Text", panel, key));
        return panel;
    }

    // The gold shop: five products bought through Purchaser (ShopMetods.ByGold 1..5).
    static void GoldShop()
    {
        var shop = ShopFrame("G_shop", "AtName32");
        // Only four product ids are listed. The fifth gold button, the starter kit, is added
        // separately below with a localized label.
        string[] products = { Purchaser.ProductID_1_All, Purchaser.ProductID_2_All, Purchaser.ProductID_3_All, Purchaser.ProductID_4_All };
        for (int i = 0; i < products.Length; i++)
        {
            // The label here is the product id itself, so it is not added to myTexts.
            MakeButton("Gold" + (i + 1), shop.gameObject, products[i]);
        }
        var kit = MakeButton("Gold5", shop.gameObject, "AtName35");
        shop.myTexts.Add(Label(kit));
    }

    // The crystal and energy exchanges: a button per amount, each with the AnimShopLoader that shows the trade.
    static void ExchangeShop(string path, string titleKey, string method, int[] amounts, int perGold, string sprite)
    {
        var shop = ShopFrame(path, titleKey);
        foreach (int n in amounts)
        {
            var b = MakeButton(method + n, shop.gameObject, n.ToString());
            var loader = b.gameObject.AddComponent<AnimShopLoader>();
            // Energy costs twice its amount in gold; crystal costs its amount.
            loader.minesGold = method == "ByEnergy" ? n * 2 : n;
            loader.plusRes2 = n * perGold;
            loader.veBy = Blank(sprite);
            // Each exchange button gets its own AudioSource for its trade sound.
            loader.mysound = b.gameObject.AddComponent<AudioSource>();
        }
    }

    /// <summary>
    /// The frame that the three options panels share. myType tells OptionsPanelsMetods which of
    /// those panels it is.
    /// </summary>
    static OptionsPanelsMetods OptionsFrame(string path, TypePanel type, string titleKey)
    {
        var go = UiPrefab(path);
        go.AddComponent<Image>().sprite = Blank(path);
        var p = go.AddComponent<OptionsPanelsMetods>();
        p.myType = type;
        p.myTexts.Add(MakeText("Title", go, titleKey));
        MakeButton("CloseBtn", go);
        return p;
    }

    // Options: sound and music toggles with their cross icons, the language and Facebook buttons.
    static void OptionsPanel()
    {
        var p = OptionsFrame("OptionsPanel", TypePanel.Option, "AtName7");
        var sound = MakeButton("SoundBtn", p.gameObject);
        // Each toggle's cross icon is a child panel of its button.
        p.KrestiaAudio = Panel("Cross", sound.gameObject);
        var music = MakeButton("MusicBtn", p.gameObject);
        p.KrestikMusic = Panel("Cross", music.gameObject);
        p.myTexts.Add(Label(MakeButton("LanguageBtn", p.gameObject, "AtName34")));
        p.myTexts.Add(Label(MakeButton("FacebookBtn", p.gameObject, "AtName13")));
    }

    // Languages: a button per language id (OptionsPanelsMetods.ChangeLanguage 0..8); the current one's name.
    static void LangPanel()
    {
        var p = OptionsFrame("Lang_panel", TypePanel.LangPanel, "AtName34");
        p.myTexts.Add(MakeText("Current", p.gameObject, "AtName12"));
        // The nine names become buttons Lang0 to Lang8, matching language ids 0 to 8. They stay
        // out of myTexts, so they show as written.
        string[] names = { "Eng", "Spa", "Por", "Frc", "Ger", "Chi", "Jap", "Itl", "Ru" };
        for (int i = 0; i < names.Length; i++)
        {
            MakeButton("Lang" + i, p.gameObject, names[i]);
        }
    }

    // Facebook: the login button's text, the info button and the logout confirmation.
    static void FbPanel()
    {
        var p = OptionsFrame("Fb_panel", TypePanel.FbPanel, "AtName13");
        // The login label starts empty and is not a key. Only the field reference is kept here.
        p.LoginToFbText = Label(MakeButton("LoginBtn", p.gameObject, ""));
        p.InfoBtn = MakeButton("InfoBtn", p.gameObject).gameObject;
        // The info text is a child of the info button and is translated with the panel's other
        // texts.
        p.myTexts.Add(MakeText("Text", p.InfoBtn, "AtName46"));
        p.FblogOutPanel = Panel("LogoutPanel", p.gameObject);
        p.myTexts.Add(MakeText("Text", p.FblogOutPanel, "AtName85"));
        p.myTexts.Add(Label(MakeButton("YesBtn", p.FblogOutPanel, "AtName1")));
        p.myTexts.Add(Label(MakeButton("NoBtn", p.FblogOutPanel, "AtName2")));
    }
}

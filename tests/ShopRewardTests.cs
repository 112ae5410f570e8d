// Shops, exchange, in-app purchase, video reward and daily reward, run from the start.
using System.Linq;
using com.adjust.sdk;
using NiobiumStudios;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>
/// The tests run from a normal start to the map. Shop panels are instantiated on demand under the
/// ShopManager, so most checks wait two frames after the first call.
/// </summary>
public class ShopRewardTests : Fixture
{
    /// <summary>
    /// Starts the game, runs three steps, checks that the map scene Menu is shown, and returns its
    /// ShopManager.
    /// </summary>
    ShopManager Menu()
    {
        Start();
        Run(3);
        Assert.Equal("Menu", Scene);
        return Find<ShopManager>();
    }

    [Fact]
    public void AShopOrOptionsPanelIsLoadedOnceWhileTheLoadingPanelShowsThenToggled()
    {
        ShopManager shop = Menu();
        shop.CallGoldShop();
        // The loading panel is visible straight after the call, before the shop clone exists.
        Assert.True(shop.LoadPanel.activeSelf);
        Frames(2);
        ShopMetods gold = Find<ShopMetods>("G_shop(Clone)");
        Assert.False(shop.LoadPanel.activeSelf);
        // The clone is wired to this manager and to the scene's Purchaser, and it is parented
        // under ParentShopTransform.
        Assert.Same(shop, gold.myManager);
        Assert.Same(Find<Purchaser>(), gold.myPurchaser);
        Assert.Same(shop.ParentShopTransform, gold.transform.parent);
        Assert.True(gold.iAllreadyOpn);
        // Later calls reuse the same instance and only flip iAllreadyOpn; Assert.Single confirms
        // no second clone was made.
        Command("click ShopManager.CallGoldShop");
        Assert.False(gold.iAllreadyOpn);
        Command("click ShopManager.CallGoldShop");
        Assert.True(gold.iAllreadyOpn);
        Assert.Single(FindAll<ShopMetods>());

        // The language panel is loaded the same way, but repeated calls toggle its active state
        // instead of a flag.
        Command("click ShopManager.CallLangPanel");
        Frames(2);
        OptionsPanelsMetods lang = Find<OptionsPanelsMetods>("Lang_panel(Clone)");
        Assert.Same(shop, lang.myManager);
        Assert.Same(shop.ParentShopTransform, lang.transform.parent);
        Command("click ShopManager.CallLangPanel");
        Assert.False(lang.gameObject.activeSelf);
        Command("click ShopManager.CallLangPanel");
        Assert.True(lang.gameObject.activeSelf);
        Assert.Single(FindAll<OptionsPanelsMetods>());

        // ChangeAllTexsts gives the loaded panels the texts of the new language.
        ProviderValue.LanguageId = 8;
        Command("click ShopManager.ChangeAllTexsts");
        // The text for AtName12 must appear among the panel's texts after the switch.
        Assert.Contains(LocalizationReedSerialization.GetNeedTextToUI("AtName12"), lang.myTexts.Select(t => t.text));
        AssertNoErrors();
    }

    [Fact]
    public void TheExchangeGivesTenCrystalsOrHalfAnEnergyAGoldAndWithoutEnoughGoldOpensTheGoldShop()
    {
        Menu();
        ResourVisabler res = Find<ResourVisabler>();
        int gold = ProviderValue.GetGold(), crystals = ProviderValue.GetCryst(), energy = ProviderValue.GetEnergy();
        Command("click ShopManager.CallCrystalShop");
        Frames(2);

        // The exchange rate is ten crystals per gold: 3 gold gives 30 crystals. ResourVisabler's
        // counters update in the same call.
        Command("click ShopMetods@C_shop(Clone).ByCrystal 3");
        Assert.Equal(crystals + 30, ProviderValue.GetCryst());
        Assert.Equal(gold - 3, ProviderValue.GetGold());
        Assert.Equal((crystals + 30).ToString(), res.CrystalCount.text);
        Assert.Equal((gold - 3).ToString(), res.GoldCount.text);
        // The ByCrystal5 animation shows the same rate, −5 gold and +50 crystals.
        Command("click AnimShopLoader@ByCrystal5.DoShop");
        AnimShopValues anim = Find<AnimShopValues>();
        Assert.Equal(new[] { "-5", "+50" }, new[] { anim.minesGoldCount.text, anim.plusByestResource.text });

        // The starting gold is now 3 more than the player holds, so the request pays nothing.
        // Instead it closes the crystal shop and opens the gold shop.
        Command("click ShopMetods@C_shop(Clone).ByCrystal " + gold);
        Frames(2);
        Assert.Equal(crystals + 30, ProviderValue.GetCryst());
        Assert.False(Find<ShopMetods>("C_shop(Clone)").iAllreadyOpn);
        Assert.True(Find<ShopMetods>("G_shop(Clone)").iAllreadyOpn);

        // CrystalShop's own button uses the same rate: 1 gold gives 10 more crystals, for 40 in
        // total.
        Command("click CrystalShop.ByCrystal 1");
        Assert.Equal(crystals + 40, ProviderValue.GetCryst());
        Command("click CrystalShop.ByCrystal " + gold);
        // Without enough gold, CrystalShop fires the Opn trigger on GoldShopAnim instead of
        // exchanging.
        Assert.Equal(new[] { "Opn" }, Find<CrystalShop>().GoldShopAnim.Triggers);

        Command("click ShopManager.CallEnergyShop");
        Frames(2);
        // 2 energy cost 4 gold, so gold falls from gold − 4 to gold − 8: half an energy per gold.
        Command("click ShopMetods@E_shop(Clone).ByEnergy 2");
        Assert.Equal(energy + 2, ProviderValue.GetEnergy());
        Assert.Equal(gold - 8, ProviderValue.GetGold());
        Assert.Equal((gold - 8).ToString(), res.GoldCount.text);
        AssertNoErrors();
    }

    [Fact]
    public void InALevelAPurchaseIsDeclinedAndPaysNothingAndOneLetThroughPaysThatProduct()
    {
        Menu();
        // This path runs from the map to the prestart menu, through the loader, into TrainLevel.
        Command("click NewMapController.ShowPrestartmenu 1");
        Command("click NewMapController.StartLevel");
        Run(1);
        Command("click SimpleLoader.LoadLevel");
        Assert.True(RunUntil(() => Scene == "TrainLevel"));
        Run(1);
        Command("click ShopManager.CallGoldShop");
        Frames(2);
        ShopMetods shop = Find<ShopMetods>("G_shop(Clone)");
        // Wallet returns four amounts. A gold purchase raises only the fourth.
        int[] before = Wallet();

        // By default the store declines. FailPurchasing shows, the loading panel is hidden, and
        // every amount is unchanged.
        Command("click ShopMetods@G_shop(Clone).ByGold 1");
        Assert.True(shop.FailPurchasing.activeSelf);
        Assert.False(shop.loadPanel.activeSelf);
        Assert.Equal(before, Wallet());

        // From here on the store answers paid.
        UnityPurchasing.StoreAnswersPaid = true;
        Command("click ShopMetods@G_shop(Clone).ByGold 3");
        Assert.True(shop.YouByGold.activeSelf);
        // Product 3 pays 120 and shows +120 in the success panel.
        Assert.Equal("+120", shop.ByestGoldCount.text);
        Assert.Equal(new[] { before[0], before[1], before[2], before[3] + 120 }, Wallet());

        Command("click ShopMetods@G_shop(Clone).ByGold 5");
        Assert.True(shop.YouByStarterKit.activeSelf);
        // Product 5, the starter kit, pays into all four amounts: 1500, 300, 500 and 170 on top of
        // the values before any purchase.
        Assert.Equal(new[] { before[0] + 1500, before[1] + 300, before[2] + 500, before[3] + 170 }, Wallet());
        AssertNoErrors();
    }

    [Fact]
    public void WithinTenMinutesOfAVideoNoneIsShownAndOfflineTheNoConnectionPanelShows()
    {
        Menu();
        VideoRevard video = Find<VideoRevard>();
        Command("click VideoRevard.ShowRewardPanel");
        // As a shown video does.
        ProviderValue.SetNexDateTimeToVideo();
        Frames(1);

        // Within ten minutes of the last video, neither ShowReclam nor DoSpin gives anything.
        // After six steps no text animation has fired and the event token was never tracked.
        Command("click VideoRevard.ShowReclam");
        Command("click VideoRevard.DoSpin");
        Run(6);
        Assert.Empty(video.TextAnumator.Triggers);
        Assert.DoesNotContain("YOUR_ADJUST_EVENT_TOKEN", Adjust.TrackedEvents);

        // With the network off, ShowReclam shows Cam's no-connection panel instead.
        Command("net off");
        Command("click VideoRevard.ShowReclam");
        Frames(1);
        Assert.True(Find<Cam>().NoInternetConnectionPanel.activeSelf);
        AssertNoErrors();
    }

    [Fact]
    public void TheDailyRewardPaysItsUnitOnceADayAndADebugDayLaterTheNextDays()
    {
        Start();
        Run(3);
        // The value file is loaded again to read the starting resources the first start began
        // from.
        ValueReedSerialization.LoadFile();
        ValueSerialized start = ValueReedSerialization.ValueSet.ValueSet[0];
        DailyRewardsInterface ui = Find<DailyRewardsInterface>();
        Reward first = DailyRewards.instance.GetReward(1);
        Reward second = DailyRewards.instance.GetReward(2);
        // Day n pays the base value of the list's kind times n.
        Assert.Equal(new[] { "Kamen 10", "Vucan 4" }, new[] { first.unit + " " + first.reward, second.unit + " " + second.reward });
        // The first start has already paid day 1 into Res1 and shows the reward panel with its
        // localized text.
        Assert.Equal(start._res1 + first.reward, ProviderValue.GetRes1());
        Assert.True(ui.panelReward.activeSelf);
        Assert.Equal(string.Format(LocalizationReedSerialization.GetNeedTextToUI("YouGotReward"), first.reward, "Kamen"), ui.textReward.text);

        // Reopening day 1 hides the claim button; invoking it anyway pays nothing more.
        Command("click DailyRewardsInterface.ShowRewardWindow 1");
        Assert.False(ui.buttonClaim.gameObject.activeSelf);
        ui.buttonClaim.onClick.Invoke();
        Run(2);
        Assert.Equal(start._res1 + first.reward, ProviderValue.GetRes1());
        Assert.Equal(start._res2, ProviderValue.GetRes2());

        // The debug button moves one day on. The claim click returns an empty reply, pays day 2
        // into Res2, stores LastReward 2 and hides the button again.
        Command("click Button@AdvanceDayBtn.onClick");
        Assert.Equal("", Command("click Button@ClaimBtn.onClick"));
        Assert.Equal(start._res2 + second.reward, ProviderValue.GetRes2());
        Assert.Equal(2, PlayerPrefs.GetInt("LastReward"));
        Assert.False(ui.buttonClaim.gameObject.activeSelf);
        AssertNoErrors();
    }
}

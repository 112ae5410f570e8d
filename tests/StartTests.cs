// The start opens the map, and the loading screen goes on to the house once the client is ready.
using System;
using System.Linq;
using NiobiumStudios;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Both tests start the game and run three steps to reach the map before checking.
/// </summary>
public class StartTests : Fixture
{
    [Fact]
    public void FirstStartEndsInTheMapWithLevelOneOpenAndTheResourcesOfValueData()
    {
        Start();
        Run(3);

        Assert.Equal("Menu", Scene);
        // Buttons are keyed by object name, and the map holds exactly five, named 1 to 5.
        var buttons = FindAll<FinalGameBtn>().ToDictionary(b => b.gameObject.name);
        Assert.Equal(new[] { "1", "2", "3", "4", "5" }, buttons.Keys.OrderBy(k => k));
        // Only level 1 is open: its button, text and EventTrigger are enabled, it shows the open
        // sprite and it is marked selected.
        FinalGameBtn first = buttons["1"];
        Assert.True(first.MyBtn.enabled);
        Assert.True(first.MyText.enabled);
        Assert.True(first.GetComponent<EventTrigger>().enabled);
        Assert.Same(first.LvlIsOpnSprite, first.MyImg.sprite);
        Assert.True(first.LvlIsSelectedGo.activeSelf);
        // Levels 2 to 5 show the closed sprite, have every input off and carry no selection mark.
        foreach (string level in new[] { "2", "3", "4", "5" })
        {
            FinalGameBtn b = buttons[level];
            Assert.False(b.MyBtn.enabled, "level " + level);
            Assert.False(b.MyText.enabled, "level " + level);
            Assert.False(b.GetComponent<EventTrigger>().enabled, "level " + level);
            Assert.Same(b.LvlIsSlosedSprite, b.MyImg.sprite);
            Assert.False(b.LvlIsSelectedGo.activeSelf, "level " + level);
        }

        // ValueData's values, plus the first daily reward that the first start pays.
        ValueReedSerialization.LoadFile();
        ValueSerialized v = ValueReedSerialization.ValueSet.ValueSet[0];
        Reward day1 = DailyRewards.instance.GetReward(1);
        // plus gives the day-1 reward only to the resource whose unit name matches; for example,
        // Kamen adds to Res1 and nothing else.
        Func<string, int> plus = unit => day1.unit == unit ? day1.reward : 0;
        var res = Find<ResourVisabler>();
        Assert.Equal((v._resG + plus("Mercoxit")).ToString(), res.GoldCount.text);
        Assert.Equal((v._resC + plus("Diamonds")).ToString(), res.CrystalCount.text);
        Assert.Equal((v._res1 + plus("Kamen")).ToString(), res.Res1Count.text);
        Assert.Equal((v._res2 + plus("Vucan")).ToString(), res.Res2Count.text);
        // The energy text is the stored value over the default maximum.
        Assert.Equal(v._ener + "/" + ProviderValue.energyDefaultValue, res.Energy.text);
        AssertNoErrors();
    }

    [Fact]
    public void LoaderGoesOnToTheHouseOnceTheClientIsInitedShowingAHint()
    {
        Start();
        Run(3);
        Assert.Equal("Menu", Scene);

        // The client starts over (as after a login) and is not ready yet.
        typeof(Client).GetProperty("inited", BindingFlags.Static | BindingFlags.Public).SetValue(null, false);
        // LevelToLoad tells the loader scene which scene to open, here House.
        ProviderValue.LevelToLoad = "House";
        SceneManager.LoadScene("LoadLevel");
        Run(3);

        Assert.Equal("LoadLevel", Scene);
        // The hint must be one of the eleven texts AtName47 to AtName57.
        var hints = Enumerable.Range(47, 11).Select(i => LocalizationReedSerialization.GetNeedTextToUI("AtName" + i)).ToList();
        Assert.Contains(Find<Loader>().HintText.text, hints);

        // InitDone sets inited, after which the loader leaves for House within three steps.
        Client.Instance.InitDone();
        Assert.True(Client.inited);
        Assert.True(RunUntil(() => Scene == "House", 3));
        AssertNoErrors();
    }
}

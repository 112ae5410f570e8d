// Options, language, Facebook, the share, notifications, the rate prompt and analytics, run from the start.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using com.adjust.sdk;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test starts the game itself. Taps on buttons go through Click, which names a component
/// method as "Type.Method".
/// </summary>
public class OptionsTests : Fixture
{
    // Starts the game and opens a panel of the options (ShopManager.CallOptionsPanel, CallLangPanel, CallFbPanel).
    OptionsPanelsMetods StartAndOpen(string call)
    {
        Start();
        Run(3);
        Click("ShopManager." + call);
        Run(1);
        return Find<OptionsPanelsMetods>();
    }

    // The notifications posted through OneSignal with the text of that key.
    static List<Dictionary<string, object>> Posted(string key)
    {
        string text = LocalizationReedSerialization.GetNeedTextToUI(key);
        // The notifications are filtered by their English contents matching the localized text for
        // the key, so counting them shows how often that kind was posted.
        return OneSignal.Scheduled.Where(n => ((Dictionary<string, string>)n["contents"])["en"] == text).ToList();
    }

    [Fact]
    public void SoundTwiceTogglesTheFlagTheCrossAndTheMuteOfEachSource()
    {
        OptionsPanelsMetods panel = StartAndOpen("CallOptionsPanel");
        var audio = Camera.main.GetComponent<AudioOptions>();
        // Append adds mySource to the sound sources. The music source is left out and checked on
        // its own below.
        var sources = audio.soundSources.Append(audio.mySource).ToList();

        Click("OptionsPanelsMetods.Sound");
        Assert.True(ProviderValue.SoundIsMuted());
        Assert.True(panel.KrestiaAudio.activeSelf);
        Assert.All(sources, s => Assert.True(s.mute));
        // Muting sound leaves the music source playing.
        Assert.False(audio.myMusicSource.mute);

        Click("OptionsPanelsMetods.Sound");
        Assert.False(ProviderValue.SoundIsMuted());
        Assert.False(panel.KrestiaAudio.activeSelf);
        Assert.All(sources, s => Assert.False(s.mute));
        AssertNoErrors();
    }

    [Fact]
    public void ChangeLanguageShowsTheTextsOfRuXmlAndTheNextStartKeepsIt()
    {
        LocalizationSerialized ru = LocalizationReedSerialization.GetAndLoadFile("Ru").LocalizationSet[0];
        StartAndOpen("CallLangPanel");

        // Language 8 switches the UI to the texts of Ru, and they are compared with the Ru entries
        // loaded straight from the file.
        Click("OptionsPanelsMetods.ChangeLanguage 8");
        Assert.Equal(ru._Language, Find<Text>("Current").text);
        Assert.Equal(ru._Options, SceneKit.Label(Find<Button>("OptionsBtn")).text);

        // After a restart, LanguageId is still 8 and the options button keeps its Ru label, so the
        // choice was saved.
        Restart();
        Run(3);
        Assert.Equal(8, ProviderValue.LanguageId);
        Assert.Equal(ru._Options, SceneKit.Label(Find<Button>("OptionsBtn")).text);
        AssertNoErrors();
    }

    [Fact]
    public void CallLoginSignsInTracksAndRestartsAndLogoutFromFBSignsOut()
    {
        StartAndOpen("CallFbPanel");

        Click("OptionsPanelsMetods.CallLogin");
        // Logging in sets the user id, records one Adjust event and reloads the game through the
        // Start scene to the Menu.
        Assert.Equal(Game.FacebookUserId, FacebookManager.GetID());
        Assert.Equal(new[] { "YOUR_ADJUST_EVENT_TOKEN" }, Adjust.TrackedEvents);
        Assert.True(RunUntil(() => Scene == "Start"));
        Assert.True(RunUntil(() => Scene == "Menu"));

        Click("ShopManager.CallFbPanel");
        Run(1);
        OptionsPanelsMetods panel = Find<OptionsPanelsMetods>();
        // Once logged in, UID holds the user id and the button text switches to key AtName80.
        // Calling CallLogin again opens the logout panel instead of logging in.
        Assert.Equal(Game.FacebookUserId, ProviderValue.UID);
        Assert.Equal(LocalizationReedSerialization.GetNeedTextToUI("AtName80"), panel.LoginToFbText.text);
        Click("OptionsPanelsMetods.CallLogin");
        Assert.True(panel.FblogOutPanel.activeSelf);

        Click("OptionsPanelsMetods.LogoutFromFB 1");
        Assert.True(string.IsNullOrEmpty(FacebookManager.GetID()));
        // Logging out sets UID to the literal "Error" and reloads the Menu.
        Assert.Equal("Error", ProviderValue.UID);
        Assert.False(FB.IsLoggedIn);
        Assert.True(RunUntil(() => Scene == "Menu"));
        AssertNoErrors();
    }

    [Fact]
    public void LoginButtonBeforeTheStartHasInitializedFacebookSignsInOnceItIs()
    {
        Start();
        // No Run has happened since Start, so Facebook is not initialized yet. The login completes
        // once initialization has run.
        Click("FacebookManager.LoginButton");
        Assert.Equal(Game.FacebookUserId, FacebookManager.GetID());
        Assert.True(RunUntil(() => Scene == "Menu" && Client.inited));
        AssertNoErrors();
    }

    [Fact]
    public void OfflineCallLoginAndTryShareShowTheOfflinePanelOnlineTryShareLogsInAndShares()
    {
        StartAndOpen("CallFbPanel");
        Command("net off");
        // The offline panel is hidden until shown, and hidden again by its close button.
        Click("OptionsPanelsMetods.CallLogin");
        GameObject offline = GameObject.FindWithTag("InternetOfflinePanel");
        Assert.NotNull(offline);
        // The panel is hidden here so that the next assertion proves TryShare shows it again.
        offline.SetActive(false);
        Click("FbShare.TryShare");
        Assert.True(offline.activeSelf);
        Assert.True(string.IsNullOrEmpty(FacebookManager.GetID()));
        Assert.Empty(FB.Shares);

        Command("net on");
        // Online, TryShare logs in first and then shares once, which records a second Adjust
        // event.
        Click("FbShare.TryShare");
        Assert.Equal(Game.FacebookUserId, FacebookManager.GetID());
        Assert.Single(FB.Shares);
        Assert.Equal(new[] { "YOUR_ADJUST_EVENT_TOKEN", "ADJUST_EVENT_TOKEN" }, Adjust.TrackedEvents);

        // A later login does not share again.
        Assert.True(RunUntil(() => Scene == "Menu"));
        // Logging out and back in leaves the share count at one.
        Click("FacebookManager.Logout");
        Click("FacebookManager.LoginButton");
        Assert.Single(FB.Shares);
        AssertNoErrors();
    }

    [Fact]
    public void InitPostsTheDailyNotificationOnceAndEnergyAtZeroPostsItsRestoreTime()
    {
        Start();
        Run(6);
        Dictionary<string, object> daily = Assert.Single(Posted("DailyNotification"));
        DateTime date = DateTime.Parse(ProviderValue.GetNotificationDate("DAILY_NOTIFICATION"));
        // The daily notification falls within the next day, at 20:00 local time.
        Assert.InRange(date, DateTime.Now, DateTime.Now.AddDays(1));
        Assert.Equal(20, date.Hour);
        // The UTC time, marked as UTC, in a form that no device language changes.
        Assert.Equal(date.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss'Z'", CultureInfo.InvariantCulture), daily["send_after"]);
        // The id returned by the posted notification is saved under the same key.
        Assert.Equal(daily["id"], ProviderValue.GetNotificationId("DAILY_NOTIFICATION"));

        // Subtracting the whole energy amount brings energy to 0, which posts the restore-time
        // notification.
        ProviderValue.MinusEnergy(ProviderValue.GetEnergy());
        Assert.True(RunUntil(() => Posted("EnergyNotification").Count > 0));
        Dictionary<string, object> energy = Assert.Single(Posted("EnergyNotification"));
        Assert.Equal(ProviderValue.GetEnergyRestoreDataTime().ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss'Z'", CultureInfo.InvariantCulture), energy["send_after"]);
        // The energy change does not post the daily notification again.
        Assert.Single(Posted("DailyNotification"));
        AssertNoErrors();
    }

    [Fact]
    public void PastLevelTwentyAfterAWonGameAndMoreThanTenCallsCamStartShowsTheRatePrompt()
    {
        Start();
        Run(3);
        // Twenty "Lvl" calls open levels up to 21, which is past level twenty.
        for (int i = 0; i < 20; i++)
        {
            Command("gui Lvl");
        }
        // As a won level does.
        ProviderValue.LastGameResult(true);
        for (int i = 0; i < 10; i++)
        {
            // None of the first ten calls shows the prompt. The next check, made during the
            // restart, is the one that shows it.
            Assert.False(ProviderValue.ShowProposToVoteGame());
        }

        Restart();
        Run(3);

        GameObject prompt = GameObject.Find("RateApp(Clone)");
        Assert.NotNull(prompt);
        // The prompt is created as a child of the object tagged Canvas.
        Assert.Equal("Canvas", prompt.transform.parent.gameObject.tag);
        AssertNoErrors();
    }

    [Fact]
    public void LeavingLevelOneForLevelTwoIsTrackedByAdjust()
    {
        Start();
        Run(3);
        // A single "Lvl" call moves the game from level 1 to level 2, and this adds the event
        // checked last in Adjust's list.
        Command("gui Lvl");
        Assert.Equal("nrjntl", Adjust.TrackedEvents.Last());
        AssertNoErrors();
    }
}

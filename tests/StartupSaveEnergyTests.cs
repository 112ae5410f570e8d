// Start-up, the cloud save and energy, run from the start.
using System;
using System.Globalization;
using System.IO;
using Xunit;

public class StartupSaveEnergyTests : Fixture
{
    // Level 1 from the map (through the comics and the loader), leaving the level session open.
    static void EnterLevelOne()
    {
        Click("NewMapController.ShowPrestartmenu 1");
        Click("NewMapController.StartLevel");
        Click("SimpleLoader.LoadLevel");
        Assert.True(RunUntil(() => Scene == "TrainLevel"));
    }

    // Starts, logs in to Facebook and adds gold, which uploads the save; the gold it ends with.
    int StartLogInAndUploadMoreGold()
    {
        Start();
        Run(3);
        Click("FacebookManager.LoginButton");
        Assert.True(RunUntil(() => Scene == "Menu" && Client.inited && Find<ResourVisabler>() != null));
        Command("gui Plus");
        int gold = ProviderValue.GetGold();
        Run(2);
        return gold;
    }

    [Fact]
    public void AStartRestoresTheSaveItWroteAndTakesOneEnergyForAnUnfinishedLevel()
    {
        Start();
        Run(3);
        Assert.True(File.Exists(Client.saveDataPath));
        Command("gui Plus");
        int gold = ProviderValue.GetGold();
        EnterLevelOne();

        Restart();
        Run(3);

        Assert.Equal("Menu", Scene);
        var res = Find<ResourVisabler>();
        Assert.Equal(gold.ToString(), res.GoldCount.text);
        Assert.Equal("19/20", res.Energy.text);
        Assert.True(ProviderValue.GameSessionIsFinished());
        AssertNoErrors();
    }

    [Fact]
    public void AGoldChangeUploadsTheSaveTheSameUserOnAnotherDeviceDownloadsItAndAnUploadFindingItTakesIt()
    {
        string first = DataPath;
        int gold = StartLogInAndUploadMoreGold();

        Restart(NewFolder(), "second-device");
        Run(3);
        Assert.NotEqual(gold, ProviderValue.GetGold());
        Click("FacebookManager.LoginButton");
        Run(6);

        Assert.Equal("Menu", Scene);
        Assert.Equal(gold.ToString(), Find<ResourVisabler>().GoldCount.text);

        // The second device opens level 2 (a save of a later second of the clock); the first one, started offline,
        // finds that save on its next upload and takes it.
        System.Threading.Thread.Sleep(1000);
        Command("gui Lvl");
        Run(3);
        Restart(first);
        Command("net off");
        Run(3);
        Command("net on");
        Command("gui Plus");
        Run(6);
        Assert.Equal(2, ProviderValue.GetOpnLvl());
        AssertNoErrors();
    }

    [Fact]
    public void ASaveUploadedUnderOneCultureIsReadAtTheNextStartUnderAnother()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        try
        {
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            int gold = StartLogInAndUploadMoreGold();

            CultureInfo.CurrentCulture = new CultureInfo("ar-SA");
            Restart();
            Assert.True(RunUntil(() => Scene == "Menu" && Client.inited));
            Assert.Equal(gold, ProviderValue.GetGold());
            // The reminders' dates come with the save; the next post reads them.
            Run(6);
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
        AssertNoErrors();
    }

    [Fact]
    public void SpendingTheLastEnergyStartsTheRestoreScheduleAndItsNotification()
    {
        Start();
        Run(3);
        ProviderValue.MinusEnergy(ProviderValue.GetEnergy() - 1);
        EnterLevelOne();

        // Leaving a level through the pause menu costs one energy.
        DateTime spent = DateTime.Now;
        Click("GameProcessController.GoToMainMenu");
        Assert.True(RunUntil(() => Scene == "Menu"));
        Assert.True(RunUntil(() => !string.IsNullOrEmpty(ProviderValue.GetNotificationId("ENERGY_NOTIFICATION"))));

        DateTime restore = ProviderValue.GetEnergyRestoreDataTime();
        Assert.InRange(restore, spent.AddSeconds(20 * 600 - 1), DateTime.Now.AddSeconds(20 * 600));
        Assert.Equal(restore.ToString(CultureInfo.InvariantCulture), ProviderValue.GetNotificationDate("ENERGY_NOTIFICATION"));
        var res = Find<ResourVisabler>();
        Assert.Equal("0/20", res.Energy.text);
        Assert.Matches(@"^0\d:\d\d$", res.TimeResetValue.text);
        AssertNoErrors();
    }
}

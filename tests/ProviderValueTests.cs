// ProviderValue's resource writers and check sums, the energy restore schedule, and the save file of Client.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each fact resets ProviderValue with SetDefaultalues before it measures changes, so the expected
/// values can be written as deltas from known starting values. Each fact ends with AssertNoErrors.
/// </summary>
public class ProviderValueTests : Fixture
{
    // RePr's formula: resources + open level + the sixteen character levels + one for each opened character.
    static int Sum()
    {
        // The two resources, crystals, gold and the open level each add their raw value to the
        // sum.
        int sum = ProviderValue.GetRes1() + ProviderValue.GetRes2() + ProviderValue.GetCryst() + ProviderValue.GetGold() + ProviderValue.GetOpnLvl();
        // Indices 0 to 15. An opened character adds 1 on top of its level, so a character at level
        // 2 that is opened contributes 3.
        return sum + Enumerable.Range(0, 16).Sum(i => ProviderValue.GetLvlChydik(i) + (ProviderValue.GetInfoOpnChidikOrNot(i) ? 1 : 0));
    }

    [Fact]
    public void EveryWriterChangesItsValueCountsASaveAndRewritesBothCheckSums()
    {
        ProviderValue.SetDefaultalues();
        int r1 = ProviderValue.GetRes1(), r2 = ProviderValue.GetRes2(), gold = ProviderValue.GetGold(), cryst = ProviderValue.GetCryst();
        int level = ProviderValue.GetOpnLvl(), ch3 = ProviderValue.GetLvlChydik(3);
        // Character 5 must start closed, so that the later SetOpnChtdik(5) is a change the final
        // assert can see.
        Assert.False(ProviderValue.GetInfoOpnChidikOrNot(5));

        // There are eleven writers, one per mutator. The loop expects the save counter to go up by
        // exactly one for every call, whatever the writer.
        var writers = new Action[]
        {
            () => ProviderValue.PlusRes1(5), () => ProviderValue.MinesRes1(2), () => ProviderValue.PlusRes2(4), () => ProviderValue.MinesRes2(1),
            () => ProviderValue.PlusGold(30), () => ProviderValue.MinesGold(4), () => ProviderValue.PlusCrist(3), () => ProviderValue.MinesCrist(1),
            ProviderValue.OpnNLvlPlus, () => ProviderValue.UpLvlChydik(3), () => ProviderValue.SetOpnChtdik(5),
        };
        for (int i = 0; i < writers.Length; i++)
        {
            writers[i]();
            // After the reset the counter starts so that writer i leaves it at i + 1; a writer
            // that saved twice or not at all would break the count.
            Assert.Equal(i + 1, ProviderValue.GetSaveNumber());
            // Both check sums are recomputed after every single write, not only at the end:
            // Progress holds Sum() itself and ReD holds Sum() plus 938.
            Assert.Equal(Sum(), PlayerPrefs.GetInt("Progress"));
            Assert.Equal(Sum() + 938, PlayerPrefs.GetInt("ReD"));
        }

        // Net deltas of the writers: Res1 +5−2 = +3, Res2 +4−1 = +3, gold +30−4 = +26, crystals
        // +3−1 = +2, and +1 each for the open level and character 3.
        Assert.Equal(new[] { r1 + 3, r2 + 3, gold + 26, cryst + 2, level + 1, ch3 + 1 },
            new[] { ProviderValue.GetRes1(), ProviderValue.GetRes2(), ProviderValue.GetGold(), ProviderValue.GetCryst(), ProviderValue.GetOpnLvl(), ProviderValue.GetLvlChydik(3) });
        Assert.True(ProviderValue.GetInfoOpnChidikOrNot(5));
        AssertNoErrors();
    }

    [Fact]
    public void TheRestoreScheduleCreditsOneEnergyPerWhole600SecondsAndEndsWhenAllAreCredited()
    {
        ProviderValue.SetDefaultalues();
        // Emptying the bar starts a schedule with a stored end time. The time read here is the end
        // of the whole refill.
        ProviderValue.SetEnergy(0);
        DateTime end = ProviderValue.GetEnergyRestoreDataTime();

        // 1250 s of the schedule have passed: two whole intervals, 550 s to the third.
        PlayerPrefs.SetString(ProviderValue._DateTimeEnergy, end.AddSeconds(-1250).ToString());
        // The call both credits the whole intervals that have passed and returns the wait until
        // the next one. 1250 = 2×600 + 50, so 2 units are added and 600 − 50 = 550 s remain; the
        // range leaves 5 s for the clock moving during the test.
        TimeSpan next = ProviderValue.GetTimeToEnergyRestore();
        Assert.Equal(2, ProviderValue.GetEnergy());
        Assert.InRange(next.TotalSeconds, 545, 550);
        // Intervals already credited are not credited again.
        ProviderValue.GetTimeToEnergyRestore();
        Assert.Equal(2, ProviderValue.GetEnergy());

        // The end time has passed: the other 18 units come, and the schedule is cleared.
        PlayerPrefs.SetString(ProviderValue._DateTimeEnergy, DateTime.Now.AddSeconds(-1).ToString());
        // With the end time in the past, the remaining 18 units are added to the 2 already
        // credited, which gives 20.
        ProviderValue.GetTimeToEnergyRestore();
        Assert.Equal(20, ProviderValue.GetEnergy());
        Assert.False(PlayerPrefs.HasKey(ProviderValue._DateTimeEnergy));
        // The count of intervals already credited is kept under its own key, and that key is
        // removed together with the end time.
        Assert.False(PlayerPrefs.HasKey(ProviderValue._EnergyToRestoreCounter));
        // With no schedule stored, the call returns zero and changes nothing.
        Assert.Equal(TimeSpan.Zero, ProviderValue.GetTimeToEnergyRestore());
        Assert.Equal(20, ProviderValue.GetEnergy());
        AssertNoErrors();
    }

    [Fact]
    public void ClientLoadReadsBackEveryValueOfTheFileClientSaveWrote()
    {
        ProviderValue.SetDefaultalues();
        ProviderValue.PlusGold(7);
        ProviderValue.PlusRes2(4);
        ProviderValue.OpnNLvlPlus();
        ProviderValue.UpLvlChydik(3);
        ProviderValue.SetOpnChtdik(5);
        ProviderValue.SetEnergy(13);
        ProviderValue.LanguageId = 8;
        ProviderValue.Scroll = 0.37f;
        // These raw keys are set directly so that the snapshot also covers values the save file
        // carries besides ProviderValue's own.
        PlayerPrefs.SetString("DAILY_NOTIFICATION", "daily-7");
        PlayerPrefs.SetString("DAILY_NOTIFICATION_DATE", "05/06/2024 10:20:30");
        PlayerPrefs.SetInt("LastReward", 3);
        PlayerPrefs.SetString("LastRewardTime", "05/05/2024 09:00:00");
        PlayerPrefs.SetInt("DebugTime", 2);
        PlayerPrefs.SetInt("TreeTutorialIsShown", 1);
        // values is a delegate, so it is called twice: once after Save and once after Load. The
        // two arrays must match element by element, including the joined level:opened string for
        // all sixteen characters.
        Func<object[]> values = () => new object[]
        {
            ProviderValue.GetOpnLvl(), ProviderValue.GetEnergy(), ProviderValue.GetRes1(), ProviderValue.GetRes2(),
            ProviderValue.GetCryst(), ProviderValue.GetGold(), ProviderValue.LanguageId, ProviderValue.Scroll,
            PlayerPrefs.GetString("DAILY_NOTIFICATION"), PlayerPrefs.GetString("DAILY_NOTIFICATION_DATE"),
            PlayerPrefs.GetString("REWARD_NOTIFICATION"), PlayerPrefs.GetString("ENERGY_NOTIFICATION_DATE"),
            PlayerPrefs.GetInt("LastReward"), PlayerPrefs.GetString("LastRewardTime"), PlayerPrefs.GetInt("DebugTime"),
            PlayerPrefs.GetInt("TreeTutorialIsShown"),
            string.Join(" ", Enumerable.Range(0, 16).Select(i => ProviderValue.GetLvlChydik(i) + ":" + ProviderValue.GetInfoOpnChidikOrNot(i))),
        };
        // The reward notification is left unset, so the snapshot also records that it is absent.
        Assert.Null(ProviderValue.GetNotificationId("REWARD_NOTIFICATION"));
        Client.Instance.Save();
        object[] saved = values();

        // Another device holding only that file (as a download leaves it) loads it.
        string device = NewFolder();
        // Only save.dat reaches the new folder; nothing else from the first device's data is
        // copied.
        File.Copy(Client.saveDataPath, Path.Combine(device, "save.dat"));
        // Statics and other shared state are reset before the game is configured on the new
        // folder, so nothing survives in memory. The zero gold that follows confirms this.
        GameStatics.Reset();
        StandIns.ResetAll();
        Game.Configure(device);
        Assert.Equal(0, ProviderValue.GetGold());

        Assert.True(Client.Instance.Load());
        Assert.Equal(saved, values());
        // Language id 8 reads back as the string Ru.
        Assert.Equal("Ru", ProviderValue.LanguageIdString);
        // Load leaves the ReD check sum matching the loaded values.
        Assert.Equal(Sum() + 938, PlayerPrefs.GetInt("ReD"));
        AssertNoErrors();
    }
}

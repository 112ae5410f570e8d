// The data files of src/Resources load through their own loaders and hold what the jobs read.
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>
/// Through Fixture, every test starts with the static fields of the game's assembly put back as
/// first recorded, and with a new data folder and save server.
/// </summary>
public class DataTests : Fixture
{
    /// <summary>
    /// These keys are checked in every language, together with AtName1 to AtName88, which makes 102
    /// keys per language.
    /// </summary>
    static readonly string[] NamedKeys =
    {
        "TutorialText1", "TutorialText2", "TutorialText3", "Reward", "DailyReward", "YouGotReward", "GetIt",
        "YouCanGetReward", "ComeBackReward", "Day", "EnergyNotification", "DailyNotification", "RewardNotification", "LangCode"
    };

    [Fact]
    public void ValuesCharactersBoardsAndTasksLoad()
    {
        ValueReedSerialization.LoadFile();
        Assert.Equal(20, ValueReedSerialization.ValueSet.ValueSet[0]._ener);
        ChydikireedSerialization.LoadFile("ChydikiData");
        // Assert.Equal compares the two sequences in order, so the character data must list unic
        // indices 0, 1, ..., 15 exactly once each and in that order.
        Assert.Equal(Enumerable.Range(0, 16), ChydikireedSerialization.ChydikiSet.ChydikiSet.Select(c => c._unicIndex));

        for (int level = 1; level <= 4; level++)
        {
            BoardreedSerialization.LoadFile(level.ToString());
            MatrixPosBtnSerialized[] cells = BoardreedSerialization._boardSet.infoBtn;
            // 169 cells make a 13 by 13 grid. A cell with an even V or H may only be Empty,
            // obstracleH or obstracleHSoft.
            Assert.Equal(169, cells.Length);
            Assert.All(cells.Where(c => c.Vight % 2 == 0 || c.Height % 2 == 0),
                c => Assert.True(c._state == StateBtn.Empty || c._state == StateBtn.obstracleH || c._state == StateBtn.obstracleHSoft));

            TaskrReedSerialization.LoadFile(level.ToString());
            TaskSerialized task = TaskrReedSerialization.TaskSet.TaskSet[0];
            // InRange includes both ends, so a first task of 1 or 10 steps passes.
            Assert.InRange(task._Step, 1, 10);
            Assert.True(task._costEner > 0);
            Assert.True(task._ColR + task._ColG + task._ColB + task._ColY + task._ColC > 0);
            // Level 1 must be TrainLocation, and level n above 1 must be LocationType value n - 2;
            // level 3, for example, gives (LocationType)1.
            Assert.Equal(level == 1 ? LocationType.TrainLocation : (LocationType)(level - 2), task._typeLocation);
            // Level 1 must not have a positive kill count matching _toKillEnemy, while every later
            // level must have both.
            Assert.Equal(level > 1, task._KilE > 0 && task._toKillEnemy == task._KilE);
            for (int e = 0; e < task._KilE; e++)
            {
                // Each of the first _KilE enemies needs a positive id and a positive
                // step-to-action count, and the weakness array must hold 5 entries.
                Assert.True(task._en[e] > 0 && task._enStepToAction[e] > 0 && task._enWeak.Length == 5);
            }
        }

        // level 3: an in-cell obstacle, a soft one and a crystal; its enemy has a protection, a weakness and a power
        BoardreedSerialization.LoadFile("3");
        // The loop ended on level 4, so level 3 is loaded again before its own content is checked.
        List<MatrixPosBtnSerialized> three = BoardreedSerialization._boardSet.infoBtn.ToList();
        Assert.Contains(three, c => c._state == StateBtn.obstracleM);
        Assert.Contains(three, c => c._state == StateBtn.obstracleMSoft && c._color != ColorBtn.crystal && c.HpObs > 0);
        Assert.Contains(three, c => c._color == ColorBtn.crystal);
        TaskrReedSerialization.LoadFile("3");
        TaskSerialized enemy = TaskrReedSerialization.TaskSet.TaskSet[0];
        Assert.NotEqual(EnemyProtect.NoneProt, enemy._enProt[0]);
        Assert.NotEqual(EnemyWeakness.NoneWeak, enemy._enWeak[0]);
        Assert.NotEqual(EnemySpPower.pow5, enemy._enSpPower[0]);
    }

    [Theory]
    [InlineData(0, "en")]
    [InlineData(1, "es")]
    [InlineData(2, "pt")]
    [InlineData(3, "fr")]
    [InlineData(4, "de")]
    [InlineData(5, "zh")]
    [InlineData(6, "ja")]
    [InlineData(7, "it")]
    [InlineData(8, "ru")]
    public void EveryTextKeyHasATextInEachLanguage(int id, string code)
    {
        // the setter loads both language files of that id
        ProviderValue.LanguageId = id;
        LocalizationReedSerialization.LoadFile(ProviderValue.LanguageIdString);
        ChudikiLocalizationReedSerialization.LoadFile(ProviderValue.LanguageIdStringForChudicInfo);

        // The key is passed as the message, so a failure names the missing key. A text of "Eror"
        // fails the same way an empty one does.
        foreach (string key in NamedKeys.Concat(Enumerable.Range(1, 88).Select(i => "AtName" + i)))
        {
            string text = LocalizationReedSerialization.GetNeedTextToUI(key);
            Assert.False(string.IsNullOrEmpty(text) || text == "Eror", key);
        }
        Assert.Equal(code, LocalizationReedSerialization.GetNeedTextToUI("LangCode"));
        // Only language 0 may leave AtName12 as "English", so every other language must give it a
        // different text.
        Assert.Equal(id == 0, LocalizationReedSerialization.GetNeedTextToUI("AtName12") == "English");
        Assert.Equal("You got 5 Gold!", string.Format(LocalizationReedSerialization.GetNeedTextToUI("YouGotReward"), 5, "Gold"));
        // The sixteen characters match the unic indices 0 to 15 checked in the first test.
        for (int c = 0; c < 16; c++)
        {
            Assert.False(string.IsNullOrEmpty(ChudikiLocalizationReedSerialization.GetTextTiChudikiInfo(c)));
        }
    }
}

/*
 * Keeps the game's persistent player state in PlayerPrefs behind static accessors: currencies,
 * energy, opened level, per-character levels and open flags, notification records, settings and
 * timers. Each currency, opened-level and character change bumps a save counter, writes the new
 * value, then calls RePr. RePr recomputes a running total of those values into two keys, uploads
 * through Client.Instance and raises OnAnyResChanged. Energy runs a separate restore cycle:
 * reaching zero stores a target time and counters, GetTimeToEnergyRestore later turns elapsed time
 * into restored energy, and notification scheduling follows each change. SetDefaultalues must run
 * before the parameterless SetBaseValue, which reads the first loaded default entry.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using com.adjust.sdk;

public static class ProviderValue
{
    static readonly string IdGmame = "2620808";

    static readonly string UserId = "UID";
    public static string getIdGame { get { return IdGmame; } }

    /// <summary>
    /// Stored as a string under the UID key; reading before any set returns the GetString default.
    /// </summary>
    public static string UID
    {
        set
        {
            PlayerPrefs.SetString(UserId, value);
        }
        get
        {
            return PlayerPrefs.GetString(UserId);
        }
    }

    /// <summary>
    /// Holds the entries loaded by SetDefaultalues; only the first entry is read, by the
    /// parameterless SetBaseValue.
    /// </summary>
    static List<ValueSerialized> Value = new List<ValueSerialized>();
    public static string LevelToLoad = "Menu";

    /// <summary>
    /// Loads the defaults file, keeps its entry list in Value, then writes the starting state. The
    /// load must come first because SetBaseValue indexes Value[0], which throws on the empty
    /// initial list.
    /// </summary>
    public static void SetDefaultalues()
    {
        ValueReedSerialization.LoadFile();
        Value = ValueReedSerialization.ValueSet.ValueSet;
        SetBaseValue();
    }

    /// <summary>
    /// Returns the time text RegisterNotification stored under the name plus _DATE, or null when
    /// nothing was registered.
    /// </summary>
    public static string GetNotificationDate(string name)
    {
        return PlayerPrefs.GetString(name + "_DATE", null);
    }

    /// <summary>
    /// Records a scheduled notification as two keys: the id under its name and its time under the
    /// name plus _DATE. The time uses the invariant culture so it reads back the same in any
    /// locale. Then saves and uploads.
    /// </summary>
    public static void RegisterNotification(Notification n, string id)
    {
        PlayerPrefs.SetString(n.name, id);
        PlayerPrefs.SetString(n.name + "_DATE", n.time.ToString(CultureInfo.InvariantCulture));
        Client.Instance.SaveAndUpload();
    }

    /// <summary>
    /// Returns the id stored by RegisterNotification, or null if the name has no record.
    /// </summary>
    public static string GetNotificationId(string name)
    {
        return PlayerPrefs.GetString(name, null);
    }

    /// <summary>
    /// Removes both keys RegisterNotification writes for this name, then saves and uploads.
    /// </summary>
    public static void ClearNotification(string name)
    {
        PlayerPrefs.DeleteKey(name);
        PlayerPrefs.DeleteKey(name + "_DATE");
        Client.Instance.SaveAndUpload();
    }

    public delegate void AnyResChanged();
    /// <summary>
    /// Raised at the end of every RePr and every ActionForEnergyNotification call, so listeners
    /// hear of currency, level, character and energy-notification changes.
    /// </summary>
    public static event AnyResChanged OnAnyResChanged;
    #region Common USD Prefs
    /// <summary>
    /// PlayerPrefs keys for stored values. RePr and PrGe sum the resource, level and character
    /// keys; energy and the remaining keys stay out of that total.
    /// </summary>
    static readonly string _res1 = "Res1";
    static readonly string _res2 = "Res2";
    static readonly string _gold = "ResG";
    static readonly string _cyst = "ResC";
    static readonly string _energ = "EnerCount";
    static readonly string _first = "first";
    static readonly string _lv = "LvlOpn";
    static readonly string _pr = "Progress";
    /// <summary>
    /// _pr holds the recomputed total and _pc that total plus 938; ChFirst checks both against a
    /// fresh sum.
    /// </summary>
    static readonly string _pc = "ReD";

    /// <summary>
    /// Public, unlike the other keys. The two energy counters hold the units already restored and
    /// the units due in the current restore cycle.
    /// </summary>
    public static readonly string _DateTimeVideo = "Video_Dt";
    public static readonly string _DateTimeEnergy = "Energ_Dt";
    public static readonly string _EnergyRestoredCounter = "Energ_RestCnt";
    public static readonly string _EnergyToRestoreCounter = "Energ_ToCnt";
    static readonly string _DateTimePush = "Push_Dt";
    static readonly string _DateTimeVote = "VoteGame_Dt";
    static readonly string _CountRunAppInDay = "ToVoteCount";
    static readonly string _AllreadyVote = "VoteYes";
    static readonly string _LastGameVin = "LtsGame";
    static readonly string _startGameSession = "StartGameSession";
    static readonly string _costGameSession = "CostGameSession";

    #region Sslots
    static readonly string _Sound = "Sound";
    static readonly string _Music = "Music";
    #endregion
    #region Chudiki L
    /// <summary>
    /// One level key per character index from 0 to 15. Every index passed to the character methods
    /// must fall in that range, or the array lookup throws.
    /// </summary>
    static readonly string[] chLvL = new string[]
    {
        "ch0Lv","ch1Lv","ch2Lv","ch3Lv",
        "ch4Lv","ch5Lv","ch6Lv","ch7Lv",
        "ch8Lv","ch9Lv","ch10Lv","ch11Lv",
        "ch12Lv","ch13Lv","ch14Lv","ch15Lv"
    };

    /// <summary>
    /// Matching open-flag keys: a stored 1 means open, while 0 or a missing key means closed.
    /// </summary>
    static readonly string[] chOpN = new string[]
    {
        "ch0Op","ch1Op","ch2Op","ch3Op",
        "ch4Op","ch5Op","ch6Op","ch7Op",
        "ch8Op","ch9Op","ch10Op","ch11Op",
        "ch12Op","ch13Op","ch14Op","ch15Op"
    };
    #endregion
    static readonly string MemberMapPosScrollbur = "Scrollbur";
    static readonly string _IdLanguage = "Lang";
    static readonly string _SaveNumber = "SaveNumber";
    #endregion

    #region Game Session 

    /// <summary>
    /// StartGameSession stores 1 and StopGameSession stores 0. GameSessionIsFinished treats a
    /// missing key as finished.
    /// </summary>
    public static void StartGameSession()
    {
        PlayerPrefs.SetInt(_startGameSession, 1);
    }

    public static void StopGameSession()
    {
        PlayerPrefs.SetInt(_startGameSession, 0);
    }

    public static bool GameSessionIsFinished()
    {
        return PlayerPrefs.GetInt(_startGameSession, 0) == 0;
    }

    /// <summary>
    /// Stores a cost for the session; GetGameSessionCost returns 0 when unset.
    /// </summary>
    public static void SetGameSessionCost(int value)
    {
        PlayerPrefs.SetInt(_costGameSession, value);
    }

    public static int GetGameSessionCost()
    {
        return PlayerPrefs.GetInt(_costGameSession, 0);
    }

    #endregion

    #region Energy Application
    /// <summary>
    /// Increments the save counter. Each currency, opened-level and character write calls this
    /// first, but energy changes do not.
    /// </summary>
    public static void PlusSaveNumer()
    {
        int saveNumber = GetSaveNumber();
        saveNumber++;
        SetSaveNumber = saveNumber;
    }
    /// <summary>
    /// Adds count with no clamping or overflow check, then RePr refreshes the totals and uploads.
    /// The Mines and other Plus methods below follow the same steps, so spending more than the
    /// balance stores a negative value.
    /// </summary>
    public static void PlusRes1(int count)
    {
        PlusSaveNumer();
        int save = GetRes1();
        save = save + count;
        PlayerPrefs.SetInt(_res1, save);
        RePr();
    }
    public static void MinesRes1(int count)
    {
        PlusSaveNumer();
        int save = GetRes1();
        save = save - count;
        PlayerPrefs.SetInt(_res1, save);
        RePr();
    }

    public static void PlusRes2(int count)
    {
        PlusSaveNumer();
        int save = GetRes2();
        save = save + count;
        PlayerPrefs.SetInt(_res2, save);
        RePr();
    }
    public static void MinesRes2(int count)
    {
        PlusSaveNumer();
        int save = GetRes2();
        save = save - count;
        PlayerPrefs.SetInt(_res2, save);
        RePr();
    }
    public static void PlusGold(int count)
    {
        PlusSaveNumer();
        int save = GetGold();
        save = save + count;
        PlayerPrefs.SetInt(_gold, save);
        RePr();
    }
    public static void MinesGold(int count)
    {
        PlusSaveNumer();
        int save = GetGold();
        save = save - count;
        PlayerPrefs.SetInt(_gold, save);
        RePr();
    }
    public static void PlusCrist(int count)
    {
        PlusSaveNumer();

        int save = GetCryst();
        save = save + count;
        PlayerPrefs.SetInt(_cyst, save);
        RePr();
    }
    public static void MinesCrist(int count)
    {
        PlusSaveNumer();

        int save = GetCryst();
        save = save - count;
        PlayerPrefs.SetInt(_cyst, save);
        RePr();
    }

    #region Energy
    public delegate void EnergyTimeChanged();
    /// <summary>
    /// Raised when a restore cycle starts, when it is cleared, or when GetTimeToEnergyRestore
    /// grants energy.
    /// </summary>
    public static event EnergyTimeChanged OnEnergyTimeChanged;

    /// <summary>
    /// Full energy: a restore cycle refills up to this count, one unit per
    /// energyRestoreTimeSeconds.
    /// </summary>
    public static readonly int energyDefaultValue = 20;
    public static readonly int energyRestoreTimeSeconds = 600; // 10 minute

    /// <summary>
    /// In-memory copy of the restore target time; the string under _DateTimeEnergy is what gets
    /// read back each time.
    /// </summary>
    private static DateTime lastRestoreTime = DateTime.MinValue;
    private static int energyRestoreCounter = 0;

    /// <summary>
    /// Backed directly by PlayerPrefs, defaulting to 0 when unset.
    /// </summary>
    private static int energy
    {
        get
        {
            return PlayerPrefs.GetInt(_energ, 0);
        }
        set
        {
            PlayerPrefs.SetInt(_energ, value);
        }
    }

    /// <summary>
    /// Both Plus and Minus route through SetEnergy, so the result is clamped at 0 and saved;
    /// nothing caps it at energyDefaultValue.
    /// </summary>
    public static void PlusEnergy(int value)
    {
        SetEnergy(energy + value);
    }

    public static void MinusEnergy(int value)
    {
        SetEnergy(energy - value);
    }

    public static int GetEnergy()
    {
        return energy;
    }

    public static void CheckEnergyTimeAndValue()
    {
    }

    /// <summary>
    /// Stores max(0, value); when that lands on 0, a fresh restore cycle starts before the upload.
    /// Example: energy 3 minus 5 stores 0 and schedules 20 units over 12000 seconds. Returns the
    /// stored value.
    /// </summary>
    public static int SetEnergy(int value)
    {
        energy = Mathf.Max(0, value);
        if (GetEnergy() == 0)
        {
            SetEnergyRestoreSystem();
        }
        Client.Instance.SaveAndUpload();
        return energy;
    }

    /// <summary>
    /// Starts a restore cycle. Clearing first wipes the old keys, then the target becomes now plus
    /// 600 seconds per missing unit: at energy 0 that is 20 units, or 12000 seconds. Counters start
    /// at 0 restored of energyToRestore due. ActionForEnergyNotification then registers the
    /// notification, because the target lies ahead and energy is 0.
    /// </summary>
    public static void SetEnergyRestoreSystem()
    {
        ClearEnergyDataTime();
        int energyToRestore = energyDefaultValue - GetEnergy();
        lastRestoreTime = DateTime.Now.AddSeconds(energyRestoreTimeSeconds * energyToRestore);
        PlayerPrefs.SetString(_DateTimeEnergy, lastRestoreTime.ToString());
        PlayerPrefs.SetInt(_EnergyRestoredCounter, 0);
        PlayerPrefs.SetInt(_EnergyToRestoreCounter, energyToRestore);
        ActionForEnergyNotification();
        if (OnEnergyTimeChanged != null)
            OnEnergyTimeChanged();
    }

    /// <summary>
    /// Returns the wait until the next unit and grants any units already earned since the cycle
    /// started.
    /// </summary>
    public static TimeSpan GetTimeToEnergyRestore()
    {
        // Energy is below full but no schedule exists, so one is started and the method recurses.
        // The second call finds the key and takes the branch below, which ends the recursion.
        if (GetEnergy() < energyDefaultValue && !PlayerPrefs.HasKey(_DateTimeEnergy))
        {
            SetEnergyRestoreSystem();
            return GetTimeToEnergyRestore();
        }

        if (PlayerPrefs.HasKey(_DateTimeEnergy))
        {
            // The time was saved with ToString and is parsed with DateTime.Parse, both in the
            // current culture.
            lastRestoreTime = DateTime.Parse(PlayerPrefs.GetString(_DateTimeEnergy));
            TimeSpan resultTime = lastRestoreTime - DateTime.Now;

            if (resultTime < TimeSpan.Zero)
                resultTime = TimeSpan.Zero;

            int cnt = PlayerPrefs.GetInt(_EnergyToRestoreCounter);
            int currCnt = PlayerPrefs.GetInt(_EnergyRestoredCounter);

            // Trace: cnt 20 with 10500 seconds left gives elapsedSeconds 1500 and intervals 2 by
            // integer division, so with 0 restored 2 units are added. seconds is 10500 mod 600,
            // which is 300, a five-minute wait.
            int elapsedSeconds = energyRestoreTimeSeconds * cnt - (int)resultTime.TotalSeconds;
            int intervals = Mathf.FloorToInt((float)(elapsedSeconds / energyRestoreTimeSeconds));

            // Subtracting the units already granted keeps repeated calls from granting the same
            // interval twice.
            int energyToRestore = Mathf.Max(0, intervals - currCnt);
            int seconds = (int)resultTime.TotalSeconds % energyRestoreTimeSeconds;
            if (energyToRestore > 0)
            {
                // PlusEnergy goes through SetEnergy, and the result here is at least 1, so the
                // running cycle is not restarted.
                PlusEnergy(energyToRestore);

                int newCurrCounter = currCnt + energyToRestore;
                PlayerPrefs.SetInt(_EnergyRestoredCounter, newCurrCounter);
                if (OnEnergyTimeChanged != null)
                    OnEnergyTimeChanged();

                // Once every due unit is granted, the schedule keys are removed; the next call
                // with energy below full starts a new cycle.
                if (newCurrCounter >= cnt)
                    ClearEnergyDataTime();
            }

            return TimeSpan.FromSeconds(seconds);
        }

        // No schedule exists and energy is at or above full, so there is nothing to wait for.
        return TimeSpan.Zero;
    }

    /// <summary>
    /// Clears the energy notification when the target time has passed or no schedule exists, since
    /// GetEnergyRestoreDataTime then gives MinValue. It registers one for the target time only
    /// while energy is 0. Each of those two branches saves and uploads, and OnAnyResChanged fires
    /// on every call.
    /// </summary>
    public static void ActionForEnergyNotification()
    {
        DateTime date = GetEnergyRestoreDataTime();

        if (DateTime.Compare(date, DateTime.Now) <= 0)
        {
            LocalNotificationsController.Instance.ClearNotification("ENERGY_NOTIFICATION");


            Client.Instance.SaveAndUpload();
        }
        else if (GetEnergy() == 0)
        {
            LocalNotificationsController.Instance.RegisterNotification("ENERGY_NOTIFICATION", "EnergyNotification", date);

            Client.Instance.SaveAndUpload();
        }
        if (OnAnyResChanged != null)
            OnAnyResChanged();
    }

    /// <summary>
    /// Returns DateTime.MinValue when no schedule is stored, which ActionForEnergyNotification
    /// treats as already passed.
    /// </summary>
    public static DateTime GetEnergyRestoreDataTime()
    {
        string val = PlayerPrefs.GetString(_DateTimeEnergy, null);
        return string.IsNullOrEmpty(val) ? DateTime.MinValue : DateTime.Parse(val);
    }

    /// <summary>
    /// Resets the cached time and deletes the three schedule keys, then refreshes the notification.
    /// With no key left, that refresh always takes the clear branch.
    /// </summary>
    public static void ClearEnergyDataTime()
    {
        lastRestoreTime = DateTime.MinValue;
        PlayerPrefs.DeleteKey(_DateTimeEnergy);
        PlayerPrefs.DeleteKey(_EnergyRestoredCounter);
        PlayerPrefs.DeleteKey(_EnergyToRestoreCounter);
        ActionForEnergyNotification();

        if (OnEnergyTimeChanged != null)
            OnEnergyTimeChanged();
    }

    /// <summary>
    /// Spends goldCount gold for goldCount / 2 energy, rounded down, so 9 gold gives 4. Energy is
    /// added before the gold is removed. Returns false with nothing changed when gold is short.
    /// </summary>
    public static bool ByEnergyForGold(int goldCount)
    {
        if (goldCount <= GetGold())
        {
            PlusEnergy(goldCount / 2);
            MinesGold(goldCount);
            return true;
        }
        return false;
    }

    #endregion
    #region OpnL
    /// <summary>
    /// The event token is chosen from the level before the increment, so going from 1 to 2 reports
    /// the token for 1, and unlisted levels send nothing. The level then grows by one and RePr
    /// updates the totals.
    /// </summary>
    public static void OpnNLvlPlus()
    {
        PlusSaveNumer();
        int lvl = GetOpnLvl();
        string _id = string.Empty;
        if (lvl == 1)
        {
            _id = "nrjntl";
        }
        else if (lvl == 3)
        {
            _id = "tp12cl";
        }
        else if (lvl == 5)
        {
            _id = "xxoatq";
        }
        else if (lvl == 10)
        {
            _id = "nuvyjc";
        }
        else if (lvl == 20)
        {
            _id = "im1hjt";
        }
        else if (lvl == 40)
        {
            _id = "o8eayo";
        }
        else if (lvl == 80)
        {
            _id = "wmgvkd";
        }
        else if (lvl == 160)
        {
            _id = "1qugir";
        }
        else if (lvl == 380)
        {
            _id = "prroax";
        }
        if (!string.IsNullOrEmpty(_id))
        {
            AdjustEvent adjustEvent = new AdjustEvent(_id);
            Adjust.trackEvent(adjustEvent);
        }
        lvl = lvl + 1;
        PlayerPrefs.SetInt(_lv, lvl);
        RePr();
    }
    #endregion

    /// <summary>
    /// Plain reads; a missing key gives 0.
    /// </summary>
    public static int GetRes1()
    {
        return PlayerPrefs.GetInt(_res1);
    }
    public static int GetRes2()
    {
        return PlayerPrefs.GetInt(_res2);
    }
    public static int GetGold()
    {
        return PlayerPrefs.GetInt(_gold);
    }
    public static int GetCryst()
    {
        return PlayerPrefs.GetInt(_cyst);
    }
    public static int GetOpnLvl()
    {
        return PlayerPrefs.GetInt(_lv);
    }
    public static int GetSaveNumber()
    {
        return PlayerPrefs.GetInt(_SaveNumber);
    }
    /// <summary>
    /// Write-only; PlusSaveNumer and the parameterless SetBaseValue write through it.
    /// </summary>
    public static int SetSaveNumber { set { PlayerPrefs.SetInt(_SaveNumber, value); } }
    public static int GetLvlChydik(int index)
    {
        return PlayerPrefs.GetInt(chLvL[index]);
    }
    /// <summary>
    /// Raises the level at index by one and sends a fixed Adjust event on every call, then
    /// refreshes the totals.
    /// </summary>
    public static void UpLvlChydik(int index)
    {
        PlusSaveNumer();
        int count = PlayerPrefs.GetInt(chLvL[index]);
        count = count + 1;
        PlayerPrefs.SetInt(chLvL[index], count);
        AdjustEvent adjustEvent = new AdjustEvent("zggrri");
        Adjust.trackEvent(adjustEvent);
        RePr();
    }
    /// <summary>
    /// Only a stored 0, which includes a missing key, counts as closed.
    /// </summary>
    public static bool GetInfoOpnChidikOrNot(int index)
    {
        if (PlayerPrefs.GetInt(chOpN[index]) == 0)
        {
            return false;
        }
        return true;
    }
    public static void SetOpnChtdik(int index)
    {
        PlusSaveNumer();
        PlayerPrefs.SetInt(chOpN[index], 1);
        RePr();
    }

    #region CheckHouse
    /// <summary>
    /// The first call only stores 64 under _first and returns false. Later calls return true only
    /// when _pr equals the fresh sum from PrGe and _pc equals that sum plus 938, as RePr writes
    /// them. Any exception stores the flag and returns false.
    /// </summary>
    static bool ChFirst()
    {
        try
        {
            if (PlayerPrefs.GetInt(_first) == 64)
            {
                if (PrGe() == PlayerPrefs.GetInt(_pr))
                {
                    if (PrGe() + 938 == PlayerPrefs.GetInt(_pc))
                    {
                        return true;
                    }
                }
                return false;
            }
            PlayerPrefs.SetInt(_first, 64);
            return false;
        }
        catch
        {
            PlayerPrefs.SetInt(_first, 64);
            return false;
        }
    }
    /// <summary>
    /// Same sum RePr computes: the four currencies, the opened level, every character level, and
    /// one for each character whose flag is exactly 1.
    /// </summary>
    static int PrGe()
    {
        int delta = GetRes1() + GetRes2() + GetCryst() + GetGold() + GetOpnLvl();
        foreach (string n in chLvL)
        {
            delta = delta + PlayerPrefs.GetInt(n);
        }
        foreach (string n in chOpN)
        {
            if (PlayerPrefs.GetInt(n) == 1)
            {
                delta = delta + 1;
            }
        }
        return delta;
    }
    /// <summary>
    /// Recomputes the total, writes it to _pr and the total plus 938 to _pc, then uploads unless
    /// save is false; OnAnyResChanged fires either way. Example: zero currencies, level 1, sixteen
    /// characters at level 1 and one open give 18 and 956.
    /// </summary>
    static void RePr(bool save = true)
    {
        int count = GetRes1() + GetRes2() + GetCryst() + GetGold() + GetOpnLvl();
        foreach (string n in chLvL)
        {
            count = count + PlayerPrefs.GetInt(n);
        }
        foreach (string n in chOpN)
        {
            if (PlayerPrefs.GetInt(n) == 1)
            {
                count = count + 1;
            }
        }
        PlayerPrefs.SetInt(_pr, count);
        count = count + 938;
        PlayerPrefs.SetInt(_pc, count);
        if (save)
        {
            Client.Instance.SaveAndUpload();
        }

        if (OnAnyResChanged != null)
            OnAnyResChanged();
    }
    #endregion

    /// <summary>
    /// Overwrites state from a UserInfo record; R4 goes to the gold key and R3 to the crystal key.
    /// Each character's ID indexes the 16-entry key arrays, so IDs must be 0 to 15. Characters
    /// absent from the list keep their old keys. RePr(false) then rewrites both totals from the
    /// stored values without uploading.
    /// </summary>
    public static void SetBaseValue(UserInfo usInf)
    {
        PlayerPrefs.SetInt(_res1, usInf.R1);
        PlayerPrefs.SetInt(_res2, usInf.R2);
        PlayerPrefs.SetInt(_gold, usInf.R4);
        PlayerPrefs.SetInt(_cyst, usInf.R3);
        PlayerPrefs.SetInt(_energ, usInf.E);
        PlayerPrefs.SetInt(_lv, usInf.L);
        int count = usInf.R1 + usInf.R2 + usInf.R4 + usInf.R3 + 1;
        for (int n = 0; n < usInf.Сharacters.Count; n++)
        {
            PlayerPrefs.SetInt(_pr, 0);
            PlayerPrefs.SetInt(_pc, 0);
            Сharacter сharacter = usInf.Сharacters[n];
            PlayerPrefs.SetInt(chLvL[сharacter.ID], сharacter.L);
            count = count + сharacter.L;
            if (сharacter.O)
            {
                PlayerPrefs.SetInt(chOpN[сharacter.ID], 1);
                count = count + 1;
            }
            else
            {
                PlayerPrefs.SetInt(chOpN[сharacter.ID], 0);
            }
        }
        RePr(false);
    }

    /// <summary>
    /// Resets LastReward to -1 and clears three notification records. Each ClearNotification call
    /// uploads, so this uploads three times.
    /// </summary>
    public static void SetDefaultalues2()
    {
        PlayerPrefs.SetInt("LastReward", -1);

        ClearNotification("DAILY_NOTIFICATION");
        ClearNotification("REWARD_NOTIFICATION");
        ClearNotification("ENERGY_NOTIFICATION");
    }

    /// <summary>
    /// Writes the starting values from the first default entry: its currencies and energy, level 1,
    /// all sixteen character levels at 1, and only character 8 open. The vote date becomes now and
    /// its counter 0. The total is built inline to match RePr: with zero currencies it is 1 + 16 +
    /// 1 = 18, so _pr is 18 and _pc 956. Nothing is uploaded here.
    /// </summary>
    public static void SetBaseValue()
    {
        PlayerPrefs.SetInt(_res1, Value[0]._res1);
        PlayerPrefs.SetInt(_res2, Value[0]._res2);
        PlayerPrefs.SetInt(_gold, Value[0]._resG);
        PlayerPrefs.SetInt(_cyst, Value[0]._resC);
        PlayerPrefs.SetInt(_energ, Value[0]._ener);
        PlayerPrefs.SetInt(_lv, 1);

        PlayerPrefs.SetString(_DateTimeVote, DateTime.Now.ToString());
        PlayerPrefs.SetInt(_CountRunAppInDay, 0);
        SetSaveNumber = 0;
        int count = Value[0]._res1 + Value[0]._res2 + Value[0]._resG + Value[0]._resC + 1;
        foreach (string n in chLvL)
        {
            PlayerPrefs.SetInt(n, 1);
            count = count + 1;
        }
        for (int n = 0; n < 16; n++)
        {
            if (n == 8)
            {
                PlayerPrefs.SetInt(chOpN[n], 1);
                count = count + 1;
            }
            else
            {
                PlayerPrefs.SetInt(chOpN[n], 0);
            }
        }
        PlayerPrefs.SetInt(_pr, count);
        count = count + 938;
        PlayerPrefs.SetInt(_pc, count);
    }
    #region Propos Vote
    /// <summary>
    /// Counts calls in _CountRunAppInDay while no vote is recorded. Once the count passes 10 and
    /// the opened level passes 20, it returns true only if the last game was won and today's day of
    /// year is on or before the stored date's, in the same year. That path sets the count to -1,
    /// which the next call turns back into 0. Every other path stores the parsed date back and
    /// returns false.
    /// </summary>
    public static bool ShowProposToVoteGame()
    {
        if (PlayerPrefs.GetInt(_AllreadyVote) == 0)
        {
            int countv = PlayerPrefs.GetInt(_CountRunAppInDay);
            DateTime dtinfo;
            try
            {
                // A missing or unparsable date falls back to now.
                dtinfo = DateTime.Parse(PlayerPrefs.GetString(_DateTimeVote));
            }
            catch
            {
                dtinfo = DateTime.Now;
            }
            if (countv > 10 && countv != -1 && GetOpnLvl() > 20)
            {
                // LastGameResult must have run first: bool.Parse throws FormatException on the
                // empty default.
                if (bool.Parse(PlayerPrefs.GetString(_LastGameVin)))
                {
                    if (DateTime.Now.DayOfYear <= dtinfo.DayOfYear)
                    {
                        if (DateTime.Now.Year == dtinfo.Year)
                        {
                            PlayerPrefs.SetInt(_CountRunAppInDay, -1);
                            return true;
                        }
                    }
                    PlayerPrefs.SetString(_DateTimeVote, dtinfo.ToString());
                    PlayerPrefs.SetInt(_CountRunAppInDay, 0);
                    return false;
                }
                else
                {
                    PlayerPrefs.SetString(_DateTimeVote, dtinfo.ToString());
                    PlayerPrefs.SetInt(_CountRunAppInDay, 0);
                    return false;
                }
            }
            else
            {
                PlayerPrefs.SetString(_DateTimeVote, dtinfo.ToString());
                PlayerPrefs.SetInt(_CountRunAppInDay, countv + 1);
                return false;
            }
        }
        return false;
    }
    /// <summary>
    /// Stored as bool.ToString, the True or False text that bool.Parse reads back.
    /// </summary>
    public static void LastGameResult(bool vin)
    {
        PlayerPrefs.SetString(_LastGameVin, vin.ToString());
    }
    #endregion

    #region Time For Video Ads
    /// <summary>
    /// With no stored time, returns ten minutes ago, so the point reads as already passed.
    /// </summary>
    public static DateTime GetPointTimeToVideo()
    {
        if (!PlayerPrefs.HasKey(_DateTimeVideo))
            return DateTime.Now.AddMinutes(-10);

        return DateTime.Parse(PlayerPrefs.GetString(_DateTimeVideo));
    }

    /// <summary>
    /// Sets the next point ten minutes ahead and saves with Client.Instance.Save rather than
    /// SaveAndUpload.
    /// </summary>
    public static void SetNexDateTimeToVideo()
    {
        DateTime time = DateTime.Now;
        time = time.AddMinutes(10);
        PlayerPrefs.SetString(_DateTimeVideo, time.ToString());

        Client.Instance.Save();
    }

    /// <summary>
    /// True for any reachability other than NotReachable.
    /// </summary>
    public static bool InternetStatus()
    {
        return Application.internetReachability != NetworkReachability.NotReachable ? true : false;
    }

    #endregion

    /// <summary>
    /// Maps an opened level to the character it unlocks, for example 15 to index 4 and 190 to 7.
    /// Returns that index only while the character is still closed, and also opens it when setOpn
    /// is true. An already open character or an unlisted level gives -64.
    /// </summary>
    public static int ReturnNewChydik(int CurrLevel, bool setOpn)
    {
        switch (CurrLevel)
        {
            case 4:
                if (!GetInfoOpnChidikOrNot(12))
                {
                    if (setOpn)
                    {
                        SetOpnChtdik(12);
                    }
                    return 12;
                }
                return -64;

            case 8:

                if (!GetInfoOpnChidikOrNot(0))
                {
                    if (setOpn)
                    {
                        SetOpnChtdik(0);
                    }
                    return 0;
                }
                return -64;
            case 15:
                if (!GetInfoOpnChidikOrNot(4))
                {
                    if (setOpn)
                    {
                        SetOpnChtdik(4);
                    }
                    return 4;
                }
                return -64;
            case 20:
                if (!GetInfoOpnChidikOrNot(9))
                {
                    if (setOpn)
                    {
                        SetOpnChtdik(9);
                    }
                    return 9;
                }
                return -64;
            case 33:
                if (!GetInfoOpnChidikOrNot(13))
                {
                    if (setOpn)
                    {
                        SetOpnChtdik(13);
                    }
                    return 13;
                }
                return -64;
            case 40:
                if (!GetInfoOpnChidikOrNot(1))
                {
                    if (setOpn)
                    {
                        SetOpnChtdik(1);
                    }
                    return 1;
                }
                return -64;
            case 57:
                if (!GetInfoOpnChidikOrNot(5))
                {
                    if (setOpn)
                    {
                        SetOpnChtdik(5);
                    }
                    return 5;
                }
                return -64;
            case 76:
                if (!GetInfoOpnChidikOrNot(10))
                {
                    if (setOpn)
                    {
                        SetOpnChtdik(10);
                    }
                    return 10;
                }
                return -64;
            case 94:
                if (!GetInfoOpnChidikOrNot(14))
                {
                    if (setOpn)
                    {
                        SetOpnChtdik(14);
                    }
                    return 14;
                }
                return -64;
            case 109:
                if (!GetInfoOpnChidikOrNot(2))
                {
                    if (setOpn)
                    {
                        SetOpnChtdik(2);
                    }
                    return 2;
                }
                return -64;
            case 114:
                if (!GetInfoOpnChidikOrNot(6))
                {
                    if (setOpn)
                    {
                        SetOpnChtdik(6);
                    }
                    return 6;
                }
                return -64;
            case 144:
                if (!GetInfoOpnChidikOrNot(11))
                {
                    if (setOpn)
                    {
                        SetOpnChtdik(11);
                    }
                    return 11;
                }
                return -64;
            case 162:
                if (!GetInfoOpnChidikOrNot(15))
                {
                    if (setOpn)
                    {
                        SetOpnChtdik(15);
                    }
                    return 15;
                }
                return -64;
            case 179:
                if (!GetInfoOpnChidikOrNot(3))
                {
                    if (setOpn)
                    {
                        SetOpnChtdik(3);
                    }
                    return 3;
                }
                return -64;
            case 190:
                if (!GetInfoOpnChidikOrNot(7))
                {
                    if (setOpn)
                    {
                        SetOpnChtdik(7);
                    }
                    return 7;
                }
                return -64;
            default:
                return -64;
        }
    }

    #region
    /// <summary>
    /// Toggles the flag; with no key yet it becomes 1. MusicIsMuted reads a missing key as 0, not muted.
    /// </summary>
    public static void SetAnableMusic()
    {
        if (PlayerPrefs.HasKey(_Music))
        {
            if (PlayerPrefs.GetInt(_Music) == 1)
            {
                PlayerPrefs.SetInt(_Music, 0);
            }
            else
            {
                PlayerPrefs.SetInt(_Music, 1);
            }
        }
        else
        {
            PlayerPrefs.SetInt(_Music, 1);
        }
    }
    public static bool MusicIsMuted()
    {
        if (PlayerPrefs.GetInt(_Music) == 1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Toggles like SetAnableMusic, but for the sound key; SoundIsMuted likewise reads a missing
    /// key as not muted.
    /// </summary>
    public static void SetAnableSound()
    {
        if (PlayerPrefs.HasKey(_Sound))
        {
            if (PlayerPrefs.GetInt(_Sound) == 1)
            {
                PlayerPrefs.SetInt(_Sound, 0);
            }
            else
            {
                PlayerPrefs.SetInt(_Sound, 1);
            }
        }
        else
        {
            PlayerPrefs.SetInt(_Sound, 1);
        }
    }
    public static bool SoundIsMuted()
    {
        return PlayerPrefs.GetInt(_Sound) == 1;
    }
    /// <summary>
    /// Spends goldCount gold for ten crystals per gold, so 3 gold gives 30 crystals. Crystals are
    /// added first. Returns false with nothing changed when gold is short.
    /// </summary>
    public static bool ByCrystForGold(int goldCount)
    {
        if (goldCount <= GetGold())
        {
            PlusCrist(Math.Abs(goldCount) * 10);
            MinesGold(goldCount);
            return true;
        }
        return false;
    }

    #region Menu Scene
    /// <summary>
    /// Persists a float under the Scrollbur key; an unset key reads as 0.
    /// </summary>
    public static float Scroll { get { return PlayerPrefs.GetFloat(MemberMapPosScrollbur); } set { PlayerPrefs.SetFloat(MemberMapPosScrollbur, value); } }
    #endregion

    /// <summary>
    /// Setting stores the id, then reloads both localization files using the names derived from the
    /// new id below.
    /// </summary>
    public static int LanguageId
    { get { return PlayerPrefs.GetInt(_IdLanguage); } set { PlayerPrefs.SetInt(_IdLanguage, value); LocalizationReedSerialization.LoadFile(LanguageIdString); ChudikiLocalizationReedSerialization.LoadFile(LanguageIdStringForChudicInfo); }  }

    /// <summary>
    /// Ids outside 0 to 8 fall to the default case and give the English name, as 0 does.
    /// </summary>
    public static string LanguageIdString
    {

        get
        {
            switch (LanguageId)
            {
                case 0:
                default:
                    return "Eng";
                case 1:
                    return "Spa";
                case 2:
                    return "Por";
                case 3:
                    return "Frc";
                case 4:
                    return "Ger";
                case 5:
                    return "Chi";
                case 6:
                    return "Jap";
                case 7:
                    return "Itl";
                case 8:
                    return "Ru";

            }
        }
    }

    /// <summary>
    /// Same mapping with a Chudiki prefix; the LanguageId setter passes it to the character
    /// localization load.
    /// </summary>
    public static string LanguageIdStringForChudicInfo
    {

        get
        {
            switch (LanguageId)
            {
                case 0:
                default:
                    return "ChudikiEng";
                case 1:
                    return "ChudikiSpa";
                case 2:
                    return "ChudikiPor";
                case 3:
                    return "ChudikiFrc";
                case 4:
                    return "ChudikiGer";
                case 5:
                    return "ChudikiChi";
                case 6:
                    return "ChudikiJap";
                case 7:
                    return "ChudikiItl";
                case 8:
                    return "ChudikiRu";

            }
        }
    }
    #endregion
}
#endregion

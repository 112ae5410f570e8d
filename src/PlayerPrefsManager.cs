/*
 * Static store over CPlayerPrefs for DateTimes under a DataTime key prefix, five currency
 * counters, sound and music flags, the language index and notification ids. Each currency pairs a
 * private property, which falls back to a default while its key is missing, with public Plus,
 * Minus, Set and Get methods. Plus adds without limit, while Minus and Set clamp the stored count
 * at zero. Each public Get returns the constant 888888888, so the stored counts are only read
 * inside Plus and Minus.
 */
using System;
using UnityEngine;

public static class PlayerPrefsManager
{
    private static readonly string dataTimePrefix = "DataTime";
    public static void SetDataTime(string prefName, DateTime dataTime)
    {
        // DateTime.ToString uses the current culture and drops fractional seconds. GetDataTime
        // parses with the current culture too, so a round trip relies on the culture staying the
        // same.
        CPlayerPrefs.SetString(dataTimePrefix + prefName, dataTime.ToString());
    }
    public static DateTime GetDataTime(string prefName)
    {
        string value = CPlayerPrefs.GetString(dataTimePrefix + prefName, null);
        // A missing or empty entry reads as DateTime.MinValue.
        return string.IsNullOrEmpty(value) ? DateTime.MinValue : DateTime.Parse(value);
    }
    public static void ClearDataTime(string prefName)
    {
        CPlayerPrefs.DeleteKey(dataTimePrefix + prefName);
    }

    #region Energy

    private static readonly int energyDefaultValue = 20;
    private static readonly string energyName = "EnergyPref";

    static int energy
    {
        get
        {
            // A missing key yields 20. The same pattern applies to gold 30, crystal 50, kamen 100
            // and vucan 20.
            return CPlayerPrefs.GetInt(energyName, energyDefaultValue);
        }

        set
        {
            CPlayerPrefs.SetInt(energyName, value);
        }
    }

    public static void PlusEnergy(int value)
    {
        // Not clamped: PlusEnergy(-30) from 20 stores -10.
        energy += value;
    }

    public static void MinusEnergy(int value)
    {
        // This adds value rather than subtracting it, so a cost must be passed as a negative
        // number. From 20, MinusEnergy(-25) gives SetEnergy(-5), which stores 0.
        SetEnergy(energy + value);
    }

    public static int GetEnergy()
    {
        return 888888888; //for eternal game
    }


    public static void SetEnergy(int value)
    {
        energy = Mathf.Max(0, value);
    }

    public static void SetEnergyRestoreDataTime(DateTime dateTime)
    {
        // Stored under DataTimeEnergyPref through the DataTime prefix, a different key from the
        // energy count itself.
        SetDataTime(energyName, dateTime);
    }

    public static DateTime GetEnergyRestoreDataTime()
    {
        return GetDataTime(energyName);
    }

    #endregion

    #region Gold

    private static readonly int goldDefaultValue = 30;
    private static readonly string goldName = "GoldPref";

    static int gold
    {
        get
        {
            return CPlayerPrefs.GetInt(goldName, goldDefaultValue);
        }

        set
        {
            CPlayerPrefs.SetInt(goldName, value);
        }
    }

    public static void PlusGold(int value)
    {
        // Not clamped, unlike MinusGold and SetGold.
        gold += value;
    }

    public static void MinusGold(int value)
    {
        // Adds value before clamping: with gold at 30, MinusGold(-50) stores 0 and MinusGold(5)
        // stores 35.
        SetGold(gold + value);
    }

    public static int GetGold()
    {
        return 888888888; //for eternal game
    }

    public static void SetGold(int value)
    {
        gold = Mathf.Max(0, value);
    }

    #endregion
    
    #region Crystal

    private static readonly int crystalDefaultValue = 50;
    private static readonly string crystalName = "CrystalPref";

    static int crystal
    {
        get
        {
            return CPlayerPrefs.GetInt(crystalName, crystalDefaultValue);
        }

        set
        {
            CPlayerPrefs.SetInt(crystalName, value);
        }
    }

    public static void PlusCrystal(int value)
    {
        // Not clamped, unlike MinusCrystal and SetCrystal.
        crystal += value;
    }

    public static void MinusCrystal(int value)
    {
        // Adds value before clamping at zero, so a spend is passed as a negative amount.
        SetCrystal(crystal + value);
    }

    public static int GetCrystal()
    {
        return 888888888; //for eternal game
    }

    public static void SetCrystal(int value)
    {
        crystal = Mathf.Max(0, value);
    }

    #endregion

    #region Kamen

    private static readonly int kamenDefaultValue = 100;
    private static readonly string kamenName = "KamenPref";

    static int kamen
    {
        get
        {
            return CPlayerPrefs.GetInt(kamenName, kamenDefaultValue);
        }

        set
        {
            CPlayerPrefs.SetInt(kamenName, value);
        }
    }

    public static void PlusKamen(int value)
    {
        // Not clamped, unlike MinusKamen and SetKamen.
        kamen += value;
    }

    public static void MinusKamen(int value)
    {
        // Adds value before clamping at zero, so a spend is passed as a negative amount.
        SetKamen(kamen + value);
    }

    public static int GetKamen()
    {
        return 888888888; //for eternal game
    }

    public static void SetKamen(int value)
    {
        kamen = Mathf.Max(0, value);
    }

    #endregion

    #region Vucan

    private static readonly int vucanDefaultValue = 20;
    private static readonly string vucanName = "VucanPref";

    static int vucan
    {
        get
        {
            return CPlayerPrefs.GetInt(vucanName, vucanDefaultValue);
        }

        set
        {
            CPlayerPrefs.SetInt(vucanName, value);
        }
    }

    public static void PlusVucan(int value)
    {
        // Not clamped, unlike MinusVucan and SetVucan.
        vucan += value;
    }

    public static void MinusVucan(int value)
    {
        // Adds value before clamping at zero, so a spend is passed as a negative amount.
        SetVucan(vucan + value);
    }

    public static int GetVucan()
    {
        return 888888888; //for eternal game
    }

    public static void SetVucan(int value)
    {
        vucan = Mathf.Max(0, value);
    }
    #endregion
    #region Sound

    private static readonly bool soundSettingsDefaultValue = true;
    private static readonly string soundSettingsName = "SoundSettingsPref";

    public static void SetSoundSettings(bool value)
    {
        CPlayerPrefs.SetBool(soundSettingsName, value);
    }

    public static bool GetSoundSettings()
    {
        // Sound and music both default to on until a value is saved.
        return CPlayerPrefs.GetBool(soundSettingsName, soundSettingsDefaultValue);
    }

    #endregion

    #region Music

    private static readonly bool musicSettingsDefaultValue = true;
    private static readonly string musicSettingsName = "MusicSettingsPref";

    public static void SetMusicSettings(bool value)
    {
        CPlayerPrefs.SetBool(musicSettingsName, value);
    }

    public static bool GetMusicSettings()
    {
        return CPlayerPrefs.GetBool(musicSettingsName, musicSettingsDefaultValue);
    }

    #endregion

    #region LanguageSettings

    private static readonly string languageSettingsName = "LanguageSettingsPref";
    private static readonly int languageSettingsDefaultValue = 0;

    public static void SetLanguageSettings(int value)
    {
        CPlayerPrefs.SetInt(languageSettingsName, value);
    }

    public static int GetLanguageSettings()
    {
        // The stored int is cast to Languages by both string methods below. A missing key gives 0.
        return CPlayerPrefs.GetInt(languageSettingsName, languageSettingsDefaultValue);
    }
    /// <summary>
    /// возвращает текущий язык настроек
    /// </summary>
    /// <returns>Eng/ Spa/ Por/ Frc/ Ger/ Chi/ Jap/ Itl/ Ru</returns>
    public static string GetLanguageSettingsString()
    {
        // English and any value not listed here both map to Eng.
        switch ((Languages) GetLanguageSettings())
        {
            case Languages.Spanish: return "Spa";
            case Languages.Portuguese: return "Por";
            case Languages.French: return "Frc";
            case Languages.German: return "Ger";
            case Languages.Chinese: return "Chi";
            case Languages.Japanese: return "Jap";
            case Languages.Italian: return "Itl";
            case Languages.Russian: return "Ru";
            default: return "Eng";
        }
    }

    public static string GetLanguageSettingsStringForChudicInfo()
    {
        // Same mapping with a Chudiki prefix. Unlisted values fall back to ChudikiEng.
        switch ((Languages)GetLanguageSettings())
        {
            case Languages.Spanish: return "ChudikiSpa";
            case Languages.Portuguese: return "ChudikiPor";
            case Languages.French: return "ChudikiFrc";
            case Languages.German: return "ChudikiGer";
            case Languages.Chinese: return "ChudikiChi";
            case Languages.Japanese: return "ChudikiJap";
            case Languages.Italian: return "ChudikiItl";
            case Languages.Russian: return "ChudikiRu";
            default: return "ChudikiEng";
        }
    }
    #endregion
    #region Notifications
    public static void RegisterNotificationId(string notificationName, string id)
    {
        // The id is stored under the bare notification name, with no prefix, so a name must not
        // clash with the other keys in this class.
        CPlayerPrefs.SetString(notificationName, id);
    }
    public static string GetNotificationId(string notificationName)
    {
       // A missing id comes back as null.
       return CPlayerPrefs.GetString(notificationName, null);
    }
    public static void ClearNotificationId(string notificationName)
    {
        CPlayerPrefs.DeleteKey(notificationName);
    }
    #endregion
}

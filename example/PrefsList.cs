// Lists PlayerPrefs content for the `prefs` command (the engine stand-in has no public key list).
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class PrefsList
{
    // Every key with its value, sorted by key.
    public static SortedDictionary<string, string> All()
    {
        var result = new SortedDictionary<string, string>(System.StringComparer.Ordinal);
        // The stand-in keeps its store in a private static field holding ints, floats and strings.
        FieldInfo storeField = typeof(PlayerPrefs).GetField("store", BindingFlags.Static | BindingFlags.NonPublic);
        object store = storeField != null ? storeField.GetValue(null) : null;
        if (store != null)
        {
            foreach (PropertyInfo p in store.GetType().GetProperties())
            {
                var dict = p.GetValue(store) as IDictionary;
                if (dict == null)
                {
                    continue;
                }
                foreach (DictionaryEntry e in dict)
                {
                    result[(string)e.Key] = System.Convert.ToString(e.Value, CultureInfo.InvariantCulture);
                }
            }
            return result;
        }
        foreach (string key in KnownKeys().Where(PlayerPrefs.HasKey))
        {
            string s = PlayerPrefs.GetString(key, null);
            result[key] = s ?? PlayerPrefs.GetInt(key).ToString(CultureInfo.InvariantCulture);
        }
        return result;
    }

    // The keys the code uses, for a store that cannot be listed.
    static IEnumerable<string> KnownKeys()
    {
        string[] keys =
        {
            "DAILY_NOTIFICATION", "DebugTime", "EnerCount", "Energ_Dt", "Energ_RestCnt", "Energ_ToCnt", "ENERGY_NOTIFICATION",
            "FB", "FB_ID", "first", "Lang", "LastReward", "LastRewardTime", "LevelToLoad", "LtsGame", "LvlOpn", "MemberBlue",
            "MemberGreen", "MemberRed", "MemberYellow", "Music", "Progress", "ReD", "Res1", "Res2", "ResC", "ResG",
            "REWARD_NOTIFICATION", "SAVE_TIME", "SaveNumber", "Scrollbur", "Sound", "StartGameSession", "ToVoteCount",
            "TreeHousePositionY", "TreeTutorialIsShown", "UID", "Video_Dt", "VoteGame_Dt", "VoteYes", "CostGameSession"
        };
        foreach (string k in keys)
        {
            yield return k;
            if (k.EndsWith("_NOTIFICATION"))
            {
                yield return k + "_DATE";
            }
        }
        for (int i = 0; i < 16; i++)
        {
            yield return "ch" + i + "Lv";
            yield return "ch" + i + "Op";
        }
    }
}

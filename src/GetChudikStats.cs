/*
 * Reads the saved MemberGreen index, takes that entry from ChydikiSet as base stats, and asks
 * GameLogicprovider for the stats at that level; the MonoBehaviour wrapper lets a component call
 * it.
 */
using UnityEngine;


public static class GetChudikStats
{

    public static void DebugChudikStats(string comment = "")
    {
        ChydikiSerialized curentstat = ChydikireedSerialization.ChydikiSet.ChydikiSet[PlayerPrefs.GetInt("MemberGreen")];
        int curentLvl = PlayerPrefs.GetInt("MemberGreen");
        ChydikiSerialized chydikiStatsForLocalizaton = GameLogicprovider.GetChydikStatForlevel(curentstat, curentLvl);
    }
}
public class GetChudikStatsMono : MonoBehaviour
{
    public void DebugChudikStats()
    {
        GetChudikStats.DebugChudikStats();
    }
}

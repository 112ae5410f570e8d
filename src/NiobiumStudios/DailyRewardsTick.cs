/*
 * Calls DailyRewards.TickTime every frame on the singleton instance cached in Start.
 */
using UnityEngine;

namespace NiobiumStudios
{
    public class DailyRewardsTick : MonoBehaviour
    {
        DailyRewards dailyRewards;

        void Start()
        {
            dailyRewards = DailyRewards.instance;
        }

        void Update()
        {
            dailyRewards.TickTime();
        }
    }
}

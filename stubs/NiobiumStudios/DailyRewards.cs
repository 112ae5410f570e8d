// Stand-in for NiobiumStudios' Daily Rewards asset (DailyRewards, Reward): a small working replacement written from the
// project's callers (DailyRewardManager, DailyRewardsInterface, DailyRewardsTick, Client).
// Rules: a reward a day, days 1..rewards.Count. With nothing claimed in the cycle, day 1 is due at once. After day N is
// claimed, day N+1 is due 24 h later; claimed 48 h or more later, the streak restarts at day 1. Past the last day the
// cycle restarts: onPrizeReset is raised (the state is reset first) and day 1 is claimed. State is kept in the
// PlayerPrefs keys the project saves: "LastReward" (int, last claimed day, 0 = none), "LastRewardTime" (string, round-trip
// DateTime of the cycle start or of the last claim, on the shifted clock) and "DebugTime" (int, debugTime in whole minutes,
// the smallest step the project's debug buttons make).
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace NiobiumStudios
{
    [Serializable]
    public class Reward
    {
        public string unit;
        public int reward;
        public Sprite sprite;

        public override string ToString()
        {
            return reward > 0 ? reward + " " + unit : unit;
        }
    }

    public class DailyRewards : DailyRewardsCore<DailyRewards>
    {
        public delegate void OnClaimPrize(int day);
        public delegate void OnPrizeReset();

        const string LastRewardKey = "LastReward";
        const string LastRewardTimeKey = "LastRewardTime";
        const string DebugTimeKey = "DebugTime";

        public List<Reward> rewards = new List<Reward>();
        public DateTime lastRewardTime;
        public int lastReward;
        public int availableReward;

        public OnClaimPrize onClaimPrize;
        public OnPrizeReset onPrizeReset;
        public Action onAfterClaimPrize;

        public Reward GetReward(int day)
        {
            return rewards[day - 1];
        }

        // Starts the clock at DateTime.Now, reads debugTime back from "DebugTime" and checks what is due.
        public void InitializeTimer()
        {
            StartClock();
            debugTime = TimeSpan.FromMinutes(PlayerPrefs.GetInt(DebugTimeKey, 0));
            CheckRewards();
        }

        // Reads "LastReward"/"LastRewardTime" and sets lastReward, lastRewardTime and availableReward (0 = none due).
        public void CheckRewards()
        {
            lastReward = PlayerPrefs.GetInt(LastRewardKey, 0);
            DateTime stored;
            bool hasTime = TryParseTime(PlayerPrefs.GetString(LastRewardTimeKey, null), out stored);
            if (hasTime)
            {
                lastRewardTime = stored;
            }
            if (rewards == null || rewards.Count == 0)
            {
                availableReward = 0;
                return;
            }
            if (!hasTime || lastReward <= 0)
            {
                lastReward = 0;
                availableReward = 1;
                return;
            }
            double days = Math.Floor((Now - lastRewardTime).TotalHours / 24);
            if (days < 1)
            {
                availableReward = 0;
            }
            else if (days < 2 && lastReward < rewards.Count)
            {
                availableReward = lastReward + 1;
            }
            else
            {
                lastReward = 0;
                availableReward = 1;
            }
        }

        // Time left to the next reward; zero or less while one is due.
        public TimeSpan GetTimeDifference()
        {
            if (lastReward <= 0)
            {
                return TimeSpan.Zero;
            }
            return lastRewardTime.AddDays(1) - Now;
        }

        public void ClaimPrize()
        {
            CheckRewards();
            if (availableReward <= 0)
            {
                return;
            }
            if (PlayerPrefs.GetInt(LastRewardKey, 0) >= rewards.Count)
            {
                Reset();
                lastRewardTime = DateTime.Now;
                SetStartPrefs();
                if (onPrizeReset != null)
                {
                    onPrizeReset();
                }
                CheckRewards();
                if (availableReward <= 0)
                {
                    return;
                }
            }
            int day = availableReward;
            lastReward = day;
            lastRewardTime = Now;
            availableReward = 0;
            PlayerPrefs.SetInt(LastRewardKey, lastReward);
            PlayerPrefs.SetString(LastRewardTimeKey, FormatTime(lastRewardTime));
            PlayerPrefs.SetInt(DebugTimeKey, DebugMinutes());
            if (onClaimPrize != null)
            {
                onClaimPrize(day);
            }
            if (onAfterClaimPrize != null)
            {
                onAfterClaimPrize();
            }
        }

        // Forgets the cycle: deletes the three keys and clears the fields.
        public void Reset()
        {
            PlayerPrefs.DeleteKey(LastRewardKey);
            PlayerPrefs.DeleteKey(LastRewardTimeKey);
            PlayerPrefs.DeleteKey(DebugTimeKey);
            lastReward = 0;
            availableReward = 0;
            lastRewardTime = DateTime.MinValue;
            debugTime = TimeSpan.Zero;
        }

        // Writes a fresh cycle that starts at lastRewardTime: nothing claimed, day 1 due.
        public void SetStartPrefs()
        {
            lastReward = 0;
            PlayerPrefs.SetInt(LastRewardKey, 0);
            PlayerPrefs.SetString(LastRewardTimeKey, FormatTime(lastRewardTime));
            PlayerPrefs.SetInt(DebugTimeKey, DebugMinutes());
        }

        int DebugMinutes()
        {
            return (int)Math.Clamp(Math.Round(debugTime.TotalMinutes), int.MinValue, int.MaxValue);
        }

        static string FormatTime(DateTime time)
        {
            return time.ToString("O", CultureInfo.InvariantCulture);
        }

        static bool TryParseTime(string text, out DateTime time)
        {
            if (string.IsNullOrEmpty(text))
            {
                time = DateTime.MinValue;
                return false;
            }
            return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out time)
                || DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.None, out time);
        }
    }
}

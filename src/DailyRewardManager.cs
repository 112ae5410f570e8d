/*
 * Connects the DailyRewardsCore<DailyRewards> plugin to game resources. Init wires the plugin
 * callbacks, builds a 24-day reward table from the inspector list, restarts the cycle when no
 * reward was claimed or day 24 was reached, otherwise resumes the timer, then claims any due prize
 * and sets init. From then on Update polls about once per second and claims when the timer runs
 * out. Each claim adds resources through ProviderValue, fills the reward popup and reschedules the
 * reward notification, and the plugin's after-claim hook calls Client.SaveAndUpload.
 */
using NiobiumStudios;
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = System.Random;

public class DailyRewardManager : Singleton<DailyRewardManager>
{
    [Header("----------- Rewards --------------")]
    public List<RewardElement> rewards = new List<RewardElement>();

    [Serializable]
	public class RewardElement
	{
        public string name;
        public int baseValue;
        public Sprite sprite;
	}
    /// <summary>
    /// Client.InitDone resets this to false; Update does nothing until Init sets it.
    /// </summary>
    public static bool init = false;

    private DailyRewardsInterface _dailyRewardsInterface;
    private DailyRewardsInterface dailyRewardsInterface
    {
        get
        {
            if (_dailyRewardsInterface == null)
            {
                _dailyRewardsInterface = FindObjectOfType<DailyRewardsInterface>();
            }
            return _dailyRewardsInterface;
        }
    }

    private float elapsedTime = 0f;
    private void Update()
    {
        if (!init)
            return;

        // Checks about once per delay; the counter resets to zero, so leftover frame time is
        // dropped.
        if (elapsedTime > delay)
        {
            elapsedTime = 0f;
            var timeDif = DailyRewardsCore<DailyRewards>.instance.GetTimeDifference();
            // A zero or negative remaining time means the next reward is due.
            if (timeDif.TotalSeconds <= 0)
            {
                DailyRewardsCore<DailyRewards>.instance.ClaimPrize();
                dailyRewardsInterface.UpdateUI();
            }
        }
        else
        {
            elapsedTime += Time.deltaTime;
        }
    }

    public void Init()
	{
        DailyRewardsCore<DailyRewards>.instance.onClaimPrize = new NiobiumStudios.DailyRewards.OnClaimPrize(OnClaimPrize);
        DailyRewardsCore<DailyRewards>.instance.onPrizeReset = new NiobiumStudios.DailyRewards.OnPrizeReset(OnReset);
        DailyRewardsCore<DailyRewards>.instance.onAfterClaimPrize += () => { Client.Instance.SaveAndUpload(); };
        InitRewards();

        int lastReward = PlayerPrefs.GetInt("LastReward", -1);
        // A missing value (-1) or day 24 starts a new cycle; other days resume the running timer.
        if (lastReward == 24 || lastReward == -1)
            OnReset();
        else
        {
            DailyRewardsCore<DailyRewards>.instance.InitializeTimer();
            dailyRewardsInterface.InitRewardsUI();
            RegisterNotification();
        }

        // Called in both branches so a reward already due is granted right away.
        DailyRewardsCore<DailyRewards>.instance.ClaimPrize();

        dailyRewardsInterface.UpdateUI();

        init = true;
    }

    private float delay = 1f;

    private void RegisterNotification()
    {
        // Fires at now plus the remaining wait, under the key Client.Save reads back as
        // REWARD_NOTIFICATION.
        TimeSpan delta = DailyRewardsCore<DailyRewards>.instance.GetTimeDifference();
        DateTime timePoint = DateTime.Now.Add(delta);
        Singleton<LocalNotificationsController>.Instance.RegisterNotification("REWARD_NOTIFICATION", "RewardNotification", timePoint);
    }

    public void Clear()
    {
        DailyRewardsCore<DailyRewards>.instance.Reset();
    }

    public void OnReset()
    {
        // Clears plugin state, zeroes debug time, restarts from now, rebuilds timer and UI, and
        // saves locally without uploading.
        Clear();

        DailyRewardsCore<DailyRewards>.instance.debugTime = new TimeSpan(0, 0, 0, 0, 0);
        DailyRewardsCore<DailyRewards>.instance.lastRewardTime = DateTime.Now;

        DailyRewardsCore<DailyRewards>.instance.SetStartPrefs();
        
        DailyRewardsCore<DailyRewards>.instance.InitializeTimer();
        dailyRewardsInterface.InitRewardsUI();
        Client.Instance.Save();
        RegisterNotification();
        dailyRewardsInterface.UpdateUI();
    }

    public void OnClaimPrize(int day)
    {
        dailyRewardsInterface.panelReward.SetActive(true);

        // Only these four unit names add resources; any other unit grants nothing here.
        switch (DailyRewardsCore<DailyRewards>.instance.GetReward(day).unit)
        {
            case "Kamen":
                ProviderValue.PlusRes1(DailyRewardsCore<DailyRewards>.instance.GetReward(day).reward);
                break;

            case "Vucan":
                ProviderValue.PlusRes2(DailyRewardsCore<DailyRewards>.instance.GetReward(day).reward);
                break;

            case "Diamonds":
                ProviderValue.PlusCrist(DailyRewardsCore<DailyRewards>.instance.GetReward(day).reward);
                break;

            case "Mercoxit":
                ProviderValue.PlusGold(DailyRewardsCore<DailyRewards>.instance.GetReward(day).reward);
                break;
        }

        RegisterNotification();
            
        string unit = DailyRewardsCore<DailyRewards>.instance.GetReward(day).unit;
        int reward = DailyRewardsCore<DailyRewards>.instance.GetReward(day).reward;
        dailyRewardsInterface.imageReward.sprite = DailyRewardsCore<DailyRewards>.instance.GetReward(day).sprite;

        // With a positive amount the format gets amount then unit; otherwise the unit fills the
        // first slot and the second is empty.
        if (reward > 0)
            dailyRewardsInterface.textReward.text = string.Format(LocalizationReedSerialization.GetNeedTextToUI("YouGotReward"), DailyRewardsCore<DailyRewards>.instance.GetReward(day).reward, unit);
        else
            dailyRewardsInterface.textReward.text = string.Format(LocalizationReedSerialization.GetNeedTextToUI("YouGotReward"), unit, string.Empty); ;

        dailyRewardsInterface.SnapToReward();
    }
    
    /// <summary>
    /// Needs at least four entries in rewards. Each six-day block uses entries 0,1,0,1,2,3; the
    /// first five multiply baseValue by the day, the sixth by ceil(day/3). E.g. day 5 uses entry 2
    /// times 5, day 6 entry 3 times 2, day 24 entry 3 times 8.
    /// </summary>
    private void InitRewards()
    {
        List<Reward> tempRewards = new List<Reward>();

        int currentRewardIndex = 0;
        int cyclePosition = 0;
        for (int i = 1; i <= 24; i++)
        {
            var element = rewards[currentRewardIndex];

            var reward = new Reward()
            {
                unit = element.name,
                reward = element.baseValue * (cyclePosition == 5 ? Mathf.CeilToInt((float)i / 3) : i),
                sprite = element.sprite
            };

            tempRewards.Add(reward);

            // Alternates 0 and 1; positions 4 and 5 then override it with entries 2 and 3.
            currentRewardIndex = currentRewardIndex == 0 ? 1 : 0;

            cyclePosition++;
            if (cyclePosition == 6)
            {
                currentRewardIndex = 0;
                cyclePosition = 0;
            }
            else if (cyclePosition == 4 || cyclePosition == 5)
            {
                currentRewardIndex = cyclePosition - 2;
            }
        }

        DailyRewardsCore<DailyRewards>.instance.rewards = tempRewards;
    }
}

/*
 * Builds and drives the daily rewards window. Start makes sure DailyRewardManager is initialised,
 * creates one DailyRewardUI per entry in DailyRewards.instance.rewards, and wires the claim and
 * optional debug buttons. Every frame, CheckTimeDifference shows a localized countdown until the
 * remaining time reaches zero, then flags readyToClaim and refreshes. UpdateUI asks DailyRewards
 * to CheckRewards, sets each day's state from lastReward and availableReward, switches between the
 * Claim and Close buttons, and scrolls to the last reward. The readyToClaim field gates Claim and
 * pauses the countdown while a prize is waiting.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

namespace NiobiumStudios
{
    public class DailyRewardsInterface : MonoBehaviour
    {
        [Header("Reward List")]
        public GameObject rewardWindow;
        public GameObject dailyRewardPrefab;
        public Transform dailyRewardsGroup;
        public Text infoText;
        public Button buttonClaim;
        public Button buttonClose;
        public ScrollRect scrollRect;

        [Header("Reward Popup")]
        public GameObject panelReward;
        public Image imageReward;
        public Text textReward;
        /// <summary>
        /// Mirrors the result of the last UpdateUI that ran while the window was open.
        /// CheckTimeDifference also sets it to true directly.
        /// </summary>
        bool readyToClaim;

        [Header("Debug")]
        public Button buttonAdvanceDay;
        public Button buttonAdvanceHour;
        public Button buttonAdvanceMinute;
        public Button buttonReset;

        List<DailyRewardUI> dailyRewardsUI = new List<DailyRewardUI>();

        void Start()
        {
            // The static init flag keeps the manager from being initialised again when another
            // interface instance starts.
            if (!DailyRewardManager.init)
            {
                DailyRewardManager.Instance.Init();
            }
            
            InitRewardsUI();
            // Unlike Claim, this listener does not check readyToClaim. The button is only active
            // when UpdateUI has found an available day.
            buttonClaim.onClick.AddListener(delegate
            {
                DailyRewards.instance.ClaimPrize();
                readyToClaim = false;
                UpdateUI();
            });

            if (buttonAdvanceDay)
            {
                // Clearing listeners first keeps each press to a single increment of debugTime.
                buttonAdvanceDay.onClick.RemoveAllListeners();
                buttonAdvanceDay.onClick.AddListener(delegate
                {
                    DailyRewards.instance.debugTime = DailyRewards.instance.debugTime.Add(new TimeSpan(1, 0, 0, 0));
                    UpdateUI();
                });
            }

            if (buttonAdvanceHour)
            {
                buttonAdvanceHour.onClick.RemoveAllListeners();
                buttonAdvanceHour.onClick.AddListener(delegate
                {
                    DailyRewards.instance.debugTime = DailyRewards.instance.debugTime.Add(new TimeSpan(0, 1, 0, 0));
                    UpdateUI();
                });
            }

            if (buttonAdvanceMinute)
            {
                buttonAdvanceMinute.onClick.RemoveAllListeners();
                buttonAdvanceMinute.onClick.AddListener(delegate
                {
                    DailyRewards.instance.debugTime = DailyRewards.instance.debugTime.Add(new TimeSpan(0, 0, 1, 0));
                    UpdateUI();
                });
            }
            
            if (buttonReset)
            {
                buttonReset.onClick.RemoveAllListeners();
                buttonReset.onClick.AddListener(delegate
                {
                    DailyRewardManager.Instance.OnReset();
                });
            }
        }

        public void ShowRewardWindow(bool active)
        {
            rewardWindow.SetActive(active);

            if (active)
            {
                UpdateUI();
                SnapToReward();
            }
        }

        public void Claim()
        {
            if (readyToClaim)
            {
                DailyRewards.instance.ClaimPrize();
                readyToClaim = false;
                UpdateUI();
            }
        }

        void Update()
        {
            CheckTimeDifference();
        }

        void CheckTimeDifference()
        {
            if (!readyToClaim)
            {
                TimeSpan timeDifference = DailyRewards.instance.GetTimeDifference();
                // While the window is hidden, UpdateUI returns early, so the flag set here stays
                // true and the countdown stops updating.
                if (timeDifference.TotalSeconds <= 0)
                {
                    readyToClaim = true;
                    UpdateUI();
                    SnapToReward();
                    return;
                }

                string timeInfo = DailyRewards.instance.GetFormattedTime(timeDifference);
                infoText.text = string.Format(LocalizationReedSerialization.GetNeedTextToUI("ComeBackReward"), timeInfo);
            }
        }
        
        public void SnapToReward()
        {
            if (!rewardWindow.activeSelf) return;
            int lastReward = DailyRewards.instance.lastReward;
            if (lastReward < 0 || dailyRewardsUI.Count == 0 || lastReward > dailyRewardsUI.Count - 1) return;
            // Forces a layout pass so the rect heights read below match the current children.
            Canvas.ForceUpdateCanvases();
            RectTransform rewardUI = dailyRewardsUI[lastReward].GetComponent<RectTransform>();
            RectTransform content = scrollRect.content;
            // Example: 10 children, lastReward 3, item height 100 and content height 1000. Then
            // position is 0.3 and piece is 0.1. Since 0.3 is not above 0.5, position becomes 0.2
            // and verticalNormalizedPosition is 0.8, where 1 is the top.
            float piece = (rewardUI.rect.height / content.rect.height);
            float position = lastReward / (float)(scrollRect.content.transform.childCount);

            if (position > 0.5f)
                position += piece;
            else
                position -= piece;

            scrollRect.verticalNormalizedPosition = 1 - position;
        }

        public void InitRewardsUI()
        {
            // Children are removed from the last index down, and the tracked list is emptied so
            // indices match the new objects.
            for (int i = dailyRewardsGroup.transform.childCount - 1; i >= 0; i--)
            {
                Destroy(dailyRewardsGroup.transform.GetChild(i).gameObject);
            }
            dailyRewardsUI.Clear();

            // Works out to 1, since CeilToInt(0.2) is 1. Every reward UI gets this same value.
            int gradation = Mathf.Abs(Mathf.CeilToInt(1 / 5f));
            int cyclePosition = 0;
            for (int i = 0; i < DailyRewards.instance.rewards.Count; i++)
            {
                int day = i + 1;
                // Days are 1-based, so list index i holds day i + 1, which is why UpdateUI
                // compares reward.day against lastReward and availableReward.
                Reward reward = DailyRewards.instance.GetReward(day);
                GameObject uiRewardObject = Instantiate(dailyRewardPrefab);
                DailyRewardUI dailyReward = uiRewardObject.GetComponent<DailyRewardUI>();
                dailyReward.showRewardName = true;
                dailyReward.transform.SetParent(dailyRewardsGroup);
                uiRewardObject.transform.localScale = Vector3.one;
                uiRewardObject.transform.localPosition = Vector3.one;
                dailyReward.gradation = gradation;
                dailyReward.day = day;
                dailyReward.reward = reward;
                dailyReward.Initialize();
                // cyclePosition cycles 0 to 5, so every sixth day (6, 12, 18…) gets shines.
                if (cyclePosition == 5) dailyReward.SetShines();
                dailyRewardsUI.Add(dailyReward);
                cyclePosition ++;

                if (cyclePosition == 6) cyclePosition = 0;
            }
        }
        public void UpdateUI()
        {
            if (!rewardWindow.activeSelf) return;
            DailyRewards.instance.CheckRewards();
            // Local copy that shadows the field. It is only written back at the end, after the
            // whole list has been refreshed.
            bool readyToClaim = false;
            int lastReward = DailyRewards.instance.lastReward;
            int availableReward = DailyRewards.instance.availableReward;

            foreach (DailyRewardUI reward in dailyRewardsUI)
            {
                int day = reward.day;
                // The available day takes priority even if it is not above lastReward. With
                // lastReward 3 and availableReward 4, days 1 to 3 are claimed, day 4 is available
                // and the rest are unavailable.
                if (day == availableReward)
                {
                    reward.state = DailyRewardUI.DailyRewardState.UNCLAIMED_AVAILABLE;
                    readyToClaim = true;

                }
                else if (day <= lastReward)
                {
                    reward.state = DailyRewardUI.DailyRewardState.CLAIMED;
                }
                else
                {
                    reward.state = DailyRewardUI.DailyRewardState.UNCLAIMED_UNAVAILABLE;
                }

                reward.Refresh();
            }

            buttonClaim.gameObject.SetActive(readyToClaim);
            buttonClose.gameObject.SetActive(!readyToClaim);

            if (readyToClaim)
            {
                SnapToReward();
                infoText.text = LocalizationReedSerialization.GetNeedTextToUI("YouCanGetReward");
            }

            this.readyToClaim = readyToClaim;
        }
    }
}

// Stand-in for NiobiumStudios' Daily Rewards asset (DailyRewardUI): a small working replacement written from the
// project's caller (DailyRewardsInterface). One day's cell: its Text parts show "Day N", the reward and the state, its
// Image shows the reward's sprite, tinted by the state.
using UnityEngine;
using UnityEngine.UI;

namespace NiobiumStudios
{
    public class DailyRewardUI : MonoBehaviour
    {
        public enum DailyRewardState
        {
            UNCLAIMED_AVAILABLE,
            UNCLAIMED_UNAVAILABLE,
            CLAIMED
        }

        public bool showRewardName;
        public int day;
        public Reward reward;
        public DailyRewardState state = DailyRewardState.UNCLAIMED_UNAVAILABLE;
        // Kept as given (the project always passes 1).
        public int gradation = 1;

        public Text textDay;
        public Text textReward;
        public Text textState;
        public Image imageReward;
        public GameObject shines;

        public void Initialize()
        {
            Refresh();
        }

        public void Refresh()
        {
            if (textDay != null)
            {
                textDay.text = "Day " + day;
            }
            if (textReward != null && reward != null)
            {
                textReward.text = showRewardName || reward.reward <= 0 ? reward.ToString() : reward.reward.ToString();
            }
            if (textState != null)
            {
                textState.text = state == DailyRewardState.CLAIMED ? "Claimed" : state == DailyRewardState.UNCLAIMED_AVAILABLE ? "Available" : "Locked";
            }
            if (imageReward != null)
            {
                if (reward != null)
                {
                    imageReward.sprite = reward.sprite;
                }
                imageReward.color = state == DailyRewardState.CLAIMED ? new Color(0.5f, 0.5f, 0.5f, 1f) : state == DailyRewardState.UNCLAIMED_AVAILABLE ? Color.white : new Color(1f, 1f, 1f, 0.5f);
            }
        }

        // Highlights the cell (every sixth day in the project): shows its shines object if it has one.
        public void SetShines()
        {
            if (shines != null)
            {
                shines.SetActive(true);
            }
        }
    }
}

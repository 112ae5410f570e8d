// Stand-in for NiobiumStudios' Daily Rewards asset (DailyRewardsCore<T>): a small working replacement written from the
// project's callers (DailyRewardManager, DailyRewardsInterface, DailyRewardsTick). It keeps the reward clock: it starts at
// DateTime.Now when the timer is initialized, TickTime advances it by the frame's unscaled time, debugTime shifts it.
using System;
using UnityEngine;

namespace NiobiumStudios
{
    public abstract class DailyRewardsCore<T> : MonoBehaviour where T : MonoBehaviour
    {
        static T _instance;

        // The scene's instance (set in Awake, else found); with none in the scene a kept one is made.
        public static T instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<T>();
                    if (_instance == null)
                    {
                        var go = new GameObject(typeof(T).Name);
                        _instance = go.AddComponent<T>();
                        DontDestroyOnLoad(go);
                    }
                }
                return _instance;
            }
        }

        internal static void ResetInstance()
        {
            _instance = null;
        }

        public TimeSpan debugTime;

        DateTime now;
        float lastTick;
        bool timerStarted;

        protected virtual void Awake()
        {
            if (_instance == null)
            {
                _instance = this as T;
            }
        }

        // The reward clock with the debug shift applied.
        protected DateTime Now
        {
            get
            {
                if (!timerStarted)
                {
                    StartClock();
                }
                return now + debugTime;
            }
        }

        protected void StartClock()
        {
            now = DateTime.Now;
            lastTick = Time.realtimeSinceStartup;
            timerStarted = true;
        }

        public void TickTime()
        {
            if (!timerStarted)
            {
                return;
            }
            float t = Time.realtimeSinceStartup;
            if (t > lastTick)
            {
                now = now.AddSeconds(t - lastTick);
            }
            lastTick = t;
        }

        // hh:mm:ss, hours counted in full (24:00:00 for a whole day); nothing left shows 00:00:00.
        public string GetFormattedTime(TimeSpan span)
        {
            if (span < TimeSpan.Zero)
            {
                span = TimeSpan.Zero;
            }
            return string.Format("{0:D2}:{1:D2}:{2:D2}", (int)span.TotalHours, span.Minutes, span.Seconds);
        }
    }
}

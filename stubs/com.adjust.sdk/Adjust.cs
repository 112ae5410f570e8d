// Stand-in for the Adjust SDK for Unity (com.adjust.sdk, 4.x): analytics that records the tracked events for the host.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.adjust.sdk
{
    public enum AdjustEnvironment
    {
        Production
    }

    public enum AdjustLogLevel
    {
        Verbose = 1,
        Info,
        Suppress
    }

    public class AdjustConfig
    {
        internal string appToken;
        internal AdjustEnvironment environment;
        internal AdjustLogLevel logLevel = AdjustLogLevel.Info;
        internal Action<string> logDelegate;
        internal Action<AdjustEventSuccess> eventSuccessDelegate;

        public AdjustConfig(string appToken, AdjustEnvironment environment, bool allowSuppressLogLevel = false)
        {
            this.appToken = appToken;
            this.environment = environment;
        }

        public void setLogLevel(AdjustLogLevel logLevel)
        {
            this.logLevel = logLevel;
        }

        public void setLogDelegate(Action<string> logDelegate, string sceneName = "Adjust")
        {
            this.logDelegate = logDelegate;
        }

        public void setEventSuccessDelegate(Action<AdjustEventSuccess> eventSuccessDelegate, string sceneName = "Adjust")
        {
            this.eventSuccessDelegate = eventSuccessDelegate;
        }

        internal void Log(AdjustLogLevel level, string message)
        {
            if (logDelegate != null && level >= logLevel && logLevel != AdjustLogLevel.Suppress)
            {
                logDelegate("[Adjust]: " + message);
            }
        }
    }

    public class AdjustEvent
    {
        public string eventToken { get; private set; }

        public AdjustEvent(string eventToken)
        {
            this.eventToken = eventToken;
        }
    }

    public class AdjustEventSuccess
    {
    }

    public class Adjust : MonoBehaviour
    {
        // Host surface: every tracked event token in order.
        public static readonly List<string> TrackedEvents = new List<string>();

        static AdjustConfig config;

        internal static void ResetStandIn()
        {
            TrackedEvents.Clear();
            config = null;
        }

        public static void start(AdjustConfig adjustConfig)
        {
            if (adjustConfig == null)
            {
                return;
            }
            config = adjustConfig;
            config.Log(AdjustLogLevel.Info, "Started with app token " + config.appToken + " in " + config.environment + " environment");
        }

        public static void trackEvent(AdjustEvent adjustEvent)
        {
            if (adjustEvent == null)
            {
                return;
            }
            TrackedEvents.Add(adjustEvent.eventToken);
            if (config == null)
            {
                return;
            }
            config.Log(AdjustLogLevel.Info, "Event tracked: " + adjustEvent.eventToken);
            if (config.eventSuccessDelegate != null)
            {
                // In this stub, the success delegate runs at once inside trackEvent and gets an
                // empty AdjustEventSuccess; the Adjust SDK calls it later, once its servers have
                // accepted the event, and passes that event's details.
                config.eventSuccessDelegate(new AdjustEventSuccess());
            }
        }
    }
}

// Stand-in for the OneSignal SDK for Unity (2.x builder API): a local push service that keeps every posted notification
// in a schedule the host can read.
using System;
using System.Collections.Generic;
using UnityEngine;

public class OSNotification
{
}

public class OneSignal : MonoBehaviour
{
    public delegate void IdsAvailableCallback(string playerID, string pushToken);
    public delegate void NotificationReceived(OSNotification notification);
    public delegate void OnPostNotificationSuccess(Dictionary<string, object> response);
    public delegate void OnPostNotificationFailure(Dictionary<string, object> response);

    public enum OSInFocusDisplayOption
    {
        None,
        InAppAlert,
        Notification
    }

    public class UnityBuilder
    {
        internal string appID;
        internal NotificationReceived notificationReceivedDelegate;
        internal Dictionary<string, bool> iOSSettings;

        public UnityBuilder HandleNotificationReceived(NotificationReceived inNotificationReceivedDelegate)
        {
            notificationReceivedDelegate = inNotificationReceivedDelegate;
            return this;
        }

        public UnityBuilder Settings(Dictionary<string, bool> settings)
        {
            iOSSettings = settings;
            return this;
        }

        public void EndInit()
        {
            builder = this;
            PlayerId = Guid.NewGuid().ToString();
            pushToken = "local-push-token-" + Guid.NewGuid().ToString("N");
            var waiting = new List<IdsAvailableCallback>(idsWaiting);
            idsWaiting.Clear();
            foreach (IdsAvailableCallback callback in waiting)
            {
                callback(PlayerId, pushToken);
            }
        }
    }

    // Host surface: every posted notification (a copy holding its new "id"), and this device's player id once initialized.
    public static readonly List<Dictionary<string, object>> Scheduled = new List<Dictionary<string, object>>();
    public static string PlayerId { get; private set; }

    public static OSInFocusDisplayOption inFocusDisplayType { get; set; }

    static UnityBuilder builder;
    static string pushToken;
    static readonly List<IdsAvailableCallback> idsWaiting = new List<IdsAvailableCallback>();

    internal static void ResetStandIn()
    {
        Scheduled.Clear();
        PlayerId = null;
        inFocusDisplayType = OSInFocusDisplayOption.InAppAlert;
        builder = null;
        pushToken = null;
        idsWaiting.Clear();
    }

    public static UnityBuilder StartInit(string appID, string googleProjectNumber = null)
    {
        return new UnityBuilder { appID = appID };
    }

    // Answers at once when initialized; before EndInit the callback waits for it, as the SDK does.
    public static void IdsAvailable(IdsAvailableCallback inIdsAvailableDelegate)
    {
        if (builder == null)
        {
            idsWaiting.Add(inIdsAvailableDelegate);
        }
        else
        {
            inIdsAvailableDelegate(PlayerId, pushToken);
        }
    }

    public static void PostNotification(Dictionary<string, object> data, OnPostNotificationSuccess inOnPostNotificationSuccess, OnPostNotificationFailure inOnPostNotificationFailure)
    {
        if (builder == null || data == null)
        {
            if (inOnPostNotificationFailure != null)
            {
                inOnPostNotificationFailure(new Dictionary<string, object> { { "errors", new List<object> { builder == null ? "OneSignal is not initialized" : "No notification data" } } });
            }
            return;
        }
        string id = Guid.NewGuid().ToString();
        var kept = new Dictionary<string, object>(data);
        kept["id"] = id;
        Scheduled.Add(kept);
        if (inOnPostNotificationSuccess != null)
        {
            inOnPostNotificationSuccess(new Dictionary<string, object> { { "id", id }, { "recipients", 1 } });
        }
    }
}

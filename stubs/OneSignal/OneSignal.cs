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
        InAppAlert,
        Notification
    }

    // No notification is ever received, so the builder keeps nothing it is given.
    public class UnityBuilder
    {
        public UnityBuilder HandleNotificationReceived(NotificationReceived inNotificationReceivedDelegate)
        {
            return this;
        }

        public UnityBuilder Settings(Dictionary<string, bool> settings)
        {
            return this;
        }

        public void EndInit()
        {
            playerId = Guid.NewGuid().ToString();
            pushToken = "local-push-token-" + Guid.NewGuid().ToString("N");
            var waiting = new List<IdsAvailableCallback>(idsWaiting);
            idsWaiting.Clear();
            foreach (IdsAvailableCallback callback in waiting)
            {
                callback(playerId, pushToken);
            }
        }
    }

    // Host surface: every posted notification (a copy holding its new "id").
    public static readonly List<Dictionary<string, object>> Scheduled = new List<Dictionary<string, object>>();

    public static OSInFocusDisplayOption inFocusDisplayType { get; set; }

    // Set by EndInit: null until OneSignal is initialized.
    static string playerId;
    static string pushToken;
    static readonly List<IdsAvailableCallback> idsWaiting = new List<IdsAvailableCallback>();

    internal static void ResetStandIn()
    {
        Scheduled.Clear();
        playerId = null;
        inFocusDisplayType = OSInFocusDisplayOption.InAppAlert;
        pushToken = null;
        idsWaiting.Clear();
    }

    public static UnityBuilder StartInit(string appID, string googleProjectNumber = null)
    {
        return new UnityBuilder();
    }

    // Answers at once when initialized; before EndInit the callback waits for it, as the SDK does.
    public static void IdsAvailable(IdsAvailableCallback inIdsAvailableDelegate)
    {
        if (playerId == null)
        {
            idsWaiting.Add(inIdsAvailableDelegate);
        }
        else
        {
            inIdsAvailableDelegate(playerId, pushToken);
        }
    }

    public static void PostNotification(Dictionary<string, object> data, OnPostNotificationSuccess inOnPostNotificationSuccess, OnPostNotificationFailure inOnPostNotificationFailure)
    {
        if (playerId == null || data == null)
        {
            if (inOnPostNotificationFailure != null)
            {
                inOnPostNotificationFailure(new Dictionary<string, object> { { "errors", new List<object> { playerId == null ? "OneSignal is not initialized" : "No notification data" } } });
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

/*
 * Schedules push reminders through OneSignal and cancels them through its REST API.
 * RegisterNotification only queues a Notification; Update posts the head of the queue at most once
 * per responseInterval seconds. PostNotification checks the stored date in ProviderValue, deletes
 * the old server copy by id, then posts with a send_after time. On success it stores the returned
 * id, which ClearNotification later sends in a DELETE request. A missing push token or a failed
 * post puts the reminder back in the queue, and ChangeLang re-queues stored reminders so their
 * text is looked up again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// One queued reminder. The text field is a localization key, resolved only when the reminder is
/// posted. The silent flag is fixed when the reminder is queued.
/// </summary>
[Serializable]
public class Notification
{
    public string name;
    public string text;
    public DateTime time;
    public bool silent;
}

/// <summary>
/// provider for using OneSignal.com
/// </summary>
public class LocalNotificationsController : Singleton<LocalNotificationsController>
{
    /// <summary>
    /// Used as the OneSignal app id both in Init and as the app_id query parameter of each DELETE
    /// request.
    /// </summary>
    [SerializeField] private string key;
    public int eveningHour = 20;
    /// <summary>
    /// Quiet hours are [nightStart, nightEnd) in the reminder's own hour. With the defaults 0 and
    /// 9, a 03:00 reminder is silent and a 20:00 one is not.
    /// </summary>
    public int nightStart;
    public int nightEnd = 9;
    public float responseInterval = 2;
    /// <summary>
    /// FIFO queue drained by Update, shared with the retry paths in PostNotification.
    /// </summary>
    List<Notification> notifications = new List<Notification>();
    float delay;

    public void Init()
    {
        // The first post waits twice the interval. With responseInterval 2, the daily reminder
        // queued at the end of Init goes out about 4 s later.
        delay = responseInterval * 2;
        OneSignal.UnityBuilder builder = OneSignal.StartInit(key);
        var onsSettings = new Dictionary<string, bool>
            {
                { "kOSSettingsAutoPrompt", true},
                { "kOSSettingsInAppLaunchURL", true},
            };
        // The received handler is registered but has an empty body.
        builder.Settings(onsSettings).HandleNotificationReceived(HandleNotificationReceived).EndInit();
        OneSignal.inFocusDisplayType = OneSignal.OSInFocusDisplayOption.Notification;
        RegisterDailyNotification();
    }

    private static void HandleNotificationReceived(OSNotification notification)
    {
    }

    public void ClearNotification(string name, float delayClear = 0)
    {
        var id = ProviderValue.GetNotificationId(name);
        // With no stored id, the method returns before ProviderValue.ClearNotification, so any
        // other record for that name is left untouched.
        if (string.IsNullOrEmpty(id)) return;

        if (delayClear > 0)
        {
            // The server delete is handed to Helpers.WaitAndCall, but the ProviderValue record is
            // cleared below right away in either branch.
            Helpers.WaitAndCall(this, delayClear, () => ClearNotificationResponse(id));
        }
        else
        {
            ClearNotificationResponse(id);
        }
        
        ProviderValue.ClearNotification(name);
    }

    void ClearNotificationResponse(string id)
    {
        StartCoroutine(ClearResponseCoroutine(id));
    }

    /// <summary>
    /// Each DELETE gets about 2 s. If it is unfinished or failed to connect, a new attempt starts,
    /// and this repeats until one is answered; an error answer, such as for a reminder already
    /// delivered, is final.
    /// </summary>
    IEnumerator ClearResponseCoroutine(string id)
    {
        float elapsedTime = 0;

        var wr = UnityWebRequest.Delete("https://onesignal.com/api/v1/notifications/" + id + "?app_id=" + key);
        wr.SendWebRequest();

        while (!wr.isDone)
        {
            elapsedTime += Time.deltaTime;
            if (elapsedTime > 2)
            {
                break;
            }
            yield return null;
        }

        if (!wr.isDone || wr.isNetworkError)
        {
            // A retry is a fresh coroutine with its own request, so disposing this request
            // afterwards does not affect it.
            StartCoroutine(ClearResponseCoroutine(id));
        }
        wr.Dispose();
    }

    public void ClearAllNotification()
    {
        ClearNotification("DAILY_NOTIFICATION");
        ClearNotification("REWARD_NOTIFICATION");
        ClearNotification("ENERGY_NOTIFICATION");
    }

    /// <summary>
    /// Returns true when no date is stored, or when the stored date is in the past, in which case
    /// it also clears the record. Returns false while a stored reminder is still ahead, and
    /// PostNotification then skips posting a duplicate. Stored dates are parsed with the invariant
    /// culture.
    /// </summary>
    public bool DateIsActual(string name)
    {
        var time = ProviderValue.GetNotificationDate(name);
        if (!string.IsNullOrEmpty(time)) //if exists such notification
        {
            //не акутальное, отменяем уведомление и создаем новое
            if (DateTime.Compare(DateTime.Parse(time, CultureInfo.InvariantCulture), DateTime.Now) < 0)
            { 
                ProviderValue.ClearNotification(name); //будет заново создано
                return true;
            }
            else return false;
        }
        else return true;
    }

    /* нужно чтобы не устанавливалось несколько уведомлений с одинаковой датой */
    public bool DatesIdentic(Notification n)
    {
        // Compares exact DateTime values, so 20:00:00 and 20:00:01 do not count as identical.
        var time = ProviderValue.GetNotificationDate(n.name);
        if (!string.IsNullOrEmpty(time)) //if exists such notification
        {
            if (DateTime.Compare(DateTime.Parse(time, CultureInfo.InvariantCulture), n.time) == 0)
                return true;
        }
        return false;
    }

    public void RegisterDailyNotification()
    {
        // At 14:30 the target is today at 20:00. At 20:05 the hour is not below eveningHour, so
        // the target is tomorrow at 20:00.
        DateTime dt = DateTime.Now;
        DateTime d = dt.AddDays(1);

        bool hourIsBefore = dt.Hour < eveningHour;
        var dayTemp = hourIsBefore ? new DateTime(dt.Year, dt.Month, dt.Day, eveningHour, 0, 0) : new DateTime(d.Year, d.Month, d.Day, eveningHour, 0, 0);

        RegisterNotification("DAILY_NOTIFICATION", "DailyNotification", dayTemp);
    }
    
    public void ChangeLang()
    {
        /* шелупонь: если меняется язык, изменяем языки уведомлений на тот же язык*/
        var date = ProviderValue.GetNotificationDate("DAILY_NOTIFICATION");
        if (!string.IsNullOrEmpty(date)) //существует такое уведомление
        {
            // Each existing reminder is deleted on the server after a staggered 1, 2 or 3 s delay
            // and re-queued for the same date. Its text is then resolved again in the new language
            // when it is posted.
            ClearNotification("DAILY_NOTIFICATION", 1f);
            RegisterNotification("DAILY_NOTIFICATION", "DailyNotification", DateTime.Parse(date, CultureInfo.InvariantCulture));
        }
        
        var date1 = ProviderValue.GetNotificationDate("ENERGY_NOTIFICATION");
        if (!string.IsNullOrEmpty(date1)) //существует такое уведомление
        {
            ClearNotification("ENERGY_NOTIFICATION", 2f);
            RegisterNotification("ENERGY_NOTIFICATION", "EnergyNotification", DateTime.Parse(date1, CultureInfo.InvariantCulture));
        }
        
        var date2 = ProviderValue.GetNotificationDate("REWARD_NOTIFICATION");
        if (!string.IsNullOrEmpty(date2)) //существует такое уведомление
        {
            ClearNotification("REWARD_NOTIFICATION", 3f);
            RegisterNotification("REWARD_NOTIFICATION", "RewardNotification", DateTime.Parse(date2, CultureInfo.InvariantCulture));
        }
        
        Client.Instance.SaveAndUpload(null, false);
    }

    public void RegisterNotification(string name, string text, DateTime time)
    {
        var notification = new Notification
        {
            name = name,
            text = text,
            time = time,
            silent = time.Hour >= nightStart && time.Hour < nightEnd,
        };
        
        notifications.Add(notification);
    }

    void PostNotification(Notification n)
    {
        // A time already reached is dropped, not re-queued.
        if (DateTime.Compare(n.time, DateTime.Now) <= 0) return;
        if (!DateIsActual(n.name))
            return;
        if (DatesIdentic(n)) return;
        // Deletes any earlier server copy under this name before a new one is posted.
        ClearNotification(n.name);

        OneSignal.IdsAvailable((userId, pushToken) =>
        {
            if (pushToken != null)
            {
                var notification = new Dictionary<string, object>();
                //получить текст в зависимости от языка
                var text = LocalizationReedSerialization.GetNeedTextToUI(n.text);
                // OneSignal keys contents by language. Only the en entry is filled, and it carries
                // whatever text the lookup returned.
                notification["contents"] = new Dictionary<string, string>() { { "en", text } };

                notification["include_player_ids"] = new List<string>() { userId };
                
                if (n.silent)
                {
                   notification["ios_sound"] = "nil"; 
                   notification["android_sound"] = "nil"; 
                }
                
                // The u format does not convert time zones, so the local time is converted to UTC
                // first and then printed with a trailing Z.
                notification["send_after"]= n.time.ToUniversalTime().ToString("u");
                OneSignal.PostNotification(notification,
                    responseSuccess =>
                    {
                        // A success response without an id stores nothing and is not retried.
                        if (responseSuccess.ContainsKey("id"))
                        {
                            var idNotification = (string) responseSuccess["id"];
                            ProviderValue.RegisterNotification(n, idNotification);
                        }
                    },
                    responseFailure =>
                    {
                        RegisterNotification(n.name, n.text, n.time);
                    });
            }
            else
            {
                RegisterNotification(n.name, n.text, n.time); //mb была ошибка - не хватало данных - повторить попытку
            }
        });
    }

    void Update()
    {
        // When the queue is empty, delay stays at or below zero, so a newly queued reminder is
        // posted on the next frame.
        if (notifications.Count > 0 && delay <= 0)
        {
            delay = responseInterval;
            PostNotification(notifications[0]);
            notifications.RemoveAt(0);
        }
        else if(delay > 0)
        {
            delay -= Time.deltaTime;
        }
    }
}

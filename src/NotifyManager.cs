/*
 * Schedules and cancels local reminders through the EasyMobile Notifications API for several game
 * situations: a task nearing its deadline, an expiring ad cash boost, the next daily reward, idle
 * come-back nudges and a timed event. Each setNotification_ method stops early when the
 * settings_notifications pref is 1. Otherwise it cancels earlier reminders of its own kind, clears
 * delivered ones, schedules the new one and stores the returned id. Cancelling is asynchronous: a
 * pending-request query hands the list to a callback that cancels entries by a title substring and
 * spares the id kept in the matching field. Title wording, the matched substrings and these
 * keep-ids must therefore stay in step.
 */
using UnityEngine;
using EasyMobile;
using System;
using System.Collections.Generic;

public class NotifyManager : MonoBehaviour
{
    /// <summary>
    /// Used here only for addDebugPrint logging; it must be assigned before these methods run,
    /// since they log through it.
    /// </summary>
    public Helper2 helper;

    /// <summary>
    /// Ids returned by ScheduleLocalNotification for the latest task, boost and daily-reward
    /// reminders. Each cancel method nulls its id before querying, and the set method refills it
    /// right after scheduling, so the later callback removes older reminders of that kind but
    /// spares the new one.
    /// </summary>
    private string taskKeepId;
    private string boostKeepId;
    private string dailyRewardKeepId;
    /// <summary>
    /// Ids of the three come-back reminders from the latest setNotification_comeBack call; the list
    /// is cleared by the cancel method, never replaced.
    /// </summary>
    private readonly List<string> comeBackKeepIds = new List<string>();

    void Start()
    {

    }

    /// <summary>
    /// Fires the reminder 600 s before a task due in time seconds: time = 1800 gives restTime =
    /// 1200, so the alert comes 20 minutes from now. With time of 600 or less nothing is scheduled,
    /// but older task reminders are still cancelled.
    /// </summary>
    public void setNotification_task(int time)      //#index -  there is an evaluation task that we can tell the player the task is almost due
    {
        // A stored 1 means the player turned reminders off; the default 0 keeps them on.
        if (PlayerPrefs.GetInt("settings_notifications", 0) == 1)
            return;

        helper.addDebugPrint("#notify# setNotification_task with time = " + time);

        // The cancel runs in a callback that may come after the new reminder is scheduled. That
        // callback matches any title containing "task" but skips the one scheduled here.
        cancelNotification_task();

        // Removes every already-delivered notification of any kind, not only task ones.
        Notifications.ClearAllDeliveredNotifications();

        if (time > 600)
        {
    
            NotificationContent content = new NotificationContent();

            content.title = "Your task in Sky Tower Tycoon";
            content.body = "Only 10 minutes left for your task. We'd better hurry.";
                   
            int restTime = (time - 600);

            TimeSpan tSpan = TimeSpan.FromSeconds(restTime);

            taskKeepId = Notifications.ScheduleLocalNotification(tSpan, content);
            helper.addDebugPrint("#notify# notification was scheduled with restTime = " + restTime);
            

            // Logs the pending list for debugging; it changes no schedule.
            GetPendingLocalNotifications();
        }      
    }


    public void cancelNotification_task()
    {
        helper.addDebugPrint("#notify# cancelNotification_task");
        taskKeepId = null;

        // The cancelling happens in the callback once the pending list arrives, which may be after
        // this method has returned.
        Notifications.GetPendingLocalNotifications(cancelNotification_task_callback);
    }

    private void cancelNotification_task_callback(NotificationRequest[] pendingRequests)
    {
        helper.addDebugPrint("#notify# cancelNotification_task_callback with pendingRequests.Length = " + pendingRequests.Length);

        foreach (NotificationRequest request in pendingRequests)
        {
            NotificationContent content = request.content;

            // Case-sensitive title match; the task title scheduled above contains "task". Any
            // other pending notification whose title contains that word is cancelled as well.
            if (content.title.Contains("task") && request.id != taskKeepId)
            {
               
                Notifications.CancelPendingLocalNotification(request.id);
            }
        }
        // The array is the snapshot passed in and cancelling does not shrink it, so this prints
        // the same count as the first log line.
        helper.addDebugPrint("#notify# pendingRequests.Length now = " + pendingRequests.Length);
    }


    /// <summary>
    /// Here 600 s is subtracted unconditionally, so time = 3600 fires the alert after 3000 s.
    /// </summary>
    public void setNotification_boost(int time)             //#index - for a adCashBoost or a task running, we schedule us a notification which lasts till 10 min before the timer is finished - so we can tell the players that the boost ends soon
    {
        if (PlayerPrefs.GetInt("settings_notifications", 0) == 1)
            return;
        
        time = time - 600;
        helper.addDebugPrint("#notify# setNotification_boost with time = " + time);

        cancelNotification_boost();

        Notifications.ClearAllDeliveredNotifications();

        NotificationContent content = new NotificationContent();

        content.title = "Our ad cash boost is about to expire!";
        content.body = "We should prolong our boost to maximize profits.";

        TimeSpan tSpan = TimeSpan.FromSeconds(time);

        boostKeepId = Notifications.ScheduleLocalNotification(tSpan, content);
        helper.addDebugPrint("#notify# notification was scheduled with time = " + time);

        GetPendingLocalNotifications();

    }

    public void cancelNotification_boost()
    {
        helper.addDebugPrint("#notify# cancelNotification_boost");
        boostKeepId = null;

        Notifications.GetPendingLocalNotifications(cancelNotification_boost_callback);
    }

    private void cancelNotification_boost_callback(NotificationRequest[] pendingRequests)
    {
        helper.addDebugPrint("#notify# cancelNotification_boost_callback with pendingRequests.Length = " + pendingRequests.Length);

        foreach (NotificationRequest request in pendingRequests) 
        {
            
            NotificationContent content = request.content;

            helper.addDebugPrint("#notify# --- content.title = " + content.title);
            helper.addDebugPrint("#notify# --- triggerDate = " + request.nextTriggerDate.ToShortTimeString());

            // The boost title contains "boost". The keep-id is null unless setNotification_boost
            // has already stored the new id, in which case that reminder survives.
            if (content.title.Contains("boost") && request.id != boostKeepId)
            {
                helper.addDebugPrint("#notify# ------ this is a boost title - cancel it");
                Notifications.CancelPendingLocalNotification(request.id);
            }
        }
        helper.addDebugPrint("#notify# pendingRequests.Length now = " + pendingRequests.Length);
    }


    /// <summary>
    /// Schedules the daily-reward reminder time seconds from now, worded from the saved reward
    /// progress.
    /// </summary>
    public void setNotification_dailyReward(int time)       
    {
        if (PlayerPrefs.GetInt("settings_notifications", 0) == 1)
            return;
        
        helper.addDebugPrint("#notify# setNotification_dailyReward with time = " + time);

        cancelNotification_dailyReward();

        Notifications.ClearAllDeliveredNotifications();

        NotificationContent content = new NotificationContent();

        content.title = "🎁 Daily Reward";


        string reward = PlayerPrefs.GetString("dailyReward_nextReward", string.Empty);
        // Last collected day index, -1 when nothing is saved; the message numbers the upcoming day
        // as day + 2.
        int day = PlayerPrefs.GetInt("dailyReward_day_collected", -1);

        // Days 6, 12, 18, 24 and 30 get the special-gift text: a stored day of 4 gives day + 2 = 6
        // and "It's day 6". The default -1 gives 1 and falls through.
        if (day + 2 == 6 || day + 2 == 12 || day + 2 == 18 || day + 2 == 24 ||day + 2 == 30)
        {
            content.body = "It's day " + (day + 2) +  ". A special gift is waiting for you! ⭐";
        }
        else
        {
            // On other days the body names the saved reward only when its text contains "Brick".
            // Otherwise, including an empty saved string, a generic gift line is used.
            if (reward.Contains("Brick"))
            {
                content.body = "Swing by and get " + reward + " for free 💰";
            }
            else
            {
                content.body = "Mayor, a free gift is waiting for you 😍";
            }
        }


        TimeSpan tSpan = TimeSpan.FromSeconds(time);

        dailyRewardKeepId = Notifications.ScheduleLocalNotification(tSpan, content);
        helper.addDebugPrint("#notify# notification was scheduled with time = " + time);

        GetPendingLocalNotifications();

    }

    public void cancelNotification_dailyReward()
    {
        helper.addDebugPrint("#notify# cancelNotification_dailyReward");
        dailyRewardKeepId = null;

        // The method group resolves to the private overload taking NotificationRequest[], which is
        // the actual callback.
        Notifications.GetPendingLocalNotifications(cancelNotification_dailyReward);
    }

    private void cancelNotification_dailyReward(NotificationRequest[] pendingRequests)
    {
        helper.addDebugPrint("#notify# cancelNotification_dailyReward_callback with pendingRequests.Length = " + pendingRequests.Length);

        foreach (NotificationRequest request in pendingRequests)
        {

            NotificationContent content = request.content;

            helper.addDebugPrint("#notify# --- content.title = " + content.title);
            helper.addDebugPrint("#notify# --- triggerDate = " + request.nextTriggerDate.ToShortTimeString());

            // Case-sensitive match on "Daily", which the daily reward title contains.
            if (content.title.Contains("Daily") && request.id != dailyRewardKeepId)
            {
                helper.addDebugPrint("#notify# ------ this is a daily reward title - cancel it");
                Notifications.CancelPendingLocalNotification(request.id);
            }
        }
        helper.addDebugPrint("#notify# pendingRequests.Length now = " + pendingRequests.Length);
    }


    /// <summary>
    /// Queues three idle reminders at fixed delays of 2, 5 and 10 days (172800, 432000 and 864000
    /// s), after cancelling the previous set.
    /// </summary>
    public void setNotification_comeBack() 
    {
        if (PlayerPrefs.GetInt("settings_notifications", 0) == 1)
            return;

        helper.addDebugPrint("#notify# setNotification_comeBack");

        // The cancel clears comeBackKeepIds before the ids below are added, so the later callback
        // spares just this call's three reminders.
        cancelNotification_comeBack();


        Notifications.ClearAllDeliveredNotifications();

        NotificationContent content = new NotificationContent();

        content.title = "Wow, you are rich 😍";
        content.body = "Mayor, a big pile of idle cash is waiting for you 💰";

        TimeSpan tSpan = TimeSpan.FromSeconds(172800);      //after 2 days

        comeBackKeepIds.Add(Notifications.ScheduleLocalNotification(tSpan, content));



        content.title = "You must be the richest mayor on earth 💰";
        content.body = "💵 Swing by and reinvest your idle cash.";

        tSpan = TimeSpan.FromSeconds(432000);               //after 5 days

        comeBackKeepIds.Add(Notifications.ScheduleLocalNotification(tSpan, content));



        // The saved name pref falls back to a default when absent. The word "miss" in this title
        // is what the cancel callback matches for the third reminder.
        content.title = "It's me, " + PlayerPrefs.GetString("friendshipJanine", "Miss Melnitz") + ". Mayor we miss you!";
        content.body = "Our city is still growing. Swing by and collect the rent 💰";

        tSpan = TimeSpan.FromSeconds(864000);               //after 10 days

        comeBackKeepIds.Add(Notifications.ScheduleLocalNotification(tSpan, content));

    }


    public void cancelNotification_comeBack()
    {
        comeBackKeepIds.Clear();
        Notifications.GetPendingLocalNotifications(cancelNotification_comeBack);
    }

    private void cancelNotification_comeBack(NotificationRequest[] pendingRequests)
    {
        helper.addDebugPrint("#notify# cancelNotification_comeBack_callback with pendingRequests.Length = " + pendingRequests.Length);

        foreach (NotificationRequest request in pendingRequests)
        {

            NotificationContent content = request.content;

            // Both earlier titles contain "rich" and the third contains "miss", so all three kinds
            // are matched; ids listed in comeBackKeepIds are spared.
            if ((content.title.Contains("rich") || content.title.Contains("miss")) && !comeBackKeepIds.Contains(request.id))
            {
                helper.addDebugPrint("#notify# ------ this is a comeBack title - cancel it");
                Notifications.CancelPendingLocalNotification(request.id);
            }
        }
        helper.addDebugPrint("#notify# pendingRequests.Length now = " + pendingRequests.Length);
    }


    /// <summary>
    /// Schedules two event reminders at fixed calendar dates: the last day and three days before
    /// it. Unlike the other set methods, it neither cancels earlier copies nor keeps the returned
    /// ids.
    /// </summary>
    public void setNotification_event_love()
    {
        if (PlayerPrefs.GetInt("settings_notifications", 0) == 1)
            return;

        NotificationContent content = new NotificationContent();

        content.title = "The Love Event is almost over ❤️";
        content.body = "It's the last day! Did you collect all love rewards 😍";

        // DateTime.Today is midnight, so the difference is whole days in seconds. Five days ahead
        // gives 432000 s, and that delay is counted from the current moment.
        double time = (new DateTime(2019, 3, 31) - DateTime.Today).TotalSeconds;    // the last day at 00:00

        TimeSpan tSpan = TimeSpan.FromSeconds(time);

        Notifications.ScheduleLocalNotification(tSpan, content);
        helper.addDebugPrint("#notify# notification was scheduled with time = " + time);

        // Only the body changes; the second reminder keeps the same title.
        content.body = "Only 3 days left to get all those lovely rewards 😍";

        time = (new DateTime(2019, 3, 28) - DateTime.Today).TotalSeconds;

        tSpan = TimeSpan.FromSeconds(time);

        Notifications.ScheduleLocalNotification(tSpan, content);
        helper.addDebugPrint("#notify# notification was scheduled with time = " + time);

    }

    #region set on time notifications

    /// <summary>
    /// Schedules the event reminders at most once. The notification_event_love2 flag is saved
    /// before scheduling, and the date check stops this once the three-days-left date is reached.
    /// </summary>
    private void setOntimeNotifications()
    {
        helper.addDebugPrint("#notify# setOntimeNotifications");

        if (DateTime.Today < new DateTime(2019, 3, 28) && PlayerPrefs.GetInt("notification_event_love2", 0) == 0)
        {
            PlayerPrefs.SetInt("notification_event_love2", 1);
            setNotification_event_love();
        }

    }

    #endregion




    /// <summary>
    /// Builds a fixed sample content with a subtitle and userInfo entries of string, int and bool
    /// type.
    /// </summary>
    NotificationContent PrepareNotificationContent()
    {
        // Here is how you can prepare a notification content

        // Create the notification content to be scheduled.
        NotificationContent content = new NotificationContent();

        content.title = "Demo Notification";
        content.subtitle = "Demo Subtitle";
        content.body = "This is a demo notification.";
        content.userInfo = new System.Collections.Generic.Dictionary<string, object>();
        content.userInfo.Add("string", "OK");
        content.userInfo.Add("number", 3);
        content.userInfo.Add("bool", true);

        return content;
    }




    #region test pending notification

    /// <summary>
    /// Asks for the pending list and logs each title and next trigger date; the set methods call it
    /// after scheduling as a debug trace.
    /// </summary>
    public void GetPendingLocalNotifications()
    {
        helper.addDebugPrint("#notify# GetPendingLocalNotifications");
        Notifications.GetPendingLocalNotifications(GetPendingLocalNotificationsCallback);

    }

    void GetPendingLocalNotificationsCallback(NotificationRequest[] pendingRequests)
    {
       
        helper.addDebugPrint("#notify# pendingRequests.Length = " + pendingRequests.Length);
        helper.addDebugPrint("-------------------------------");

        foreach (NotificationRequest request in pendingRequests)
        {
            NotificationContent content = request.content;

            helper.addDebugPrint("Notification title: " + content.title); 
            helper.addDebugPrint("Notification nextTriggerDate: " + request.nextTriggerDate.ToShortDateString() + " " + request.nextTriggerDate.ToShortTimeString());
            helper.addDebugPrint("-------------------------------");
        }
    }

    #endregion

    /// <summary>
    /// Cancels only the task and boost reminders; daily-reward, come-back and event reminders stay
    /// pending.
    /// </summary>
    public void cancelAllNotifications()
    {
        cancelNotification_task();
        cancelNotification_boost();

        GetPendingLocalNotifications();
    }

}

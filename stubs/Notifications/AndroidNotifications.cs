// Stand-in for Area730 Android local notifications (Area730.Notifications): scheduled notifications are logged and kept in AndroidNotifications.Scheduled (one per id, a later one replaces it); cancel removes them.
using System;
using System.Collections.Generic;
using StandInServices;

namespace Area730.Notifications
{
    public class Notification
    {
        public int Id { get; internal set; }
        public string Title { get; internal set; }
        public string Body { get; internal set; }
        public string Ticker { get; internal set; }
        public TimeSpan Delay { get; internal set; }
        public bool AutoCancel { get; internal set; }
        public string SmallIcon { get; internal set; }
        public string LargeIcon { get; internal set; }
        /// <summary>When it was scheduled (UTC); it fires at ScheduledAt + Delay.</summary>
        public DateTime ScheduledAt { get; internal set; }
    }

    public class NotificationBuilder
    {
        readonly Notification n = new Notification();
        public NotificationBuilder(int id, string title, string body) { n.Id = id; n.Title = title; n.Body = body; }
        public NotificationBuilder setDelay(TimeSpan delay) { n.Delay = delay; return this; }
        public NotificationBuilder setDelay(int delayMilliseconds) { n.Delay = TimeSpan.FromMilliseconds(delayMilliseconds); return this; }
        public NotificationBuilder setAutoCancel(bool autoCancel) { n.AutoCancel = autoCancel; return this; }
        public NotificationBuilder setTicker(string ticker) { n.Ticker = ticker; return this; }
        public NotificationBuilder setSmallIcon(string icon) { n.SmallIcon = icon; return this; }
        public NotificationBuilder setLargeIcon(string icon) { n.LargeIcon = icon; return this; }
        public Notification build()
        {
            return new Notification { Id = n.Id, Title = n.Title, Body = n.Body, Ticker = n.Ticker, Delay = n.Delay, AutoCancel = n.AutoCancel, SmallIcon = n.SmallIcon, LargeIcon = n.LargeIcon };
        }
    }

    public static class AndroidNotifications
    {
        /// <summary>Pending notifications by id.</summary>
        public static readonly Dictionary<int, Notification> Scheduled = new Dictionary<int, Notification>();
        /// <summary>Notifications shown in the tray (none fire by themselves in the stand-in).</summary>
        public static readonly List<Notification> Shown = new List<Notification>();

        static AndroidNotifications() { ServiceHub.OnReset(() => { Scheduled.Clear(); Shown.Clear(); }); }

        public static void scheduleNotification(Notification notification)
        {
            notification.ScheduledAt = DateTime.UtcNow;
            Scheduled[notification.Id] = notification;
            ServiceHub.Log("Notifications", "scheduled #" + notification.Id + " in " + notification.Delay + " \"" + notification.Title + "\": " + notification.Body);
        }

        public static void cancelAll()
        {
            ServiceHub.Log("Notifications", "cancelled all (" + Scheduled.Count + ")");
            Scheduled.Clear();
        }

        public static void clearAll()
        {
            Shown.Clear();
            ServiceHub.Log("Notifications", "cleared shown");
        }
    }
}

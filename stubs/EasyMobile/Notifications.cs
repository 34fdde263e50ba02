// Stand-in for Easy Mobile's local Notifications. There is no device to notify: scheduled requests
// stay pending until their trigger time has passed (then they count as delivered). Callbacks are
// answered at once.
using System;
using System.Collections.Generic;
using System.Linq;

namespace EasyMobile
{
    public static class Notifications
    {
        static readonly List<NotificationRequest> pending = new List<NotificationRequest>();
        static readonly List<NotificationRequest> delivered = new List<NotificationRequest>();
        static int nextId = 1;

        // Read-only views for tests.
        public static IReadOnlyList<NotificationRequest> Pending { get { Deliver(); return pending; } }
        public static IReadOnlyList<NotificationRequest> Delivered { get { Deliver(); return delivered; } }

        // The content is copied, so the caller may change and reuse its object afterwards.
        public static string ScheduleLocalNotification(TimeSpan delay, NotificationContent content)
        {
            var request = new NotificationRequest((nextId++).ToString(), content.Copy(), DateTime.Now + delay);
            pending.Add(request);
            return request.id;
        }

        public static void GetPendingLocalNotifications(Action<NotificationRequest[]> callback)
        {
            Deliver();
            callback?.Invoke(pending.ToArray());
        }

        public static void CancelPendingLocalNotification(string id)
        {
            pending.RemoveAll(r => r.id == id);
        }

        public static void ClearAllDeliveredNotifications()
        {
            Deliver();
            delivered.Clear();
        }

        /// <summary>
        /// Requests reach the delivered list only when a member here that calls this runs after
        /// their trigger time, and nothing fires by itself, unlike a device, which shows a local
        /// notification at that time.
        /// </summary>
        static void Deliver()
        {
            DateTime now = DateTime.Now;
            foreach (var request in pending.Where(r => r.nextTriggerDate <= now).ToList())
            {
                pending.Remove(request);
                delivered.Add(request);
                Console.WriteLine("[Notifications] delivered: " + request.content.title + " - " + request.content.body);
            }
        }
    }

    public class NotificationContent
    {
        public string title;
        public string subtitle;
        public string body;
        public Dictionary<string, object> userInfo;

        internal NotificationContent Copy()
        {
            var copy = (NotificationContent)MemberwiseClone();
            if (userInfo != null)
                copy.userInfo = new Dictionary<string, object>(userInfo);
            return copy;
        }
    }

    public class NotificationRequest
    {
        public string id { get; private set; }
        public NotificationContent content { get; private set; }
        public DateTime nextTriggerDate { get; private set; }

        public NotificationRequest(string id, NotificationContent content, DateTime nextTriggerDate)
        {
            this.id = id;
            this.content = content;
            this.nextTriggerDate = nextTriggerDate;
        }
    }
}

// Stand-in for Prime31's Etcetera plugin for Android (local notifications): there is no device here, so
// it only records what is scheduled and cancelled. Scheduled holds the notifications still pending,
// by the id that scheduleNotification returned (ids start at 1).
using System.Collections.Generic;

namespace Prime31
{
    public class AndroidNotificationConfiguration
    {
        public long secondsFromNow;

        public AndroidNotificationConfiguration(long secondsFromNow, string title, string subtitle, string tickerText)
        {
            this.secondsFromNow = secondsFromNow;
        }
    }

    public static class EtceteraAndroid
    {
        public static readonly Dictionary<int, AndroidNotificationConfiguration> Scheduled =
            new Dictionary<int, AndroidNotificationConfiguration>();

        private static int lastId;

        public static int scheduleNotification(AndroidNotificationConfiguration config)
        {
            lastId++;
            Scheduled[lastId] = config;
            return lastId;
        }

        public static void cancelNotification(int notificationId)
        {
            Scheduled.Remove(notificationId);
        }

        public static void cancelAllNotifications()
        {
            Scheduled.Clear();
        }
    }
}

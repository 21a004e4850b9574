// Stand-in for Prime31's Etcetera plugin for Android (local notifications): there is no device here, so
// it only records what is scheduled and cancelled, and writes each call to the log. Scheduled holds the
// notifications still pending, by the id that scheduleNotification returned (ids start at 1).
using System.Collections.Generic;

namespace Prime31
{
    public class AndroidNotificationConfiguration
    {
        public long secondsFromNow;
        public string subtitle;

        public AndroidNotificationConfiguration(long secondsFromNow, string title, string subtitle, string tickerText)
        {
            this.secondsFromNow = secondsFromNow;
            this.subtitle = subtitle;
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
            UnityEngine.Debug.Log("EtceteraAndroid.scheduleNotification " + lastId + " in " + config.secondsFromNow + "s: " + config.subtitle);
            return lastId;
        }

        public static void cancelNotification(int notificationId)
        {
            Scheduled.Remove(notificationId);
            UnityEngine.Debug.Log("EtceteraAndroid.cancelNotification " + notificationId);
        }

        public static void cancelAllNotifications()
        {
            Scheduled.Clear();
            UnityEngine.Debug.Log("EtceteraAndroid.cancelAllNotifications");
        }
    }
}

// Stands in for the Unity engine: Application, Screen and Input of an Android device with no
// input (no key or touch is ever down).
using System;
using System.IO;
using System.Net.NetworkInformation;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        IPhonePlayer = 8,
        Android = 11
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Evvoto");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string dataPath
        {
            get { return AppContext.BaseDirectory; }
        }

        public static RuntimePlatform platform
        {
            // Always Android here, whatever the host; Unity reports the platform the player
            // actually runs on.
            get { return RuntimePlatform.Android; }
        }

        public static NetworkReachability internetReachability
        {
            // Any available network interface counts as local-area here, so carrier data is never
            // reported, unlike in Unity.
            get { return NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
        }

        public static string bundleIdentifier
        {
            get { return "com.Company.ProductName"; }
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; }
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        public static Vector3 mousePosition
        {
            get { return Vector3.zero; }
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return false;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && PlayerLoop.Clicked != null;
        }

        public static float GetAxis(string axisName)
        {
            return 0f;
        }
    }
}

// Stand-in for the Facebook SDK for Unity (Facebook.Unity.FB), compiled into the game because FB.Init takes
// delegates that the game's project_source.cs declares. There is no Facebook service here: the calls are
// only recorded in Calls and written to the log; Init marks the SDK initialized and calls the init
// callback at once.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public static class FB
    {
        public static readonly List<string> Calls = new List<string>();

        public static bool IsInitialized { get; private set; }

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
        {
            Calls.Add("Init");
            UnityEngine.Debug.Log("FB.Init");
            IsInitialized = true;
            if (onInitComplete != null)
            {
                onInitComplete();
            }
        }

        public static void ActivateApp()
        {
            Calls.Add("ActivateApp");
            UnityEngine.Debug.Log("FB.ActivateApp");
        }
    }
}

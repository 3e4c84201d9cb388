// Stand-in for the Facebook SDK's FB (Facebook.Unity): init calls back, app activation prints a line.
using System;
using UnityEngine;

namespace Facebook.Unity
{
    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(Action onInitComplete)
        {
            IsInitialized = true;
            if (onInitComplete != null) onInitComplete();
        }

        public static void ActivateApp()
        {
            HostLog.Write("[facebook] app activated");
        }

        internal static void ResetState()
        {
            IsInitialized = false;
        }
    }
}

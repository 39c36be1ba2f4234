// Stand-in for the Unity Ads SDK: no ad service; it keeps whether it was initialized and prints the
// ad a user would see.
using System;

namespace UnityEngine.Advertisements {

    public static class Advertisement {
        public static bool isInitialized { get; private set; }
        public static void Initialize(string appId, bool testMode) => isInitialized = true;
        public static bool IsReady() => isInitialized;
        public static void Show() => Console.WriteLine("Ad shown: Unity Ads");
    }
}

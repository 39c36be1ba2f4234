// Stand-in for the Chartboost SDK: no ad service; it keeps the cached interstitial of each location
// and prints the ad a user would see. Showing uses the cached ad up.
using System;
using System.Collections.Generic;

namespace ChartboostSDK {

    public sealed class CBLocation {
        public static readonly CBLocation Default = new CBLocation("Default");
        readonly string name;
        CBLocation(string name) => this.name = name;
        public override string ToString() => name;
    }

    public static class Chartboost {
        static readonly HashSet<CBLocation> cached = new();
        public static void cacheInterstitial(CBLocation location) => cached.Add(location);
        public static bool hasInterstitial(CBLocation location) => cached.Contains(location);

        public static void showInterstitial(CBLocation location) {
            if (cached.Remove(location)) Console.WriteLine("Ad shown: Chartboost interstitial (" + location + ")");
        }
    }
}

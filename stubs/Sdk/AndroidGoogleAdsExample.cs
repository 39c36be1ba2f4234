// Stand-in for the AdMob controller of the Android plug-in: no ad service; it keeps whether an
// interstitial is loaded and prints the ad a user would see. Showing uses the loaded ad up.
using System;
using UnityEngine;

public class AndroidGoogleAdsExample : MonoBehaviour {
    bool loaded;

    public void LoadInterstitialAd() => loaded = true;

    public void ShowInterstitialAd() {
        if (!loaded) return;
        loaded = false;
        Console.WriteLine("Ad shown: AdMob interstitial");
    }
}

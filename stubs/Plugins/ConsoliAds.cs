// Stand-in for the ad SDK (ConsoliAds and its ConsoliGSSUtills calls). No ad is served: each call
// prints one line; no ad lines while ads are removed (PlayerPrefs "RemoveAds" is 1).
using System;
using UnityEngine;

public class ConsoliAds : MonoBehaviour
{
    public static ConsoliAds Instance;
    public static event Action onRewardedVideoAdShownEvent;
    public bool hideAds;
    public string rateUsURL, moreFunURL;

    void Awake()
    {
        Instance = this;
        hideAds = PlayerPrefs.GetInt("RemoveAds") == 1;
    }

    public string RateUsURL() { return rateUsURL; }
    public string MoreFunURL() { return moreFunURL; }

    internal static void RewardedVideoShown() { onRewardedVideoAdShownEvent?.Invoke(); }
}

public static class ConsoliGSSUtills
{
    static bool AdsRemoved => PlayerPrefs.GetInt("RemoveAds") == 1;
    static void Ad(string line) { if (!AdsRemoved) Console.WriteLine("Ads: " + line); }

    public static void logScreen(string message) { Console.WriteLine("Ads: logScreen " + message); }
    public static void showBanner() { Ad("showBanner"); }
    public static void hideBanner() { Ad("hideBanner"); }
    public static void showAd(int scene) { Ad("showAd " + scene); }
    public static void showExitAd() { Ad("showExitAd"); }
    public static void sendFeedbackEmail() { Console.WriteLine("Ads: sendFeedbackEmail"); }

    public static void showRewardedVideo()
    {
        Console.WriteLine("Ads: showRewardedVideo");
        // No video is played, unlike the SDK: the shown event fires at once, and also while ads
        // are removed, as this path skips Ad.
        ConsoliAds.RewardedVideoShown();
    }

    public static void removeAds()
    {
        PlayerPrefs.SetInt("RemoveAds", 1);
        if (ConsoliAds.Instance != null) ConsoliAds.Instance.hideAds = true;
    }
}

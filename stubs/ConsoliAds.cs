// Stand-in for the ConsoliAds ad SDK, which can't be had here; ad services are not rebuilt.
// It prints what would show, and raises the SDK's events as a real run would.
using System;
using System.Collections;
using UnityEngine;

public class ConsoliAds
{
    public static string rateUsURL = "https://store.example.invalid/rate";
    public static string moreFunURL = "https://store.example.invalid/more-games";

    public static ConsoliAds Instance = new ConsoliAds();
    public static event Action onConsoliAdsInitializationSuccess;
    public static event Action onRewardedVideoAdCompletedEvent;

    public void initialize(bool userConsent)
    {
        Console.WriteLine("Ads: SDK starts, user consent " + userConsent);
        onConsoliAdsInitializationSuccess?.Invoke();
    }

    public void ShowBanner(int index) => Console.WriteLine("Ads: banner " + index + " shows");
    public void HideBanner() => Console.WriteLine("Ads: banner hides");
    public void ShowInterstitial(int index) => Console.WriteLine("Ads: interstitial " + index + " shows");
    public void LoadRewarded(int index) => Console.WriteLine("Ads: rewarded video " + index + " loads");

    /// <summary>The video is watched to its end, which is told on the next frame.</summary>
    public void ShowRewardedVideo(int index)
    {
        Console.WriteLine("Ads: rewarded video " + index + " shows");
        Engine.StartRoutine(null, Completed());
    }

    IEnumerator Completed()
    {
        yield return null;
        onRewardedVideoAdCompletedEvent?.Invoke();
    }

    public string RateUsURL() => rateUsURL;
    public string MoreFunURL() => moreFunURL;
}

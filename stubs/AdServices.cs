// Ad-service stand-ins: the two ad services cannot be had here. They keep whether a banner is loaded
// and shown and whether an interstitial is loaded, and print each call.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        /// <summary>The stand-in always has a video ad at hand.</summary>
        public static bool IsReady() => true;
        public static void Show() => Console.WriteLine("[ads] video ad shown");
    }
}

public class AdmobAd
{
    public enum BannerAdType { BannerAdType_Banner, BannerAdType_SmartBanner }
    public enum AdLayout { AdLayout_Top }

    static AdmobAd instance;
    public bool bannerLoaded, bannerShown, interstitialLoaded;

    public static AdmobAd Instance() => instance ?? (instance = new AdmobAd());

    public void LoadBannerAd(BannerAdType type, AdLayout layout, bool flag)
    {
        bannerLoaded = true;
        Console.WriteLine("[ads] banner loaded: " + type + ", " + layout);
    }

    public void ShowBannerAd()
    {
        bannerShown = bannerLoaded;
        Console.WriteLine(bannerLoaded ? "[ads] banner shown" : "[ads] no banner loaded to show");
    }

    public void HideBannerAd()
    {
        bannerShown = false;
        Console.WriteLine("[ads] banner hidden");
    }

    public void RefreshBannerAd() => Console.WriteLine("[ads] banner refreshed");

    public void LoadInterstitialAd(bool flag)
    {
        interstitialLoaded = true;
        Console.WriteLine("[ads] interstitial loaded");
    }

    /// <summary>An interstitial that was not loaded does not show; one shown must be loaded again.</summary>
    public void ShowInterstitialAd()
    {
        Console.WriteLine(interstitialLoaded ? "[ads] interstitial shown" : "[ads] no interstitial loaded to show");
        interstitialLoaded = false;
    }
}

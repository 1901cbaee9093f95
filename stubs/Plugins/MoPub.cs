// Stand-in for the MoPub SDK (global static class MoPub): rewarded-video initialisation, loading ad
// units, and the readiness checks and shows the game's MoPub ad handler makes. No network: an ad unit
// has an ad only once a test's call fills it (Fill); showing an ad uses up its fill.
using System.Collections.Generic;

public static class MoPub
{
    private static readonly List<string> s_LoadedRewardedAdUnits = new List<string>();
    private static readonly List<string> s_LoadedInterstitialAdUnits = new List<string>();
    private static readonly List<string> s_RequestedRewardedVideos = new List<string>();
    private static readonly List<string> s_ShownAdUnits = new List<string>();
    private static readonly HashSet<string> s_Filled = new HashSet<string>();

    // Stand-in only: whether initializeRewardedVideo was called.
    public static bool IsRewardedVideoInitialized { get; private set; }

    // Stand-in only: the ad units passed to each load and request call, in order.
    public static IReadOnlyList<string> LoadedRewardedAdUnits { get { return s_LoadedRewardedAdUnits; } }
    public static IReadOnlyList<string> LoadedInterstitialAdUnits { get { return s_LoadedInterstitialAdUnits; } }
    public static IReadOnlyList<string> RequestedRewardedVideos { get { return s_RequestedRewardedVideos; } }

    // Stand-in only: the ad units whose ad was shown, in order.
    public static IReadOnlyList<string> ShownAdUnits { get { return s_ShownAdUnits; } }

    public static void initializeRewardedVideo()
    {
        IsRewardedVideoInitialized = true;
    }

    public static void loadRewardedVideoPluginsForAdUnits(string[] adUnitIds)
    {
        s_LoadedRewardedAdUnits.AddRange(adUnitIds);
    }

    public static void loadInterstitialPluginsForAdUnits(string[] adUnitIds)
    {
        s_LoadedInterstitialAdUnits.AddRange(adUnitIds);
    }

    public static void requestRewardedVideo(string adUnitId)
    {
        s_RequestedRewardedVideos.Add(adUnitId);
    }

    public static bool hasRewardedVideo(string adUnitId)
    {
        return s_Filled.Contains(adUnitId);
    }

    public static void showRewardedVideo(string adUnitId)
    {
        Show(adUnitId);
    }

    public static bool isInterstitialReady(string adUnitId)
    {
        return s_Filled.Contains(adUnitId);
    }

    public static void showInterstitialAd(string adUnitId)
    {
        Show(adUnitId);
    }

    // Stand-in only: the ad unit has an ad ready.
    public static void Fill(string adUnitId)
    {
        s_Filled.Add(adUnitId);
    }

    // Stand-in only: forgets every call, fill and shown ad.
    public static void Reset()
    {
        IsRewardedVideoInitialized = false;
        s_LoadedRewardedAdUnits.Clear();
        s_LoadedInterstitialAdUnits.Clear();
        s_RequestedRewardedVideos.Clear();
        s_ShownAdUnits.Clear();
        s_Filled.Clear();
    }

    private static void Show(string adUnitId)
    {
        if (s_Filled.Remove(adUnitId))
        {
            s_ShownAdUnits.Add(adUnitId);
        }
    }
}

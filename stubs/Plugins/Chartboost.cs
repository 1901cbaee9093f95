// Stand-in for the Chartboost SDK (namespace ChartboostSDK): the settings' platform entry and its
// locations (CBConfig), a named ad placement (CBLocation) and the static hooks through which the
// game's GUI interstitial reports to the SDK (Chartboost), each raising one of its did... events.
// It shows no ad and fills nothing.
using System;

namespace ChartboostSDK
{
    [Serializable]
    public class CBConfig
    {
        public Entry GooglePlay = new Entry();

        [Serializable]
        public class Entry
        {
            public string AppId;
            public string AppSecret;
            public bool Enabled;
            public bool UseAdvertismentButton;
            public bool MoreAppsEnabled;
            public bool UseAgeGateForMoreApps;
            public int InterstitialsTimeInterval;
            public bool IntersitialsFirstRun;
            public string LocationPrefix;
            public LocationEntry[] Locations = new LocationEntry[0];
            public string[] AlwaysShowLocations = new string[0];
            public string[] TimedLocations = new string[0];
            public string[] IgnoreFrequencies = new string[0];
        }

        [Serializable]
        public class LocationEntry
        {
            public string Name;
            public bool EnablePriorities;
            public LocationEntry[] PrioritizedLocations;
            public int UnpaidFrequency;
            public int PaidFrequency;
            public bool UseAgeGate;
            public bool IsWhiteListed;
            public bool ShowBeforeFreeLoop;
            public bool ShowOnFirstAttempt;
        }
    }

    public class CBLocation
    {
        private readonly string m_Name;

        public CBLocation(string name)
        {
            m_Name = name;
        }

        public string name
        {
            get { return m_Name; }
        }
    }

    public static class Chartboost
    {
        public static event Action<string> didDisplayInterstitial;
        public static event Action didClickInterstitial;
        public static event Action<string> didDismissInterstitial;
        public static event Action<string> didCloseInterstitial;

        public static void didDisplayGUIInterstitialEvent(string location)
        {
            didDisplayInterstitial?.Invoke(location);
        }

        public static void didPauseClickForGUIInterstitialConfirmation()
        {
            didClickInterstitial?.Invoke();
        }

        public static void didDismissGUIInterstitialEvent(string location)
        {
            didDismissInterstitial?.Invoke(location);
        }

        public static void didCloseGUIInterstitialEvent(string location)
        {
            didCloseInterstitial?.Invoke(location);
        }
    }
}

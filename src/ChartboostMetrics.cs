/*
 * Tracks interstitial state for each location: when it was last displayed and its attempt count,
 * plus frequency and flag settings copied from config entries and refreshed from Swrve resources.
 * All metrics live in one dictionary keyed by location name, which the constructor,
 * GetOrCreateLocation, Load, Refresh and the display handlers all write to. Load merges saved
 * timestamps and counts into entries that already exist, so building the object from config before
 * calling Load keeps the config settings. Save writes only names, timestamps and counts back to
 * PlayerPrefs under a fixed key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ChartboostSDK;
using UnityEngine;

public class ChartboostMetrics
{
    /// <summary>
    /// Set only by Load, never by the constructors, so it stays false until Load runs.
    /// </summary>
    public bool FirstLaunch;
    private Dictionary<string, LocationMetric> m_Metrics;
    public int SecondsBetweenInterstitials = 120;

    public ChartboostMetrics()
    {
        m_Metrics = new Dictionary<string, LocationMetric>();
    }

    /// <summary>
    /// Adds one metric for each config entry; if two entries share a name, the later one overwrites
    /// the earlier.
    /// </summary>
    public ChartboostMetrics(IEnumerable<CBConfig.LocationEntry> locations)
    {
        m_Metrics = new Dictionary<string, LocationMetric>();

        foreach (CBConfig.LocationEntry entry in locations)
        {
            LocationMetric metric = new LocationMetric();
            metric.Name = entry.Name;
            metric.UnpaidFrequency = entry.UnpaidFrequency;
            metric.PaidFrequency = entry.PaidFrequency;
            metric.UseAgeGate = entry.UseAgeGate;
            metric.IsWhiteListed = entry.IsWhiteListed;
            metric.ShowBeforeFreeLoop = entry.ShowBeforeFreeLoop;
            metric.ShowOnFirstAttempt = entry.ShowOnFirstAttempt;

            m_Metrics[entry.Name] = metric;
        }
    }

    #region Metric retrieval

    public IEnumerable<LocationMetric> All
    {
        get { return m_Metrics.Values; }
    }

    /// <summary>
    /// An unknown name gets a new metric that is stored at once, with UseAgeGate true and zero
    /// frequencies, so both frequency checks stay false until a frequency is set.
    /// </summary>
    public LocationMetric GetOrCreateLocation(string location)
    {
        if (m_Metrics.ContainsKey(location))
        {
            return m_Metrics[location];
        }

        LocationMetric retVal = new LocationMetric();
        retVal.Name = location;
        m_Metrics[location] = retVal;

        return retVal;
    }

    #endregion

    #region Metric event handling

    public void HandleDidDisplayInterstitial(string location)
    {
        LocationMetric metric = GetOrCreateLocation(location);
        metric.TimeLastDisplayed = GetUnixTimestamp();
    }

    /// <summary>
    /// Overwrites AttemptCount with the passed value instead of incrementing it.
    /// </summary>
    public void HandleDidShowInterstitial(string location, int frequency)
    {
        LocationMetric metric = GetOrCreateLocation(location);
        metric.AttemptCount = frequency;
    }

    #endregion

    #region Persistence

    public void Load()
    {
        string metricsString = PlayerPrefs.GetString("CHARTBOOST_LOCATION_METRICS", null);

        if (!string.IsNullOrEmpty(metricsString))
        {
            // A result that is not a Hashtable is ignored, and the current metrics are left as
            // they are.
            Hashtable metricsTable = TelraTia.JsonUtilities.SolnoLin.jsonDecode(metricsString) as Hashtable;

            if (metricsTable != null)
            {
                FromHashtable(metricsTable, m_Metrics);
            }
        }

        // The flag defaults to 1 when it was never stored and is cleared straight away, so any
        // later Load reports false.
        FirstLaunch = (PlayerPrefs.GetInt("CHARTBOOST_FIRST_LAUNCH", 1) != 0);
        PlayerPrefs.SetInt("CHARTBOOST_FIRST_LAUNCH", 0);

        PlayerPrefs.Save();
    }

    public void Save()
    {
        // Only Name, TimeLastDisplayed and AttemptCount go into the table; frequencies and flags
        // are not persisted.
        Hashtable metricsTable = ToHashtable();
        string metricsString = TelraTia.JsonUtilities.SolnoLin.jsonEncode(metricsTable, false, false);
        PlayerPrefs.SetString("CHARTBOOST_LOCATION_METRICS", metricsString);
        PlayerPrefs.Save();
    }

    #endregion

    #region Swrve

    public void Refresh()
    {
        UpdateFromSwrve();
    }

    private void UpdateFromSwrve()
    {
        // Makes no changes until the Swrve SDK reports that it is initialised.
        if (!SwrveComponent.Instance.SDK.Initialised)
        {
            return;
        }

        Dictionary<string, Swrve.ResourceManager.SwrveResource> resources = SwrveComponent.Instance.SDK.ResourceManager.UserResources;
        if (resources != null)
        {
            // Only locations already in the dictionary are updated; names that exist only in Swrve
            // are ignored.
            foreach (LocationMetric metric in All)
            {
                string resource = "Chartboost";
                string period = ".";

                // SwrveResource
                Swrve.ResourceManager.SwrveResource swrveResource = SwrveComponent.Instance.SDK.ResourceManager.GetResource(resource);
                if (swrveResource != null)
                {
                    // Builds keys such as PLATFORM_NAME.Locations.<Name>.PaidFrequency. Each
                    // current value is passed as the fallback, so a missing attribute leaves that
                    // setting unchanged.
                    string key = CBWrapper.PLATFORM_NAME + period + "Locations" + period + metric.Name + period;

                    // Paid Frequency
                    metric.PaidFrequency = swrveResource.GetAttribute<int>(key + "PaidFrequency", metric.PaidFrequency);

                    // Unpaid Frequency
                    metric.UnpaidFrequency = swrveResource.GetAttribute<int>(key + "UnpaidFrequency", metric.UnpaidFrequency);

                    // Age Gate
                    metric.UseAgeGate = swrveResource.GetAttribute<bool>(key + "UseAgeGate", metric.UseAgeGate);
                }
            }
        }
        else
        {
            Debug.LogWarning("Swrve has not downloaded Campaigns and UserResources.");
        }
    }

    #endregion

    #region JSON serialization

    /// <summary>
    /// Stores each decoded location under its table key and skips any entry whose value is not a
    /// Hashtable.
    /// </summary>
    private void FromHashtable(Hashtable table, Dictionary<string, LocationMetric> metrics)
    {
        foreach (DictionaryEntry pair in table)
        {
            string key = pair.Key as string;
            Hashtable data = pair.Value as Hashtable;

            if (data != null)
            {
                m_Metrics[key] = LocationMetric.FromHashtable(data, metrics);
            }
        }
    }

    private Hashtable ToHashtable()
    {
        Hashtable table = new Hashtable();

        foreach (var pair in m_Metrics)
        {
            table[pair.Key] = pair.Value.ToHashtable();
        }

        return table;
    }

    #endregion

    #region Timestamps

    /// <summary>
    /// Returns the seconds elapsed since the Unix epoch in UTC, fractional part included;
    /// FromUnixTimeStamp turns such a value back into a UTC DateTime.
    /// </summary>
    public static double GetUnixTimestamp()
    {
        DateTime unixTimestamp = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        return (DateTime.UtcNow - unixTimestamp).TotalSeconds;
    }

    public static DateTime FromUnixTimeStamp(double timestamp)
    {
        return new System.DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(timestamp);
    }

    #endregion

    public class LocationMetric
    {
        public string Name;
        public double TimeLastDisplayed;
        public int AttemptCount;
        public int PaidFrequency;
        public int UnpaidFrequency;
        public bool UseAgeGate = true;
        public bool IsWhiteListed;
        public bool ShowOnFirstAttempt;
        public bool ShowBeforeFreeLoop;

        /// <summary>
        /// True on attempts 1, 1+F, 1+2F and so on. With PaidFrequency 3, counts 1, 4 and 7 pass
        /// while 2 and 3 fail; a count of 0 gives -1 % 3 = -1 and fails.
        /// </summary>
        public bool PaidFrequencyCheck { get { return PaidFrequency > 0 && (AttemptCount - 1) % PaidFrequency == 0; } }
        public bool UnpaidFrequencyCheck { get { return UnpaidFrequency > 0 && (AttemptCount - 1) % UnpaidFrequency == 0; } }

        /// <summary>
        /// A TimeLastDisplayed of 0 measures from the epoch, so a location that was never displayed
        /// reads as shown long ago.
        /// </summary>
        public double GetSecondsSinceDisplayed()
        {
            DateTime lastDisplayedTime = ChartboostMetrics.FromUnixTimeStamp(TimeLastDisplayed);
            return (DateTime.UtcNow - lastDisplayedTime).TotalSeconds;
        }

        /// <summary>
        /// When the stored Name matches an existing metric, that instance is updated in place, so
        /// its config and Swrve settings survive. Otherwise a new metric with default settings is
        /// returned.
        /// </summary>
        public static LocationMetric FromHashtable(Hashtable table, Dictionary<string, LocationMetric> metrics)
        {
            LocationMetric retVal = new LocationMetric();

            // Name
            if (table.ContainsKey("Name"))
            {
                retVal.Name = (string)table["Name"];

                // Grab the Entry specific to this location
                if (metrics.ContainsKey(retVal.Name))
                {
                    retVal = metrics[retVal.Name];
                }
            }

            // Timestamp
            if (table.ContainsKey("TimeLastDisplayed"))
            {
                object timestamp = table["TimeLastDisplayed"];
                // A value is taken only when it decoded as a double; any other type leaves the
                // field as it was.
                if (timestamp is double)
                {
                    retVal.TimeLastDisplayed = (int)(double)table["TimeLastDisplayed"];
                }
            }

            // AttemptCount
            if (table.ContainsKey("AttemptCount"))
            {
                object attemptCount = table["AttemptCount"];
                if (attemptCount is double)
                {
                    retVal.AttemptCount = (int)(double)table["AttemptCount"];
                }
            }

            return retVal;
        }

        /// <summary>
        /// Holds the same three fields that FromHashtable reads back.
        /// </summary>
        public Hashtable ToHashtable()
        {
            Hashtable table = new Hashtable();
            table["Name"] = Name;
            table["TimeLastDisplayed"] = TimeLastDisplayed;
            table["AttemptCount"] = AttemptCount;

            return table;
        }

        public override string ToString()
        {
            return string.Concat("[LocationMetric ",
                                    "Name=", Name,
                                 ",TimeLastDisplayed=", TimeLastDisplayed,
                                 ",AttemptCount=", AttemptCount,
                                 ",PaidFrequency=", PaidFrequency,
                                 ",UnpaidFrequency=", UnpaidFrequency,
                                 ",UseAgeGate=", UseAgeGate,
                                 ",IsWhiteListed=", IsWhiteListed,
                                 ",ShowOnFirstAttempt=", ShowOnFirstAttempt,
                                 ",ShowBeforeFreeLoop=", ShowBeforeFreeLoop,
                                 "]");
        }
    }
}

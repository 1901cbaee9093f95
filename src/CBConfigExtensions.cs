/// <summary>
/// Reads Chartboost settings from a CBConfig, always taking them from its GooglePlay entry through
/// GetEntry, so every getter reports that one entry. Most methods return one field unchanged.
/// GetAllLocations flattens the location list, swapping each entry that has priorities enabled for
/// its prioritized children. GetLocationPairs streams the unflattened list as name and entry pairs.
/// </summary>
public static class CBConfigExtensions
{
	/// <summary>
	/// Single point that picks which platform entry the getters read; changing it redirects all of
	/// them at once.
	/// </summary>
	private static ChartboostSDK.CBConfig.Entry GetEntry(this ChartboostSDK.CBConfig config)
	{
		return config.GooglePlay;
	}

	public static string GetAppId(this ChartboostSDK.CBConfig config)
	{
		return config.GetEntry().AppId;
	}

	public static string GetAppSecret(this ChartboostSDK.CBConfig config)
	{
		return config.GetEntry().AppSecret;
	}

	public static bool GetEnabled(this ChartboostSDK.CBConfig config)
	{
		return config.GetEntry().Enabled;
	}

	public static bool GetUseAdvertismentButton(this ChartboostSDK.CBConfig config)
	{
		return config.GetEntry().UseAdvertismentButton;
	}

	public static bool GetMoreAppsEnabled(this ChartboostSDK.CBConfig config)
	{
		return config.GetEntry().MoreAppsEnabled;
	}

	public static bool GetUseAgeGateForMoreApps(this ChartboostSDK.CBConfig config)
	{
		return config.GetEntry().UseAgeGateForMoreApps;
	}

	public static int GetInterstitialsTimeInterval(this ChartboostSDK.CBConfig config)
	{
		return config.GetEntry().InterstitialsTimeInterval;
	}

	public static bool GetIntersitialsFirstRun(this ChartboostSDK.CBConfig config)
	{
		return config.GetEntry().IntersitialsFirstRun;
	}

	public static string GetLocationPrefix(this ChartboostSDK.CBConfig config)
	{
		return config.GetEntry().LocationPrefix;
	}

	public static ChartboostSDK.CBConfig.LocationEntry[] GetLocations(this ChartboostSDK.CBConfig config)
	{
		return config.GetEntry().Locations;
	}

	public static string[] GetAlwaysShowLocations(this ChartboostSDK.CBConfig config)
	{
		return config.GetEntry().AlwaysShowLocations;
	}

	public static string[] GetTimedLocations(this ChartboostSDK.CBConfig config)
	{
		return config.GetEntry().TimedLocations;
	}

	public static string[] GetIgnoreFrequencies(this ChartboostSDK.CBConfig config)
	{
		return config.GetEntry().IgnoreFrequencies;
	}

	public static ChartboostSDK.CBConfig.LocationEntry[] GetAllLocations(this ChartboostSDK.CBConfig config)
	{
		// Builds a flat list. An entry without priorities is kept, while an entry with priorities
		// is replaced by its PrioritizedLocations, which are added as they stand and not expanded
		// further. For [A, B with children B1 and B2, C with priorities but an empty list] the
		// result is [A, B1, B2], so C is dropped.
		System.Collections.Generic.List<ChartboostSDK.CBConfig.LocationEntry> list = new System.Collections.Generic.List<ChartboostSDK.CBConfig.LocationEntry>();
		ChartboostSDK.CBConfig.LocationEntry[] locations = config.GetEntry().Locations;
		foreach (ChartboostSDK.CBConfig.LocationEntry locationEntry in locations)
		{
			if (!locationEntry.EnablePriorities)
			{
				list.Add(locationEntry);
			}
			else if (locationEntry.PrioritizedLocations != null && locationEntry.PrioritizedLocations.Length > 0)
			{
				ChartboostSDK.CBConfig.LocationEntry[] prioritizedLocations = locationEntry.PrioritizedLocations;
				foreach (ChartboostSDK.CBConfig.LocationEntry item in prioritizedLocations)
				{
					list.Add(item);
				}
			}
		}
		// Copies the list into an array of exactly Count elements, so an empty result gives a
		// zero-length array rather than null.
		ChartboostSDK.CBConfig.LocationEntry[] allLocations = new ChartboostSDK.CBConfig.LocationEntry[list.Count];
		for (int k = 0; k < list.Count; k++)
		{
			allLocations[k] = list[k];
		}
		return allLocations;
	}

	public static System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, ChartboostSDK.CBConfig.LocationEntry>> GetLocationPairs(this ChartboostSDK.CBConfig config)
	{
		// Runs as an iterator, so the loop only executes when the caller enumerates; a null
		// Locations array fails then rather than at this call. Duplicate names come out as
		// separate pairs.
		ChartboostSDK.CBConfig.LocationEntry[] locations = config.GetEntry().Locations;
		foreach (ChartboostSDK.CBConfig.LocationEntry locationEntry in locations)
		{
			yield return new System.Collections.Generic.KeyValuePair<string, ChartboostSDK.CBConfig.LocationEntry>(locationEntry.Name, locationEntry);
		}
	}
}

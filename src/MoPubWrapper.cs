/*
 * MoPubWrapper adapts the generic ad wrapper to the MoPub plugin. It sets its module key before
 * base initialization, registers ad unit ids with MoPub once a cached config is applied, and hands
 * ad display and reward video preloading to the MoPub ad handler singleton. Each override calls
 * its base method first and then does the MoPub step.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Advertisement;
using System;

public class MoPubWrapper : AdWrapper<MoPubWrapper>
{
	public override void Initialize()
	{
		// Assigned before base.Initialize so the key is already set during base initialization.
		AdWrapper<MoPubWrapper>.MODULE_KEY = "MoPub";
		base.Initialize();
	}

	/// <summary>
	/// Updates the ad config.
	/// </summary>
	/// <param name="fromCached">If set to <c>true</c> from cached.</param>
	protected override void UpdateAdConfig(bool fromCached = false)
	{
		base.UpdateAdConfig(fromCached);

		// The MoPub setup runs at most once. It needs a cached config, an enabled config and a
		// still-false flag, and the flag is set right away so later calls skip it.
		if(fromCached == true &&
		   this.IsAdFeaturesIntialized == false &&
		   ActiveConfig.Enabled == true)
		{
			this.IsAdFeaturesIntialized = true;

			MoPub.initializeRewardedVideo();

			List<string> interstitialIds = new List<string>();
			List<string> rewardedIds = new List<string>();

			foreach(DictionaryEntry entry in this.ActiveConfig.Ads)
			{
				AdConfig.AdEntry adEntry = AdConfig.AdEntry.FromHashtable(entry.Value as Hashtable);
				// Enum.Parse throws if the entry's Type string is not an AdType name.
				AdConfig.AdType adType = (AdConfig.AdType)Enum.Parse(typeof(AdConfig.AdType), adEntry.Type);

				// Entries with a null Id or an Id already collected are skipped, and types other
				// than Reward and Interstitial are ignored. For example, two Reward entries with
				// the same id give one array element.
				if(adEntry.Id != null && rewardedIds.Contains(adEntry.Id) == false &&
				   adType == AdConfig.AdType.Reward)
				{
					rewardedIds.Add(adEntry.Id);
				}
				else if(adEntry.Id != null && interstitialIds.Contains(adEntry.Id) == false &&
				   adType == AdConfig.AdType.Interstitial)
				{
					interstitialIds.Add(adEntry.Id);
				}
			}

			// An empty list skips its load call.
			if(rewardedIds.Count > 0)
			{
				MoPub.loadRewardedVideoPluginsForAdUnits(rewardedIds.ToArray());
			}

			if(interstitialIds.Count > 0)
			{
				MoPub.loadInterstitialPluginsForAdUnits(interstitialIds.ToArray());
			}
		}
	}

	/// <summary>
	/// Handles the ad.
	/// </summary>
	/// <param name="sortedAds">Sorted ads.</param>
	/// <param name="callback">Callback.</param>
	protected override void HandleAd(IOrderedEnumerable<AdConfig.AdEntry> sortedAds, Action<bool> callback)
	{
		base.HandleAd(sortedAds, callback);

		AdHandler<MoPubService.MoPubAdHandler>.Instance.ManageAd(
			sortedAds,
			callback,
			this.ActiveConfig.TestModeEnabled
		);
	}

	/// <summary>
	/// Handles the pre load.
	/// </summary>
	/// <param name="sortedAds">Sorted ads.</param>
	/// <param name="callback">Callback.</param>
	protected override void HandlePreLoadRewardVideos(IOrderedEnumerable<AdConfig.AdEntry> sortedAds, Action<bool> callback = null)
	{
		base.HandlePreLoadRewardVideos(sortedAds, callback);

		AdHandler<MoPubService.MoPubAdHandler>.Instance.ManagePreloadRewardVideo(sortedAds,callback);
	}

	/// <summary>
	/// Starts the cache status check by preloading the reward videos.
	/// </summary>
	/// <param name="adEntry">Ad Entries.</param>
	/// <param name="callback">Callback.</param>
	protected override void StartCacheStatusCheck(IOrderedEnumerable<AdConfig.AdEntry> adEntry, Action<bool> callback)
	{
		base.StartCacheStatusCheck(adEntry, callback);
		// This preload matches HandlePreLoadRewardVideos, but here the callback is required.
		AdHandler<MoPubService.MoPubAdHandler>.Instance.ManagePreloadRewardVideo(adEntry, callback);

	}

}

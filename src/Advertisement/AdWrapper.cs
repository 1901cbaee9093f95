using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TelraTia.JsonUtilities;
using UnityEngine;

namespace Advertisement
{
	/// <summary>
	/// Base of an ad network's wrapper (T), one component per network. Its configuration is the
	/// data server's file named MODULE_KEY, whose MODULE_KEY object is read as an AdConfig: the
	/// cached copy on Initialize, then the server's reply when one comes.
	/// </summary>
	public class AdWrapper<T> : SingletonComponent<T> where T : AdWrapper<T>
	{
		public static string MODULE_KEY;

		private AdConfig m_ActiveConfig = AdConfig.FromHashtable(null);
		private AdConfig m_CachedConfig;
		private AdConfig m_DownloadedConfig;
		private bool m_IsAdFeaturesIntialized;

		protected AdConfig ActiveConfig
		{
			get { return m_ActiveConfig; }
		}

		protected bool IsAdFeaturesIntialized
		{
			get { return m_IsAdFeaturesIntialized; }
			set { m_IsAdFeaturesIntialized = value; }
		}

		public virtual void Initialize()
		{
			JSONFile jsonFile = DataServerClient.Instance.GetJSONFileForKey(MODULE_KEY, OnAdConfigDownloaded);
			m_CachedConfig = ReadAdConfig(jsonFile);
			UpdateAdConfig(true);
		}

		/// <summary>
		/// Shows the ad of the first entry, by priority, whose ad is ready; the callback reports
		/// whether one was shown.
		/// </summary>
		public void ShowAd(Action<bool> callback)
		{
			HandleAd(GetSortedAds(), callback);
		}

		public void PreLoadRewardVideos(Action<bool> callback = null)
		{
			HandlePreLoadRewardVideos(GetSortedAds(), callback);
		}

		public void CheckCacheStatus(Action<bool> callback)
		{
			StartCacheStatusCheck(GetSortedAds(), callback);
		}

		protected virtual void UpdateAdConfig(bool fromCached = false)
		{
			m_ActiveConfig = fromCached ? m_CachedConfig : m_DownloadedConfig;
		}

		protected virtual void HandleAd(IOrderedEnumerable<AdConfig.AdEntry> sortedAds, Action<bool> callback)
		{
			Debug.Log(string.Concat(MODULE_KEY, ": showing an ad of ", sortedAds.Count(), " entries"));
		}

		protected virtual void HandlePreLoadRewardVideos(IOrderedEnumerable<AdConfig.AdEntry> sortedAds, Action<bool> callback = null)
		{
			Debug.Log(string.Concat(MODULE_KEY, ": preloading reward videos of ", sortedAds.Count(), " entries"));
		}

		protected virtual void StartCacheStatusCheck(IOrderedEnumerable<AdConfig.AdEntry> adEntry, Action<bool> callback)
		{
			Debug.Log(string.Concat(MODULE_KEY, ": checking the cache of ", adEntry.Count(), " entries"));
		}

		/// <summary>
		/// A disabled network offers no entries, so its handler finds no ad.
		/// </summary>
		private IOrderedEnumerable<AdConfig.AdEntry> GetSortedAds()
		{
			IEnumerable<Hashtable> ads = m_ActiveConfig.Enabled ? m_ActiveConfig.Ads.Values.Cast<Hashtable>() : Enumerable.Empty<Hashtable>();
			return ads.Select(AdConfig.AdEntry.FromHashtable).OrderBy(adEntry => adEntry.Priority);
		}

		private static AdConfig ReadAdConfig(JSONFile jsonFile)
		{
			return AdConfig.FromHashtable(jsonFile.GetObjectValue(MODULE_KEY, null) as Hashtable);
		}

		/// <summary>
		/// An errored or empty reply keeps the active configuration.
		/// </summary>
		private void OnAdConfigDownloaded(DataServerRequest request)
		{
			if (!request.DidError && request.Data != null)
			{
				JSONFile jsonFile = ScriptableObject.CreateInstance<JSONFile>();
				jsonFile.ParseFromString(request.Data);
				m_DownloadedConfig = ReadAdConfig(jsonFile);

				UpdateAdConfig();
			}
		}
	}
}

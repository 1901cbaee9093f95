using System;
using System.Linq;
using Advertisement;
using UnityEngine;

namespace MoPubService
{
	/// <summary>
	/// Shows and preloads MoPub ads. Entries are tried in the order given; the callback reports
	/// whether an ad was shown (or found loaded).
	/// </summary>
	public class MoPubAdHandler : AdHandler<MoPubAdHandler>
	{
		/// <summary>
		/// Shows the first entry whose ad unit has an ad ready. Entries without an id are skipped.
		/// In test mode each ad unit tried is logged.
		/// </summary>
		public void ManageAd(IOrderedEnumerable<AdConfig.AdEntry> sortedAds, Action<bool> callback, bool testModeEnabled)
		{
			foreach (AdConfig.AdEntry adEntry in sortedAds)
			{
				if (adEntry.Id == null)
				{
					continue;
				}

				if (testModeEnabled)
				{
					Debug.Log(string.Concat("MoPub test mode: trying ", adEntry.Type, " ad unit ", adEntry.Id));
				}

				AdConfig.AdType adType = (AdConfig.AdType)Enum.Parse(typeof(AdConfig.AdType), adEntry.Type);

				if (adType == AdConfig.AdType.Reward && MoPub.hasRewardedVideo(adEntry.Id))
				{
					MoPub.showRewardedVideo(adEntry.Id);
					Report(callback, true);
					return;
				}
				else if (adType == AdConfig.AdType.Interstitial && MoPub.isInterstitialReady(adEntry.Id))
				{
					MoPub.showInterstitialAd(adEntry.Id);
					Report(callback, true);
					return;
				}
			}

			Report(callback, false);
		}

		/// <summary>
		/// Reports true as soon as a reward entry's video is loaded; every reward entry before it
		/// that has none is requested. Other types and entries without an id are skipped.
		/// </summary>
		public void ManagePreloadRewardVideo(IOrderedEnumerable<AdConfig.AdEntry> sortedAds, Action<bool> callback)
		{
			foreach (AdConfig.AdEntry adEntry in sortedAds)
			{
				if (adEntry.Id == null ||
				    (AdConfig.AdType)Enum.Parse(typeof(AdConfig.AdType), adEntry.Type) != AdConfig.AdType.Reward)
				{
					continue;
				}

				if (MoPub.hasRewardedVideo(adEntry.Id))
				{
					Report(callback, true);
					return;
				}

				MoPub.requestRewardedVideo(adEntry.Id);
			}

			Report(callback, false);
		}
	}
}

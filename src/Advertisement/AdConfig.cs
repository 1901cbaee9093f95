using System.Collections;

namespace Advertisement
{
	/// <summary>
	/// An ad network's configuration: whether its ads are on, whether they run in test mode, and
	/// its ads, keyed by name, each an object read by AdEntry.FromHashtable.
	/// </summary>
	public class AdConfig
	{
		/// <summary>
		/// Config entries name their type by these member names.
		/// </summary>
		public enum AdType
		{
			Reward,
			Interstitial,
			Banner
		}

		private bool m_Enabled;
		private bool m_TestModeEnabled;
		private Hashtable m_Ads = new Hashtable();

		public bool Enabled
		{
			get { return m_Enabled; }
		}

		public bool TestModeEnabled
		{
			get { return m_TestModeEnabled; }
		}

		public Hashtable Ads
		{
			get { return m_Ads; }
		}

		/// <summary>
		/// A missing table, or a missing or mistyped value, leaves that setting off or empty.
		/// </summary>
		public static AdConfig FromHashtable(Hashtable table)
		{
			AdConfig config = new AdConfig();

			if (table != null)
			{
				config.m_Enabled = table["Enabled"] is bool && (bool)table["Enabled"];
				config.m_TestModeEnabled = table["TestModeEnabled"] is bool && (bool)table["TestModeEnabled"];

				Hashtable ads = table["Ads"] as Hashtable;
				if (ads != null)
				{
					config.m_Ads = ads;
				}
			}

			return config;
		}

		public class AdEntry
		{
			public string Type;
			public string Id;
			/// <summary>
			/// Lower values come first.
			/// </summary>
			public int Priority;

			public static AdEntry FromHashtable(Hashtable table)
			{
				AdEntry entry = new AdEntry();
				entry.Type = table["Type"] as string;
				entry.Id = table["Id"] as string;

				if (table["Priority"] is double)
				{
					entry.Priority = (int)(double)table["Priority"];
				}

				return entry;
			}
		}
	}
}

using System.Collections;
using UnityEngine;

namespace TelraTia.Configurations.JSON
{
	/// <summary>
	/// A URL per platform, read from { "Android": "...", "iOS": "..." }; Url is the one for the
	/// running platform.
	/// </summary>
	public class PlatformSpecificUrl
	{
		#region Constants

		private const string ANDROID_KEY = "Android";
		private const string IOS_KEY = "iOS";

		#endregion

		#region Private Variables

		private Hashtable m_Urls = new Hashtable();

		#endregion

		public PlatformSpecificUrl() { }

		public string Url
		{
			get
			{
				switch (Application.platform)
				{
					case RuntimePlatform.Android:
						return m_Urls[ANDROID_KEY] as string;
					case RuntimePlatform.IPhonePlayer:
						return m_Urls[IOS_KEY] as string;
				}
				return null;
			}
		}

		public void Load(Hashtable table)
		{
			m_Urls = table;
		}
	}
}

/*
 * Sets up the settings screen header. On Awake it picks the title's localization key based on the
 * device's orientation. The Style and Configuration setters, which have no getters, recolour the
 * title and assign the home button's flow action.
 */
#region Header

using TelraTia.BelnoTra;
using TelraTia.BelnoTra.Styles;
using TelraTia.Configurations;
using TelraTia.Settings.Configurations;
using UnityEngine;

#endregion // Header

namespace TelraTia.Settings.Views
{
	/// <summary>
	/// Class <c>SettingsHeader</c> represents settings view header behaviour.
	/// </summary>
	public class SettingsHeader : MonoBehaviour
		, IBUIStylable
		, ISettingsConfigurable
	{
		#region Constants

		/// <summary>
		/// These defaults are copied into the inspector fields. They apply only when the serialized
		/// values are not overridden.
		/// </summary>
		private static class DefaultKeys
		{
			public const string LANDSCAPE = "SETTINGS_TITLE_LABEL";
			public const string PORTRAIT = "SETTINGS_TITLE_LABEL_PORTRAIT";
		}

		#endregion // Constants

		#region Constants

		private const string DEBUG_TAG = "LandanoSettings";

		#endregion // Constants

		#region Properties

		public BUIStyleResource Style {
			set {
				this.SetStyle(value);
			}
		}

		public SettingsConfiguration Configuration {
			set {
				this.SetConfiguration(value);
			}
		}

		#endregion // Properties

		#region Inspector

		[SerializeField]
		private BUIText m_TitleText;

		[SerializeField]
		private FlowButtonEffect m_HomeButtonFlowEffect;

		[SerializeField]
		private string m_LandscapeLocalizationKey = DefaultKeys.LANDSCAPE;

		[SerializeField]
		private string m_PortraitLocalizationKey = DefaultKeys.PORTRAIT;

		#endregion // Inspector

		#region Unity events

		/// <summary>
		/// The key is chosen once, in Awake. An orientation change after that does not update the
		/// title.
		/// </summary>
		private void Awake()
		{
			this.InitializeText();
		}

		#endregion // Unity events

		#region Private methods

		/// <summary>
		/// Returns landscape (false) when no HardwareManager instance exists.
		/// </summary>
		private static bool IsPortrait()
		{
			bool portrait = false;

			if (!HardwareManager.IsInstanceNull)
			{
				portrait = HardwareManager.Instance.IsPortrait();
			}

			return portrait;
		}

		private void InitializeText()
		{
			if (m_TitleText != null)
			{
				string key = IsPortrait() ? m_PortraitLocalizationKey : m_LandscapeLocalizationKey;

				// An empty key set in the inspector leaves whatever key the text already had.
				if (!string.IsNullOrEmpty(key))
				{
					m_TitleText.LocalizationKey = key;
				}
			}
		}

		private void SetStyle(BUIStyleResource style)
		{
			if (m_TitleText != null)
			{
				m_TitleText.color = style.PrimaryColor;
			}
		}

		private void SetConfiguration(SettingsConfiguration config)
		{
			// A null configuration or a missing button effect leaves the current action unchanged.
			if (config != null && m_HomeButtonFlowEffect != null)
			{
				m_HomeButtonFlowEffect.Action = config.HomeButtonFlowAction;
			}
		}

		#endregion // Private methods
	}
}

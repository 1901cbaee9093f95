/*
 * On Awake, shows the app's version label in a text component, and the Style setter, which has no
 * getter, recolours that text with the style's neutral colour.
 */
#region Header

using TelraTia.BelnoTra;
using TelraTia.BelnoTra.Styles;
using UnityEngine;

#endregion // Header

namespace TelraTia.Settings.Views
{
	/// <summary>
	/// Class <c>SettingsVersionText</c> represents app version text behaviour.
	/// </summary>
	public class SettingsVersionText : MonoBehaviour
		, IBUIStylable
	{
		#region Properties

		public BUIStyleResource Style {
			set {
				this.SetStyle(value);
			}
		}

		#endregion // Properties

		#region Inspector

		[SerializeField]
		private BUIText m_Text;

		#endregion // Inspector

		#region Unity events

		private void Awake()
		{
			this.InitializeText();
		}

		#endregion // Unity events

		#region Private methods

		private static string GetAppVersion()
		{
			string version = null;
			version = Utils.GetVersionLabelString();

			return version;
		}

		private void InitializeText()
		{
			if (m_Text != null)
			{
				string version = GetAppVersion();

				// A null or empty version leaves the text's current value in place.
				if (!string.IsNullOrEmpty(version))
				{
					m_Text.Value = version;
				}
			}
		}

		private void SetStyle(BUIStyleResource style)
		{
			if (m_Text != null)
			{
				// Style is applied only when the text reference is assigned.
				m_Text.color = style.NeutralColor;
			}
		}
		#endregion // Private methods
	}
}

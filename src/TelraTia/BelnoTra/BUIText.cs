using UnityEngine.UI;

namespace TelraTia.BelnoTra
{
	/// <summary>
	/// UI text showing either a literal value or the localized string of a key.
	/// </summary>
	public class BUIText : Text
	{
		#region Fields

		private string m_LocalizationKey;

		#endregion // Fields

		#region Properties

		public string Value
		{
			get { return text; }
			set { text = value; }
		}

		/// <summary>
		/// Setting a key shows its text from the LocalizationManager.
		/// </summary>
		public string LocalizationKey
		{
			get { return m_LocalizationKey; }
			set
			{
				m_LocalizationKey = value;
				text = LocalizationManager.Instance.GetLocalizedString(m_LocalizationKey);
			}
		}

		#endregion // Properties
	} // End of Class .::. BUIText
}

/*
 * Reads the settings screen's home button flow action from a JSON file. LoadFromJsonFile looks up
 * the "Settings" object and, when it is a Hashtable, takes its "HomeButtonFlowAction" string,
 * which the HomeButtonFlowAction property then returns; Key names the same root.
 */
using System.Collections;
using TelraTia.JsonUtilities;

namespace TelraTia.Settings.Configurations
{
	/// <summary>
	/// Settings screen configuration: the flow action of its home button.
	/// </summary>
	public class SettingsConfiguration : DynamicConfiguration
	{
		#region Constants

		private static class Keys
		{
			public const string ROOT = "Settings";
			public const string HOME_BUTTON_FLOW_ACTION = "HomeButtonFlowAction";
		}

		#endregion // Constants

		#region Fields

		private string m_HomeButtonFlowAction;

		#endregion // Fields

		#region Properties

		protected override string Key { get { return Keys.ROOT; } }

		public string HomeButtonFlowAction
		{
			get { return m_HomeButtonFlowAction; }
		}

		#endregion // Properties

		#region Inherited methods

		protected override void LoadFromJsonFile(JSONFile jsonFile)
		{
			if (jsonFile != null && jsonFile.ContainsKey(Keys.ROOT))
			{
				Hashtable settings = jsonFile.GetObjectValue(Keys.ROOT, null) as Hashtable;

				if (settings != null)
				{
					// A missing entry sets the field to null, but a file without the root, or a
					// root that is not a Hashtable, keeps the earlier value.
					m_HomeButtonFlowAction = settings.GetValue<string>(Keys.HOME_BUTTON_FLOW_ACTION, null);
				}
			}
		}

		#endregion // Inherited methods
	} // End of Class .::. SettingsConfiguration
}

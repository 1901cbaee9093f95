using TelraTia.JsonUtilities;
using UnityEngine;

namespace TelraTia.Configurations
{
	/// <summary>
	/// A configuration asset filled from the bundled JSON file named after its Key.
	/// </summary>
	public abstract class DynamicConfiguration : ScriptableObject
	{
		#region Constants

		private const string RESOURCE_FOLDER = "DynamicConfigs/";

		#endregion

		/// <summary>
		/// Root key of the configuration in its JSON file, also the file's name.
		/// </summary>
		protected abstract string Key { get; }

		/// <summary>
		/// Fills the configuration; jsonFile is null when no file is bundled.
		/// </summary>
		protected abstract void LoadFromJsonFile(JSONFile jsonFile);

		/// <summary>
		/// Loads when the asset is created. The engine calls the most derived Awake, so a subclass
		/// with its own Awake loads there instead.
		/// </summary>
		private void Awake()
		{
			Load();
		}

		/// <summary>
		/// Load Data From JSON File
		/// </summary>
		protected void Load()
		{
			JSONFile jsonFile = null;
			TextAsset file = Resources.Load<TextAsset>(RESOURCE_FOLDER + Key);
			if (file != null)
			{
				jsonFile = ScriptableObject.CreateInstance<JSONFile>();
				jsonFile.ParseFromString(file.text);
			}
			LoadFromJsonFile(jsonFile);
		}
	}
}

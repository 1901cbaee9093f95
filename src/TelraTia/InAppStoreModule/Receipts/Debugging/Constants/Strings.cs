namespace TelraTia.InAppStoreModule.Receipts.Debugging.Constants
{
	/// <summary>
	/// Receipts module specific constants (static non-instantiable).
	/// </summary>
	static class Strings
	{
		public const string BASE_CONFIG_RESOURCE_PATH = "DynamicConfigs/InAppStore/";
		public const string BASE_MENU_PATH = "ScriptableObjects/InAppStore/";
		/// <summary>
		/// Receipt paths extend the base paths with a Receipts subfolder; keep them in step.
		/// </summary>
		public const string DEBUG_RECEIPT_MENU_PATH = "ScriptableObjects/InAppStore/Receipts/";
		public const string DEBUG_RECEIPT_RESOURCE_PATH = "DynamicConfigs/InAppStore/Receipts/";
		public const string MODULE_NAME = "InAppStore";
	} // End of Class .::. Strings
}

namespace TelraTia.Settings.Configurations
{
	/// <summary>
	/// The settings' name for the dynamic configuration base (inside TelraTia.Settings,
	/// "Configurations." binds to this namespace).
	/// </summary>
	public abstract class DynamicConfiguration : TelraTia.Configurations.DynamicConfiguration
	{
	}
}

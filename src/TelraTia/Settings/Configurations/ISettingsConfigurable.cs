using TelraTia.Configurations;

namespace TelraTia.Settings.Configurations
{
	/// <summary>
	/// A component configured by the SettingsConfiguration.
	/// </summary>
	public interface ISettingsConfigurable : IConfigurable<SettingsConfiguration>
	{
	} // End of Interface .::. ISettingsConfigurable
}

using UnityEngine;

namespace TelraTia.Configurations
{
	/// <summary>
	/// Dynamic configuration interface.
	/// </summary>
	public interface IConfigurable<T> where T : DynamicConfiguration
	{
		/// <summary>
		/// Write-only: the configuration is pushed in, not read back.
		/// </summary>
		T Configuration
		{
			set;
		}
	} // End of Interface .::. IConfigurable
}

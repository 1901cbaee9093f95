using UnityEngine;

namespace ChartboostSDK
{
	/// <summary>
	/// AgeGateFailure lets the game show its own dialog instead of opening the link.
	/// </summary>
	public enum CBClickError
	{
		/// <summary>
		/// URI was nil or otherwise invalid.
		/// </summary>
		UriInvalid,
		/// <summary>
		/// URI could not be interpreted. Likely never recieved if a delegate which implements willDisplayClick returns true.
		/// </summary>
		UriUnrecognized,
		/// <summary>
		/// User failed age gate. Allows for custom dialog.
		/// </summary>
		AgeGateFailure,
		/// <summary>
		/// Could not display URI for unknown internal reasons.
		/// </summary>
		Internal
	}
}

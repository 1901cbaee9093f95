using UnityEngine;

namespace TelraTia.AgeGates.UI
{
	/// <summary>
	/// Interface definition for an Age Gate UI display object.
	/// </summary>
	public interface IAgeGateViewUI
	{
		System.Action CloseButtonAction
		{
			get;
			set;
		}			
		bool ShowChallengeMessage
		{
			get;
			set;
		}
		bool ShowCloseButton
		{
			get;
			set;
		}	
		bool ShowLeavingAppDisclaimer
		{
			get;
			set;
		}
		/// <summary>
		/// When enabled, a close action can come from a full-screen target as well as the button.
		/// </summary>
		bool FullScreenCloseButtonEnabled
		{
			get;
			set;
		}
	} // End of Interface .::. IAgeGateViewUI
}

using UnityEngine;

namespace TelraTia.AgeGates.UI
{
	/// <summary>
	/// Interface definition for an Age Gate Keypad UI display object.
	/// </summary>
	public interface IAgeGateKeypad
	{
		bool IsInteractable
		{
			get;
			set;
		}		
		/// <summary>
		/// Invoked with the released key's string; null when no listener is attached.
		/// </summary>
		System.Action<string> ButtonReleased
		{
			get;
			set;
		}
	} // End of Interface .::. IAgeGateKeypad
}

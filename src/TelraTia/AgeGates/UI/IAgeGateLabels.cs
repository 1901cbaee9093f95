/*
 * Exposes three readable and writable text values for an age gate display.
 */
using UnityEngine;

namespace TelraTia.AgeGates.UI
{
	public interface IAgeGateLabels
	{
		string Title
		{
			get;
			set;
		}
		string ChallengePrompt
		{
			get;
			set;
		}
		string UserInput
		{
			get;
			set;
		}
	} // End of Interface .::. IAgeGateLabels
}

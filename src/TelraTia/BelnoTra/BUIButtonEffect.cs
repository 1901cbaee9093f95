using UnityEngine;

namespace TelraTia.BelnoTra
{
	/// <summary>
	/// Effect of the button on its GameObject: it follows the button's Selected and Deselected events.
	/// </summary>
	public class BUIButtonEffect : MonoBehaviour
	{
		#region Unity events

		protected virtual void Awake()
		{
			IBUIButton button = GetComponent<IBUIButton>();

			if (button != null)
			{
				button.Selected += OnButtonSelected;
				button.Deselected += OnButtonDeselected;
			}
		}

		#endregion // Unity events

		#region Protected methods

		/// <summary>
		/// Override point: the base effect does nothing on selection.
		/// </summary>
		protected virtual void OnButtonSelected(IBUIButton button)
		{
		}

		/// <summary>
		/// Override point: the base effect does nothing on deselection.
		/// </summary>
		protected virtual void OnButtonDeselected(IBUIButton button)
		{
		}

		#endregion // Protected methods
	} // End of Class .::. BUIButtonEffect
}

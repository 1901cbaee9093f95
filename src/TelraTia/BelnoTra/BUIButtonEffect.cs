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
		/// Override point: the base effect turns itself on, so an effect's Update runs while its
		/// button is selected.
		/// </summary>
		protected virtual void OnButtonSelected(IBUIButton button)
		{
			enabled = true;
		}

		/// <summary>
		/// Override point: the base effect turns itself off again.
		/// </summary>
		protected virtual void OnButtonDeselected(IBUIButton button)
		{
			enabled = false;
		}

		#endregion // Protected methods
	} // End of Class .::. BUIButtonEffect
}

using UnityEngine;

namespace TelraTia.LandanoSettings.Views
{
	/// <summary>
	/// Part of a View, told when the view gains focus.
	/// </summary>
	public class ViewComponent : MonoBehaviour
	{
		#region Public methods

		/// <summary>
		/// Override point: the base component does nothing on focus.
		/// </summary>
		public virtual void OnFocusGain()
		{
		}

		#endregion // Public methods
	} // End of Class .::. ViewComponent
}

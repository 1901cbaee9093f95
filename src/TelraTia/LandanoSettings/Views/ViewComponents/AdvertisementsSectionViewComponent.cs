/*
 * When the view gains focus, shows the section container if the user has purchased any pack.
 */
#region Header

using TelraTia.Settings.Views.Sections;
using UnityEngine;

#endregion // Header

namespace TelraTia.LandanoSettings.Views.ViewComponents
{
	/// <summary>
	/// Class <c>AdvertisementsSectionViewComponent</c> represents advertisement section view component behaviour.
	/// </summary>
	public class AdvertisementsSectionViewComponent : ViewComponent
	{
		#region Inherited methods

		public override void OnFocusGain()
		{
			base.OnFocusGain();

			// This method only ever activates the container and never hides it. A container that
			// is shown stays shown on later focus changes.
			if (m_SectionContainer != null && AdvertisementsSection.HasUserPurchasedAnyPack())
			{
				m_SectionContainer.gameObject.SetActive(true);
			}
		}

		#endregion // Inherited methods

		#region Inspector

		[SerializeField]
		private RectTransform m_SectionContainer;

		#endregion // Inspector
	}
}

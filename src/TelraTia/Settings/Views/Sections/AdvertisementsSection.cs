using TelraTia.AdvertisementHelperModule;

namespace TelraTia.Settings.Views.Sections
{
	/// <summary>
	/// The settings' advertisements section: shown to users who bought a pack.
	/// </summary>
	public static class AdvertisementsSection
	{
		#region Public methods

		public static bool HasUserPurchasedAnyPack()
		{
			return AdStoreInfo.IsPaidUser();
		}

		#endregion // Public methods
	} // End of Class .::. AdvertisementsSection
}

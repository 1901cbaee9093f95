namespace TelraTia.AdvertisementHelperModule {
	/// <summary>
	/// What the store knows of the user, for ads: a user who bought anything is a paid user.
	/// </summary>
	public static class AdStoreInfo {

		public static bool IsPaidUser () {
			return Store.HasAnyPurchase;
		}

	}

}

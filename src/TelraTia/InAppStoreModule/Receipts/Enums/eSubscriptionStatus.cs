namespace TelraTia.InAppStoreModule.Receipts.Enums
{
	/// <summary>
	/// Subscription status types.
	/// </summary>
	public enum eSubscriptionStatus
	{
		NonSubscribed,
		Subscribed,
		Expired,
		Trial,
		/// <summary>
		/// Unknown is last, so it is not the default; the default is NonSubscribed.
		/// </summary>
		Unknown	
	}
}

/*
 * Enumerates subscription lengths whose numeric values equal their month counts.
 */
namespace TelraTia.InAppStoreModule.Receipts.Enums
{
	/// <summary>
	/// Subscription length types.
	/// </summary>
	public enum eSubscriptionLength
	{
		/// <summary>
		/// Implicitly 0, matching zero months.
		/// </summary>
		NonSubscribed,
		Subscription1Month = 1,
		Subscription2Months = 2,
		Subscription3Months = 3,
		Subscription6Months = 6,
		Subscription9Months = 9,
		Subscription12Months = 12
	}
}

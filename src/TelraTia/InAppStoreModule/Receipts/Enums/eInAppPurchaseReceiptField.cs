namespace TelraTia.InAppStoreModule.Receipts.Enums
{
	/// <summary>
	/// In-app purchase receipt fields.  These are the field keys as they exist within
	/// the receipt data property list (plist) file that Apple generates.
	/// </summary>
	public enum eInAppPurchaseReceiptField
	{
		/// <summary>
		/// Names mirror the plist field keys; do not rename members.
		/// </summary>
		Quantity,
		ProductIdentifier,
		TransactionIdentifier,
		OriginalTransactionIdentifier,
		PurchaseDate,
		OriginalPurchaseDate,
		SubscriptionExpirationDate,
		CancellationDate,
		WebOrderLineItemID
	}
}

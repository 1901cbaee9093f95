namespace TelraTia.InAppStoreModule.Receipts.Enums
{
	/// <summary>
	/// App receipt fields.  These are the field keys as they exist within the receipt
	/// data property list (plist) file that Apple generates.
	/// </summary>
	public enum eAppReceiptField
	{
		/// <summary>
		/// Member names match the receipt field keys, so renaming breaks the mapping.
		/// </summary>
		BundleIdentifier,
		AppVersion,
		OpaqueValue,
		SHA1Hash,
		InAppPurchaseReceipt,
		OriginalApplicationVersion,
		ReceiptCreationDate,
		ReceiptExpirationDate
	}
}

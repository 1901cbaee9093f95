using System;
using System.Collections;

namespace TelraTia.InAppStoreModule.Receipts.Debugging
{
	/// <summary>
	/// Debug purchase receipt interface.  This is a debug version of a purchase receipt that can be
	/// customized without altering the original source scripting.
	/// </summary>
	public interface IDebugPurchaseReceipt
	{
		DateTime PurchaseDate
		{
			get;
			set;
		}	
		string ProductID
		{
			get;
			set;
		}
		string TransactionID
		{
			get;
			set;
		}
		/// <summary>
		/// FromDictionary and ToJson are a pair, so fields read by one should be written by the
		/// other.
		/// </summary>
		void FromDictionary(IDictionary dictionary);
		/// <summary>
		/// indentLength defaults to zero.
		/// </summary>
		string ToJson(int indentLength = 0);
	} // End of Interface .::. IDebugPurchaseReceipt
}

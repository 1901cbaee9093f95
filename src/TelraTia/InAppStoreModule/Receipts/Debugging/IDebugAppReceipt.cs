/*
 * Gives read access to an app receipt's list of debug purchase receipts.
 */
using System.Collections;
using System.Collections.Generic;

namespace TelraTia.InAppStoreModule.Receipts.Debugging
{
	public interface IDebugAppReceipt
	{
		IList<IDebugPurchaseReceipt> PurchaseReceipts
		{
			get;
		}
	} // End of Interface .::. IDebugAppReceipt
}

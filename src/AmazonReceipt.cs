/*
 * Builds AmazonReceipt objects from Hashtable entries, one per element in fromArrayList, where
 * type, receiptId and productId are required keys and the two date keys are optional.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class AmazonReceipt
{
	public string type;
	public string receiptId;
	public string productId;
	// Entitlement purchase time in Unix (epoch) time format.
	public string purchaseDate;
	public string cancelDate; // only used for unentitlements

	public AmazonReceipt( Hashtable ht )
	{
		type = ht["type"].ToString();
		receiptId = ht["receiptId"].ToString();
		productId = ht["productId"].ToString();

		// An absent date key leaves its field null rather than empty, so callers must check for
		// null before parsing either date.
		if( ht.ContainsKey( "purchaseDate" ) )
			purchaseDate = ht["purchaseDate"].ToString();

		if( ht.ContainsKey( "cancelDate" ) )
			cancelDate = ht["cancelDate"].ToString();
	}

	public static System.Collections.Generic.List<AmazonReceipt> fromArrayList( ArrayList array )
	{
		var receipts = new System.Collections.Generic.List<AmazonReceipt>();
		foreach( Hashtable ht in array )
			receipts.Add( new AmazonReceipt( ht ) );

		return receipts;
	}

	public override string ToString()
	{
		return string.Format("<AmazonReceipt> type: {0}, receiptId: {1}, productId: {2}", type, receiptId, productId );
	}
}

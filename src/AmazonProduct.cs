/*
 * Turns loosely typed Hashtable and ArrayList data into typed lists of AmazonProduct:
 * fromArrayList builds one product per Hashtable, and the constructor reads each string field by
 * key and splits the price into an amount and a currency when the price entry is itself a JSON
 * object.
 */
using UnityEngine;
using System.Collections;


public static class ArrayListExtensions
{
	/// <summary>
	/// Converts an ArrayList to a strongly typed List as long as each
	/// element can be successfully cast to the specified generic type.
	/// </summary>
	public static System.Collections.Generic.List<T> ToList<T>(this System.Collections.ArrayList arrayList)
	{
		System.Collections.Generic.List<T> list = new System.Collections.Generic.List<T>(arrayList.Count);

		// The foreach casts each element to T, so an element of any other type throws
		// InvalidCastException partway through and no list is returned.
		foreach (T item in arrayList)
		{
			list.Add(item);
		}

		return list;
	}
}


public class AmazonProduct
{
	public string description;
	public string type;
	public string price;
	public string productId;
	public string smallIconUrl;
	public string title;
	public string currency = "USD";

	public AmazonProduct(Hashtable ht)
	{
		// Each of these keys must be present, because a missing key yields null and the ToString
		// call then throws NullReferenceException.
		description = ht["description"].ToString();
		type = ht["type"].ToString();
		productId = ht["productId"].ToString();
		smallIconUrl = ht["smallIconUrl"].ToString();
		title = ht["title"].ToString();

		// For example, a price entry of {"value":"0.99","currency":"EUR"} sets price to 0.99 and
		// currency to EUR. A plain price string, or a parse result that lacks either key, keeps
		// the raw string and the default USD.
		var priceHashtable = TelraTia.JsonUtilities.SolnoLinExtensions.hashtableFromJson(ht["price"].ToString());
		if (priceHashtable != null && priceHashtable.ContainsKey("value") && priceHashtable.ContainsKey("currency"))
		{
			price = priceHashtable["value"].ToString();
			currency = priceHashtable["currency"].ToString();
		}
		else
		{
			price = ht["price"].ToString();
		}
	}

	public static System.Collections.Generic.List<AmazonProduct> fromArrayList(ArrayList array)
	{
		var products = new System.Collections.Generic.List<AmazonProduct>();
		foreach (Hashtable ht in array)
			products.Add(new AmazonProduct(ht));
		return products;
	}

	public override string ToString()
	{
		return string.Format("<AmazonProduct> type: {0}, productId: {1}, price: {2}, title: {3}, description: {4}", type, productId, price, title, description );
	}
}

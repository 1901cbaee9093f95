// Stand-in for the app store's billing service: the purchases it reports for this user. No store is
// reached: the user has bought nothing unless a test's call records a purchase.
using System.Collections.Generic;

public static class Store
{
    private static readonly HashSet<string> s_Purchased = new HashSet<string>();

    public static bool HasAnyPurchase
    {
        get { return s_Purchased.Count > 0; }
    }

    public static bool IsPurchased(string productId)
    {
        return s_Purchased.Contains(productId);
    }

    // Stand-in only: the store reports this product as bought.
    public static void RecordPurchase(string productId)
    {
        s_Purchased.Add(productId);
    }

    // Stand-in only: forgets every purchase.
    public static void Clear()
    {
        s_Purchased.Clear();
    }
}

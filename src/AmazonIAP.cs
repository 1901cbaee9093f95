using UnityEngine;

/// <summary>
/// Every call returns without effect off Android. On Android, all calls except getPurchaseUpdates
/// go through the plugin singleton fetched once in the static constructor.
/// </summary>
public class AmazonIAP
{
    static AndroidJavaObject _plugin;

    static AmazonIAP()
    {
        if (Application.platform != RuntimePlatform.Android)
            return;

        using (var pluginClass = new AndroidJavaClass("com.InAppStore.Amazon.AmazonIAPPlugin"))
            _plugin = pluginClass.CallStatic<AndroidJavaObject>("instance");
    }


    // Requests product data for the provided products
    public static void getProductData(string[] products)
    {
        if (Application.platform != RuntimePlatform.Android)
            return;

        // Raw JNI with an explicit signature is used because a string[] passed to Call would be
        // spread by params into separate arguments instead of one Java String array.
        var getProductDataMethod = AndroidJNI.GetMethodID(_plugin.GetRawClass(), "getProductData", "([Ljava/lang/String;)V");
        AndroidJNI.CallVoidMethod(_plugin.GetRawObject(), getProductDataMethod, AndroidJNIHelper.CreateJNIArgArray(new object[] { products }));
    }


    // Checks for any changes in entitlement status (items purchased by you your customers) since your app was last run and grants entitlements that are new, revoked or renewed.
    public static void getPurchaseUpdates()
    {
        if (Application.platform != RuntimePlatform.Android)
            return;

        var purchaseService = new AndroidJavaClass("com.amazon.device.iap.PurchasingService");
        // The true argument is the reset flag, which asks for the full purchase history rather
        // than only the changes since the previous request.
        purchaseService.CallStatic<AndroidJavaObject>("getPurchaseUpdates", true);
    }


    // Starts the purchase flow with the specified product id
    public static void purchase(string productId)
    {
        if (Application.platform != RuntimePlatform.Android)
            return;

        _plugin.Call("purchase", productId);
    }

    // Requests the current user's data
    public static void getUserData()
    {
        if (Application.platform != RuntimePlatform.Android)
            return;

        _plugin.Call("getUserData");
    }

    // If the entitlement is consumable, we recommend notifying the Amazon Appstore when your app delivers the purchased item to the customer.
    // This way, you can stop tracking the consumable entitlement and allow them to purchase another one if desired
    public static void notifyFulfillment(string receiptId)
    {
        if (Application.platform != RuntimePlatform.Android)
            return;

        _plugin.Call("notifyFulfillment", receiptId);
    }


    // Call this in your app startup to register for the PurchasingListener.
    public static void registerListener()
    {
        if (Application.platform != RuntimePlatform.Android)
            return;

        _plugin.Call("registerListener");
    }
}

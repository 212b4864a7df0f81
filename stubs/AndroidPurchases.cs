// Stand-in for the Android in-app billing plug-in (AndroidPurchases). There is no store here: every
// purchase stays unpaid and nothing answers. Only a test's own call plays the store's success
// answer, Platform.onPurcaseSuccess(productId).
using UnityEngine;

public static class AndroidPurchases
{
    public static void StartInAppBilling()
    {
    }

    public static void StopInAppBilling()
    {
    }

    public static void PurchaseItem(string productId)
    {
        Debug.Log("AndroidPurchases: no store here, " + productId + " stays unpaid");
    }
}

// Stand-in for the GSS in-app purchase service. There is no store here: every purchase answers
// unpaid with PurchaseCanceled.
using System;

public interface IGSSInAppPurchases
{
    void PurchaseSuccessful(string sku);
    void PurchaseCanceled(string sku);
}

public static class GSSInAppPurchases
{
    public static void PurchaseItem(string sku, IGSSInAppPurchases listener)
    {
        Console.WriteLine("[store] no store: purchase of " + sku + " canceled");
        listener.PurchaseCanceled(sku);
    }
}

// Stand-in for the AndroidPurchases in-app billing plug-in. It answers unpaid, always: every purchase is
// refused and HasPayed is never called.
using System;

public static class AndroidPurchases
{
    public static string[] PurchasableItems = { "unlock_full_version" };

    public static void Load() { }

    public static void PurchaseItem(string item)
    {
        Console.WriteLine("purchase " + item + " refused");
    }

    public static void StopInAppBilling() { }
}

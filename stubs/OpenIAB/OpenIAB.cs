// Stand-in for OpenIAB billing (OnePF). The store answers unpaid: purchaseProduct raises
// purchaseFailedEvent, and queryInventory finds no purchases.
using System;
using System.Collections.Generic;

namespace OnePF
{
    /// <summary>
    /// Only the payload is kept; OpenIAB's Purchase also carries the SKU, order id, token and more.
    /// </summary>
    public class Purchase
    {
        public string DeveloperPayload { get; internal set; }
    }

    public class Inventory
    {
        readonly Dictionary<string, Purchase> purchases = new Dictionary<string, Purchase>();

        public bool HasPurchase(string sku)
        {
            return purchases.ContainsKey(sku);
        }

        public Purchase GetPurchase(string sku)
        {
            return purchases.TryGetValue(sku, out Purchase purchase) ? purchase : null;
        }
    }

    public static class OpenIABEventManager
    {
        public static event Action billingSupportedEvent;
        public static event Action<string> billingNotSupportedEvent;
        public static event Action<Inventory> queryInventorySucceededEvent;
        public static event Action<string> queryInventoryFailedEvent;
        public static event Action<Purchase> purchaseSucceededEvent;
        public static event Action<int, string> purchaseFailedEvent;
        public static event Action<string> consumePurchaseFailedEvent;
        public static event Action<string> transactionRestoredEvent;
        public static event Action restoreSucceededEvent;
        public static event Action<string> restoreFailedEvent;

        internal static void PurchaseFailed(int errorCode, string error)
        {
            purchaseFailedEvent?.Invoke(errorCode, error);
        }

        internal static void QueryInventorySucceeded(Inventory inventory)
        {
            queryInventorySucceededEvent?.Invoke(inventory);
        }
    }

    public static class OpenIAB
    {
        public const int UserCanceled = 1;

        public static void purchaseProduct(string sku, string developerPayload)
        {
            OpenIABEventManager.PurchaseFailed(UserCanceled, "Not paid: " + sku);
        }

        public static void queryInventory(string[] skus)
        {
            OpenIABEventManager.QueryInventorySucceeded(new Inventory());
        }

        // Nothing is ever bought here, so there is nothing to consume.
        public static void consumeProduct(Purchase purchase)
        {
        }
    }
}

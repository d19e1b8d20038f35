/*
 * Handles in-app purchases through OpenIAB and sends app-activation and events to Facebook for the
 * analytics layer. ShopManager subscribes to the billing events while enabled; when billing is
 * supported it queries every pack ID and consumes any purchase it finds, and a single flag allows
 * only one purchase at a time. Each consumed or bought product goes through
 * OnConsumePurchaseSucceeded, which clears that flag and refreshes the current view.
 * FacebookAnalytics activates the app on init and on each resume, starting the SDK first when
 * needed, and passes events to the Facebook app-event log.
 */
using RalraLia.Analytics;
using Facebook.Unity;
using OnePF;
using UnityEngine;

public class ShopManager : SingletonMono<ShopManager>
{
    private const string publicKey = "";

    private static int[] ZeniePack = new int[]
    {
        400, 1000
    };
    
    /// <summary>
    /// Your in-app items' IDs.
    /// </summary>
    public const string AGame_DiamondPack_1 = "com.dragon.tinydiamond";

    public const string AGame_DiamondPack_2 = "com.dragon.littlediamond";

    public const string AGame_DiamondPack_3 = "com.dragon.mediumdiamond";

    public const string AGame_DiamondPack_4 = "com.dragon.bigdiamond";

    public const string AGame_DiamondPack_5 = "com.dragon.superbigdiamond";

    public const string AGame_DiamondPack_6 = "com.dragon.hugediamond";

    public const string AGame_StarterPack_1 = "com.dragon.starterpack";

    public const string AGame_BuffGoldPack = "com.dragon.goldbuff";

    public const string AGame_ComboPack_1 = "com.dragon.combo5.5";

    public const string AGame_ComboPack_2 = "com.dragon.combo10.7";

    public const string AGame_PoorComboPack_1 = "com.dragon.combo1.5";

    public const string AGame_PoorComboPack_2 = "com.dragon.combo1.7";

    /// <summary>
    /// Twelve product IDs; BuyAGamePack indexes into this list, and it also sets which products are
    /// queried at startup and checked for the first-purchase bonus.
    /// </summary>
    public static readonly string[] AGamePack = new[]
    {
        AGame_DiamondPack_1, AGame_DiamondPack_2, AGame_DiamondPack_3, AGame_DiamondPack_4, AGame_DiamondPack_5,
        AGame_DiamondPack_6, AGame_StarterPack_1, AGame_BuffGoldPack, AGame_ComboPack_1, AGame_ComboPack_2,
        AGame_PoorComboPack_1, AGame_PoorComboPack_2
    };

    /// <summary>
    /// Set when a purchase starts and cleared on purchase failure, on consume failure or in
    /// OnConsumePurchaseSucceeded, so BuyAGamePack ignores calls while it is set.
    /// </summary>
    private bool _processingPayment;

    private OnePF.Inventory inventory_;

    void OnEnable()
    {
        // Every handler subscribed here is unsubscribed in OnDisable, so re-enabling does not
        // register a handler twice.
        OpenIABEventManager.billingSupportedEvent += OnBillingSupported;
        OpenIABEventManager.billingNotSupportedEvent += OnBillingNotSupported;
        OpenIABEventManager.queryInventorySucceededEvent += OnQueryInventorySucceeded;
        OpenIABEventManager.queryInventoryFailedEvent += OnQueryInventoryFailed;
        OpenIABEventManager.purchaseSucceededEvent += OnPurchaseSucceded;
        OpenIABEventManager.purchaseFailedEvent += OnPurchaseFailed;
        OpenIABEventManager.consumePurchaseFailedEvent += OnConsumePurchaseFailed;
        OpenIABEventManager.transactionRestoredEvent += OnTransactionRestored;
        OpenIABEventManager.restoreSucceededEvent += OnRestoreSucceeded;
        OpenIABEventManager.restoreFailedEvent += OnRestoreFailed;
    }

    void Start()
    {
    }

    void OnDisable()
    {
        OpenIABEventManager.billingSupportedEvent -= OnBillingSupported;
        OpenIABEventManager.billingNotSupportedEvent -= OnBillingNotSupported;
        OpenIABEventManager.queryInventorySucceededEvent -= OnQueryInventorySucceeded;
        OpenIABEventManager.queryInventoryFailedEvent -= OnQueryInventoryFailed;
        OpenIABEventManager.purchaseSucceededEvent -= OnPurchaseSucceded;
        OpenIABEventManager.purchaseFailedEvent -= OnPurchaseFailed;
        OpenIABEventManager.consumePurchaseFailedEvent -= OnConsumePurchaseFailed;
        OpenIABEventManager.transactionRestoredEvent -= OnTransactionRestored;
        OpenIABEventManager.restoreSucceededEvent -= OnRestoreSucceeded;
        OpenIABEventManager.restoreFailedEvent -= OnRestoreFailed;
    }

    private bool VerifyDeveloperPayload(string developerPayload)
    {
        return true;
    }

    private void OnBillingSupported()
    {
        // Queries all pack IDs so that purchases still held can be found and consumed in
        // OnQueryInventorySucceeded.
        OpenIAB.queryInventory(AGamePack);
    }

    private void OnBillingNotSupported(string error)
    {
    }

    private void OnQueryInventorySucceeded(Inventory inventory)
    {
        inventory_ = inventory;

        for (int i = 0; i < AGamePack.Length; i++)
        {
            if (inventory.HasPurchase(AGamePack[i]))
            {
                var purchase = inventory.GetPurchase(AGamePack[i]);
                if (purchase != null)
                {
                    // The success handler runs before the consume request, so the flag is cleared
                    // and the view refreshed without waiting for the consume result.
                    OnConsumePurchaseSucceeded(purchase);
                    OpenIAB.consumeProduct(purchase);
                }
            }
        }

        ViewManager.RefreshView();
    }

    private void OnQueryInventoryFailed(string error)
    {
    }

    public void BuyAGamePack(int packIndex)
    {
        if (_processingPayment)
        {
            return;
        }

        _processingPayment = true;

        // packIndex selects the product from AGamePack, so it must lie between 0 and 11.
        OpenIAB.purchaseProduct(AGamePack[packIndex], string.Empty);
    }

    private void OnPurchaseSucceded(Purchase purchase)
    {
        if (!VerifyDeveloperPayload(purchase.DeveloperPayload))
        {
            return;
        }

        // As at startup, the purchase is handled as consumed first and the consume request is sent
        // afterwards.
        OnConsumePurchaseSucceeded(purchase);
        OpenIAB.consumeProduct(purchase);
    }

    private void OnPurchaseFailed(int errorCode, string error)
    {
        _processingPayment = false;
    }

    private void OnConsumePurchaseSucceeded(Purchase purchase)
    {
        _processingPayment = false;

        ViewManager.RefreshView();
    }

    private void OnConsumePurchaseFailed(string error)
    {
        _processingPayment = false;
    }

    private void OnTransactionRestored(string sku)
    {
    }

    private void OnRestoreSucceeded()
    {
    }

    private void OnRestoreFailed(string error)
    {
    }

    private void OnRemoveAdsSuccess()
    {
        DataManager.I.UnlockAds();

        ViewManager.RefreshView();

        //Add message
        DialogManager.Show(DialogIndex.MessageDialog, new MessageDialogParams()
        {
            msg = "The advertisement has been removed!!"
        });
    }
}

namespace RalraLia.Analytics
{
    public class FacebookAnalytics : IAnalytic
    {
        public void Init()
        {
            // When the SDK is already running, the app is activated at once; otherwise the
            // activation runs as the init callback.
            if (FB.IsInitialized)
            {
                FB.ActivateApp();
            }
            else
            {
                //Handle FB.Init
                FB.Init(delegate { FB.ActivateApp(); });
            }
        }

        public void TrackEvent(string eventName)
        {
            FB.LogAppEvent(eventName);
        }

        public void TrackEvent(string eventName, System.Collections.Generic.Dictionary<string, object> parameters)
        {
            FB.LogAppEvent(eventName, parameters: parameters);
        }

        public void ApplicationOnPause(bool Paused)
        {
            // Check the pauseStatus to see if we are in the foreground
            // or background

            if (!Paused)
            {
                //app resume
                if (FB.IsInitialized)
                {
                    FB.ActivateApp();
                }
                else
                {
                    //Handle FB.Init
                    FB.Init(delegate { FB.ActivateApp(); });
                }
            }
        }
    }
}

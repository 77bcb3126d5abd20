/*
 * Wraps Unity IAP for six consumable gem products and sends each purchase to a server check before
 * gems are credited. Initialize creates the event objects and registers the products, and the
 * store then calls OnInitialized, which sets the static fields that IsInitialized and BuyProductID
 * depend on. When the store reports a purchase, ProcessPurchase saves the receipt locally under a
 * new key and posts it for verification. On a 200 reply it credits gems, deletes that receipt and
 * logs revenue. RestorePurchase with a key sends a saved receipt again the same way and reports
 * through onRetryPurchased.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SocialPlatforms;

public class InAppPurchaserManager : Singleton<InAppPurchaserManager>, IStoreListener
{
    /// <summary>
    /// These are static, so the controller set in OnInitialized outlives any one instance. They
    /// stay null until the store finishes initializing.
    /// </summary>
    private static IStoreController storeController;
    private static IExtensionProvider extensionProvider;
    public const string productId1 = "cz.gems10";
    public const string productId2 = "cz.gems20";
    public const string productId3 = "cz.gems55";
    public const string productId4 = "cz.gems110";
    public const string productId5 = "cz.gems450";
    public const string productId6 = "cz.gems680";
    /// <summary>
    /// Holds the key of the receipt saved by the latest ProcessPurchase. CallbackDonePurchase
    /// deletes the receipt under whatever value this field holds when the server reply arrives.
    /// </summary>
    private int m_purchaserKey;
    
    /// <summary>
    /// InternalInitialize replaces these events with new objects, so anything subscribed before
    /// Initialize is dropped. They are all invoked with ?. and are null until then.
    /// </summary>
    public static UEventBoolIntLong onRetryPurchased { get; set; }
    public static UEvent onStartPurchased { get; set; }
    public static UEvent onFailPurchased { get; set; }
    public static UEvent onCancelledPurchased { get; set; }
    public static UEventActionLong onDonePurchased { get; set; }

    /// <summary>
    /// The call is null-conditional, so when no singleton instance exists yet this only writes the
    /// log entry.
    /// </summary>
    public static void Initialize()
    {
        instance?.InternalInitialize();
        HttpManager.InAppPaymentState("InAppPurchaser Initialize ");
    }

    /// <summary>
    /// The log is written after delegating, so it appears even when no instance exists and no
    /// purchase starts.
    /// </summary>
    public static void BuyProductID(string productId)
    {
        instance?.InternalBuyProductID(productId);
        HttpManager.InAppPaymentState("BuyProductID : " + productId);
    }

    protected override void Awake()
    {
        base.Awake();
        // Keeps the store listener alive across scene loads, because the store calls back into
        // this object after the purchase has started.
        DontDestroyOnLoad(this);
    }

    private bool IsInitialized()
    {
        // Both fields must be set. OnInitialized assigns them together, so a failed initialization
        // leaves this false.
        return !Util.IsNull(storeController) && !Util.IsNull(extensionProvider);
    }

    public void InitializePurchasing()
    {
        // Once the store has reported success, this return stops a repeat call from registering
        // the products and initializing again.
        if (IsInitialized())
        {
            return;
        }

        var module = StandardPurchasingModule.Instance();
        var builder = ConfigurationBuilder.Instance(module);
        // Each product uses the same identifier on both stores and is Consumable, so it can be
        // bought again after each completed purchase.
        builder.AddProduct(productId1, ProductType.Consumable, new IDs
        {
            { productId1, AppleAppStore.Name },
            { productId1, GooglePlay.Name }
        });
        builder.AddProduct(productId2, ProductType.Consumable, new IDs
        {
            { productId2, AppleAppStore.Name },
            { productId2, GooglePlay.Name }
        });
        builder.AddProduct(productId3, ProductType.Consumable, new IDs
        {
            { productId3, AppleAppStore.Name },
            { productId3, GooglePlay.Name }
        });
        builder.AddProduct(productId4, ProductType.Consumable, new IDs
        {
            { productId4, AppleAppStore.Name },
            { productId4, GooglePlay.Name }
        });
        builder.AddProduct(productId5, ProductType.Consumable, new IDs
        {
            { productId5, AppleAppStore.Name },
            { productId5, GooglePlay.Name }
        });
        builder.AddProduct(productId6, ProductType.Consumable, new IDs
        {
            { productId6, AppleAppStore.Name },
            { productId6, GooglePlay.Name }
        });

        // This runs asynchronously. The result comes back later through OnInitialized or
        // OnInitializeFailed, not as a return value.
        UnityPurchasing.Initialize(this, builder);
    }

    public void RestorePurchase()
    {
        if (!IsInitialized())
        {
            HttpManager.InAppPaymentState("RestorePurchases FAIL. Not initialized.");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer ||
                 Application.platform == RuntimePlatform.OSXPlayer)
        {
            HttpManager.InAppPaymentState("RestorePurchases started...");
            // Restoring transactions goes through the Apple extension, so it is reached only on
            // the two Apple platforms checked above.
            var apple = extensionProvider.GetExtension<IAppleExtensions>();
            apple.RestoreTransactions((result) =>
            {
                HttpManager.InAppPaymentState("RestorePurchases continuing: " + result +
                                              ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            HttpManager.InAppPaymentState("RestorePurchases FAIL. Not supported on this platform. Current = " +
                                          Application.platform);
        }
    }

    public void OnInitialized(IStoreController sc, IExtensionProvider ep)
    {
        HttpManager.InAppPaymentState("OnInitialized : PASS");
        storeController = sc;
        extensionProvider = ep;
    }

    public void OnInitializeFailed(InitializationFailureReason reason)
    {
        HttpManager.InAppPaymentState("OnInitializeFailed InitializationFailureReason:" + reason);
    }

    /// <summary>
    /// The store calls this for each purchase it reports. The receipt is saved locally before the
    /// server is asked, so a failed or lost reply still leaves it available to resend later. For
    /// example, with the saved receipt index at 4, the key becomes 5, the index is stored as 5, and
    /// receipt 5 is deleted once the server answers 200.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        HttpManager.InAppPaymentState($"ProcessPurchase: PASS. Product: '{args.purchasedProduct.definition.id}'");

        m_purchaserKey = DataManager.GetReceiptIndex() + 1;
        DataManager.SetReceiptIndex(m_purchaserKey);
        PlayerManager.AddPlayerReceipt(m_purchaserKey, args.purchasedProduct.definition.id,
            args.purchasedProduct.receipt);

        // Fires before the server call. onDonePurchased or onFailPurchased follows when the reply
        // arrives, except that a 200 for an unmatched product id fires neither.
        onStartPurchased?.Invoke();

        WWWForm form = new WWWForm();
        {
            form.AddField("user_id", SystemInfo.deviceUniqueIdentifier);
            form.AddField("verrify_data", args.purchasedProduct.receipt);
            form.AddField("os_type", "android");
            form.AddField("product_id", args.purchasedProduct.definition.id);
            form.AddField("platform_id", Social.localUser.id);
        }

        // Any status other than 200 counts as a failure, and the receipt then stays saved under
        // its key.
        HttpManager.Request(HttpManager.GetSeverUrl() + "/cash_item_verify", form,
            delegate(int status, string request)
            {
                if (status == 200)
                {
                    CallbackDonePurchase(args.purchasedProduct.definition.id);
                    HttpManager.InAppPaymentState("inapp ProcessPurchase sucess");
                }
                else
                {
                    onFailPurchased?.Invoke();
                    HttpManager.InAppPaymentState("inapp ProcessPurchase error");
                }
            }, 6000f);

        // Complete tells the store the transaction is finished whatever the server answers, so the
        // store does not deliver it again. The locally saved receipt is what remains for a retry.
        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// Sends again a receipt saved earlier under key. Unlike ProcessPurchase it does not delete the
    /// receipt; listeners get the key through onRetryPurchased, with false and zero gems on a
    /// non-200 reply.
    /// </summary>
    public void RestorePurchase(int key, string productId, string receipt)
    {
        WWWForm form = new WWWForm();
        {
            form.AddField("user_id", SystemInfo.deviceUniqueIdentifier);
            form.AddField("verrify_data", receipt);
            form.AddField("product_id", productId);
            form.AddField("platform_id", Social.localUser.id);
            form.AddField("os_type", "android");
        }

        HttpManager.Request(HttpManager.GetSeverUrl() + "/cash_item_verify", form,
            delegate(int status, string request)
            {
                if (status == 200)
                {
                    CallbackRetryDonePurchase(key, productId);
                    HttpManager.InAppPaymentState("inapp RestorePurchase SERVER_ITEM_VERIFY sucess");
                }
                else
                {
                    onRetryPurchased?.Invoke(false, key, 0L);
                    HttpManager.InAppPaymentState("inapp RestorePurchase SERVER_ITEM_VERIFY fail");
                }
            }, 6000f);
    }

    /// <summary>
    /// Follows the same credit-and-report steps as CallbackDonePurchase, but reports against the
    /// retried key and leaves the saved receipt alone. An id that matches no product credits
    /// nothing and fires no event.
    /// </summary>
    private void CallbackRetryDonePurchase(int key, string productId)
    {
        switch (productId)
        {
            case productId1:
                // The gem count comes from ShopManager, not from the store receipt.
                long gems = ShopManager.GetProductAmount(productId);
                PlayerManager.AddGems(gems);
                onRetryPurchased?.Invoke(true, key, gems);

                // Revenue is reported in USD as a fixed amount per product, not the localized
                // store price.
                SeldevelUserEventManager.AddEventWithRevenueParameters("YOUR_EVENT_TOKEN", 1.09f, "USD",
                    new Eppy.Tuple<string, string>("productID", productId));
                break;

            case productId2:
                long gems2 = ShopManager.GetProductAmount(productId);
                PlayerManager.AddGems(gems2);
                onRetryPurchased?.Invoke(true, key, gems2);

                SeldevelUserEventManager.AddEventWithRevenueParameters("YOUR_EVENT_TOKEN", 2.19f, "USD",
                    new Eppy.Tuple<string, string>("productID", productId));
                break;

            case productId3:
                long gems3 = ShopManager.GetProductAmount(productId);
                PlayerManager.AddGems(gems3);
                onRetryPurchased?.Invoke(true, key, gems3);

                SeldevelUserEventManager.AddEventWithRevenueParameters("YOUR_EVENT_TOKEN", 4.19f, "USD",
                    new Eppy.Tuple<string, string>("productID", productId));
                break;

            case productId4:
                long gems4 = ShopManager.GetProductAmount(productId);
                PlayerManager.AddGems(gems4);
                onRetryPurchased?.Invoke(true, key, gems4);

                SeldevelUserEventManager.AddEventWithRevenueParameters("YOUR_EVENT_TOKEN", 8.79f, "USD",
                    new Eppy.Tuple<string, string>("productID", productId));
                break;

            case productId5:
                long gems5 = ShopManager.GetProductAmount(productId);
                PlayerManager.AddGems(gems5);
                onRetryPurchased?.Invoke(true, key, gems5);

                SeldevelUserEventManager.AddEventWithRevenueParameters("YOUR_EVENT_TOKEN", 35.19f, "USD",
                    new Eppy.Tuple<string, string>("productID", productId));
                break;


            case productId6:
                long gems6 = ShopManager.GetProductAmount(productId);
                PlayerManager.AddGems(gems6);
                onRetryPurchased?.Invoke(true, key, gems6);

                SeldevelUserEventManager.AddEventWithRevenueParameters("YOUR_EVENT_TOKEN", 50.59f, "USD",
                    new Eppy.Tuple<string, string>("productID", productId));
                break;
            
            default:
                break;
        }
    }

    /// <summary>
    /// Runs only after a 200 reply. It credits gems, then removes the saved receipt so it is not
    /// retried, then notifies listeners with an empty callback and the gem amount.
    /// </summary>
    private void CallbackDonePurchase(string productId)
    {
        switch(productId)
        {
        case productId1:
            long gems = ShopManager.GetProductAmount(productId);
            PlayerManager.AddGems(gems);
            // Deletes by the shared field, not by a key captured when the request was sent.
            PlayerManager.DeletePlayerReceipt(m_purchaserKey);
            onDonePurchased?.Invoke(()=>{}, gems);

            SeldevelUserEventManager.AddEventWithRevenueParameters("YOUR_EVENT_TOKEN", 1.09f, "USD",
                new Eppy.Tuple<string, string>("productID", productId));
            break;
            
        case productId2:
            long gems2 = ShopManager.GetProductAmount(productId);
            PlayerManager.AddGems(gems2);
            PlayerManager.DeletePlayerReceipt(m_purchaserKey);
            onDonePurchased?.Invoke(()=>{}, gems2);

            SeldevelUserEventManager.AddEventWithRevenueParameters("YOUR_EVENT_TOKEN", 2.19f, "USD",
                new Eppy.Tuple<string, string>("productID", productId));
            break;
            
        case productId3:
            long gems3 = ShopManager.GetProductAmount(productId);
            PlayerManager.AddGems(gems3);
            PlayerManager.DeletePlayerReceipt(m_purchaserKey);
            onDonePurchased?.Invoke(()=>{}, gems3);

            SeldevelUserEventManager.AddEventWithRevenueParameters("YOUR_EVENT_TOKEN", 4.39f, "USD",
                new Eppy.Tuple<string, string>("productID", productId));
            break;
            
        case productId4:
            long gems4 = ShopManager.GetProductAmount(productId);
            PlayerManager.AddGems(gems4);
            PlayerManager.DeletePlayerReceipt(m_purchaserKey);
            onDonePurchased?.Invoke(()=>{}, gems4);

            SeldevelUserEventManager.AddEventWithRevenueParameters("YOUR_EVENT_TOKEN", 8.79f, "USD",
                new Eppy.Tuple<string, string>("productID", productId));
            break;
            
        case productId5:
            long gems5 = ShopManager.GetProductAmount(productId);
            PlayerManager.AddGems(gems5);
            PlayerManager.DeletePlayerReceipt(m_purchaserKey);
            onDonePurchased?.Invoke(()=>{}, gems5);

            SeldevelUserEventManager.AddEventWithRevenueParameters("YOUR_EVENT_TOKEN", 35.19f, "USD",
                new Eppy.Tuple<string, string>("productID", productId));
            break;
            
        case productId6:
            long gems6 = ShopManager.GetProductAmount(productId);
            PlayerManager.AddGems(gems6);
            PlayerManager.DeletePlayerReceipt(m_purchaserKey);
            onDonePurchased?.Invoke(()=>{}, gems6);

            SeldevelUserEventManager.AddEventWithRevenueParameters("YOUR_EVENT_TOKEN", 50.59f, "USD",
                new Eppy.Tuple<string, string>("productID", productId));
            break;
        
        default:
                break;
        }
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        HttpManager.InAppPaymentState(
            $"OnPurchaseFailed: FAIL. Product: '{product.definition.storeSpecificId}', PurchaseFailureReason: {failureReason}");
        
        // object.Equals compares the boxed enum values. Unknown is grouped with a user cancel, so
        // only the other reasons raise onFailPurchased.
        if(object.Equals(PurchaseFailureReason.UserCancelled, failureReason) || object.Equals(PurchaseFailureReason.Unknown, failureReason))
        {
            onCancelledPurchased?.Invoke();
        }
        else
        {
            onFailPurchased?.Invoke();
        }
    }

    private void InternalInitialize()
    {
        onRetryPurchased = new UEventBoolIntLong();
        onStartPurchased = new UEvent();
        onFailPurchased = new UEvent();
        onDonePurchased = new UEventActionLong();
        onCancelledPurchased = new UEvent();

        // Receipt keys are numbered from DataManager's saved index, so resetting this field does
        // not change numbering; it only clears the last key.
        m_purchaserKey = 0;

        InitializePurchasing();
    }

    private void InternalBuyProductID(string productId)
    {
        HttpManager.InAppPaymentState("InternalBuyProductID : " + productId);

        // Any exception from the product lookup or purchase start is logged and swallowed. Callers
        // get no error signal beyond the events that never fire.
        try
        {
            if (IsInitialized())
            {
                Product product = storeController.products.WithID(productId);
                HttpManager.InAppPaymentState("InternalBuyProductID - storeController.products.WithID");

                // A purchase starts only for a known product that the store reports as available.
                // The outcome comes back later through ProcessPurchase or OnPurchaseFailed.
                if (!Util.IsNull(product) && product.availableToPurchase)
                {
                    HttpManager.InAppPaymentState($"Purchasing product asychronously: '{product.definition.id}'");
                    storeController.InitiatePurchase(product);
                }
                else
                {
                    HttpManager.InAppPaymentState(
                        "BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                }
            }
            else
            {
                HttpManager.InAppPaymentState("BuyProductID FAIL. Not initialized.");
            }
        }
        catch (Exception e)
        {
            HttpManager.InAppPaymentState("BuyProductID: FAIL. Exception during purchase. " + e);
        }
    }
}

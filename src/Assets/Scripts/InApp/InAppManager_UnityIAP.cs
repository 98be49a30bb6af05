/*
 * The real store backend built on Unity IAP. Awake registers every database product with the store
 * and starts asynchronous initialization. OnInitialized then stores the controller and extensions
 * and loads localized prices. A purchase goes from an InAppProduct to its store ID, and, after
 * initialization and availability checks, to InitiatePurchase. The store answers through
 * ProcessPurchase or OnPurchaseFailed. The isBuyingProduct flag, which is shared across these
 * callbacks, marks a delivered purchase as new or restored.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

public class InAppManager_UnityIAP : InAppManager_Base, IStoreListener
{
    /// <summary>
    /// Both store references stay null until OnInitialized runs. This null state is what
    /// IsInitialized tests.
    /// </summary>
    private IStoreController storeController;
    private IExtensionProvider storeExtensionProvider;

    /// <summary>
    /// Set only when this session starts a purchase, and cleared by both ProcessPurchase and
    /// OnPurchaseFailed. A purchase delivered while it is false is treated as a restore.
    /// </summary>
    private bool isBuyingProduct;

    private void Awake()
    {
        if (storeController == null)
        {
            InitializePurchasing();
        }
    }

    private bool IsInitialized()
    {
        return storeController != null && storeExtensionProvider != null;
    }

    private void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        foreach (var productInfo in DBs.InAppDB.InAppInfos)
        {
            // Each entry's store ID and ProductType are registered, so the store only knows
            // products listed in InAppDB.
            builder.AddProduct(productInfo.ProductID, productInfo.ProductType);
        }

        // Initialization is asynchronous. The result arrives later through OnInitialized or
        // OnInitializeFailed on this listener.
        UnityPurchasing.Initialize(this, builder);
    }

    public override void BuyProduct(InAppProduct product)
    {
        // GetProductID throws for a product with no database entry, before any popup is shown.
        BuyProduct(DBs.InAppDB.GetProductID(product));
    }

    public override bool RestorePurchases()
    {
        if (IsInitialized())
        {
            if (PlatformRecognition.IsAppleDevice)
            {
                Debug.Log("RestorePurchases. Start");
                var apple = storeExtensionProvider.GetExtension<IAppleExtensions>();

                apple.RestoreTransactions((result) =>
                {
                    Debug.Log("RestorePurchases. Continuing: " + result + ". If no further messages, no purchases available to restore.");
                });

                // True means only that a restore was requested from the Apple store. Restored
                // products arrive later through ProcessPurchase with isRestoring set.
                return true;
            }
            else
            {
                Debug.Log("RestorePurchases. Not supported on this platform. Current platform:" + Application.platform);
                return false;
            }
        }

        Debug.LogError("RestorePurchases. Called when InAppManager is not initialized");
        return false;
    }

    private void BuyProduct(string productId)
    {
        var product = DBs.InAppDB.GetProductByID(productId);

        ui.RefreshVisual(product);

        if (productId == null)
        {
            ui.ShowFailurePopup(PurchaseFailureReason.ProductUnavailable);
            Debug.LogError("BuyProduct. Product id is null");
            return;
        }

        if (IsInitialized() == false)
        {
            ui.ShowFailurePopup(PurchaseFailureReason.PurchasingUnavailable);
            Debug.LogError("BuyProduct. Called when InAppManager is not initialized");
            return;
        }

        // WithID returns null for an ID the store does not know, and that case falls through to
        // the unavailable branch below.
        var productToBuy = storeController.products.WithID(productId);

        if (productToBuy != null && productToBuy.availableToPurchase)
        {
            Debug.Log("BuyProduct. Purchasing product asychronously:" + productToBuy.definition.id);

            ui.ShowInAppLoadingPopup();
            // The flag is raised right before the request so that the matching ProcessPurchase
            // callback counts as a new purchase rather than a restore.
            isBuyingProduct = true;
            storeController.InitiatePurchase(productToBuy);
        }
        else
        {
            ui.ShowFailurePopup(PurchaseFailureReason.ProductUnavailable);
            Debug.LogError("BuyProduct. Product either is not found or is not available for purchase. Product id: " + productId);
        }
    }

    // interface region

    // This will be called after a call to UnityPurchasing.Initialize().
    void IStoreListener.OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized. Success");

        storeController = controller;
        storeExtensionProvider = extensions;

        UpdateApplePromotionalIAP(controller, extensions);

        // Prices are loaded only after storeController is set, because DownloadLocalizedPrices
        // reads from it.
        DownloadLocalizedPrices();
    }

    void IStoreListener.OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.LogError("OnInitializeFailed. InitializationFailureReason:" + error);
    }

    PurchaseProcessingResult IStoreListener.ProcessPurchase(PurchaseEventArgs args)
    {
        var product = DBs.InAppDB.GetProductByID(args.purchasedProduct.definition.id);
        bool validPurchase = IsPurchaseValid(args);

        if (validPurchase)
        {
            // Example: a purchase delivered after RestoreTransactions, with no BuyProduct call
            // beforehand, finds isBuyingProduct false. It is therefore granted and announced as
            // restored, and it logs no metrics and shows no popup.
            var isRestoring = isBuyingProduct == false;

            InAppGranter.GrantInApp(product, isRestoring);

            OnProductBought(product, isRestoring);

            if (isRestoring == false)
            {
                // Transaction metrics, the bought product and its database price, are logged only
                // when the debug console is not allowed.
                if (!Singleton<DebugConsoleManager>.Instance.IsConsoleAllowed())
                {
                    SelbeDor.Transaction.Metric.InapBought.LogTransaction(product);
                    SelbeDor.Transaction.Metric.EstimatedRevenueSum.LogTransaction(DBs.InAppDB.GetInAppInfo(product).Price);
                }
                ui.ShowSuccessPopup(product);
            }

            Debug.Log("ProcessPurchase. Product:" + args.purchasedProduct.definition.id + $"   IsRestoring: {isRestoring}");
        }
        else
        {
            ui.ShowFailurePopup(PurchaseFailureReason.SignatureInvalid);
            Debug.LogError("ProcessPurchase. Receipt is invalid.");
        }

        // The flag is cleared whether or not the receipt was valid, so the next delivered purchase
        // starts again from restore mode.
        isBuyingProduct = false;

        // Complete is returned for both valid and invalid receipts, which tells the store the
        // transaction is finished.
        return PurchaseProcessingResult.Complete;
    }

    void IStoreListener.OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // The result popup closes itself for UserCancelled, so a cancelled purchase only removes
        // the loading popup.
        ui.ShowFailurePopup(failureReason);
        isBuyingProduct = false;
        Debug.Log(string.Format("OnPurchaseFailed: Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }

    // interface region end

    private void UpdateApplePromotionalIAP(IStoreController controller, IExtensionProvider extensions)
    {
        if (PlatformRecognition.IsIOSMobile)
        {
        }
    }

    private System.Collections.Generic.List<Product> GetProductList(IStoreController controller, System.Collections.Generic.List<InAppProduct> inAppProducts)
    {
        // GetProductID throws for any product without a database entry. WithID yields null for IDs
        // the store lacks, so the returned list can contain nulls.
        var productIds = inAppProducts.Select(x => DBs.InAppDB.GetProductID(x)).ToList();
        var products = productIds.Select(x => controller.products.WithID(x)).ToList();
        return products;
    }

    private void DownloadLocalizedPrices()
    {
        localizedPrices = new System.Collections.Generic.Dictionary<InAppProduct, string>();

        foreach (var productInfo in DBs.InAppDB.InAppInfos)
        {
            // If the store has no product with an entry's ID, WithID returns null and the metadata
            // access throws. A duplicate product makes Add throw.
            localizedPrices.Add(productInfo.Product, storeController.products.WithID(productInfo.ProductID).metadata.localizedPriceString);
        }
    }

    private bool IsPurchaseValid(PurchaseEventArgs args)
    {
        // In the editor every purchase is accepted without any receipt check.
        if (Application.isEditor)
        {
            return true;
        }

        if (PlatformRecognition.IsAndroidDevice || PlatformRecognition.IsAppleDevice)
        {
            // The validator is built from the Google Play and Apple tangle data and the
            // application identifier, and checks the receipt locally.
            var validator = new CrossPlatformValidator(
                GooglePlayTangle.Data(),
                AppleTangle.Data(),
                Application.identifier);

            try
            {
                // Validate throws IAPSecurityException for a receipt that fails validation, which
                // is mapped to false below. On success, each receipt it contains is logged.
                var result = validator.Validate(args.purchasedProduct.receipt);

                foreach (var productReceipt in result)
                {
                    Debug.Log(string.Format("Product receipt: productID={0} purchaseDate={1} transactionID={2}", productReceipt.productID, productReceipt.purchaseDate, productReceipt.transactionID));
                }

                return true;
            }
            catch (IAPSecurityException)
            {
                Debug.LogError("Cannot validate purchase. Cheater/Hacker detected");

                return false;
            }
        }
        else
        {
            Debug.LogError("Cannot validate purchase. Not supported platform");
            // On platforms other than Android and Apple, the purchase is accepted after an error
            // is logged.
            return true;
        }
    }
}

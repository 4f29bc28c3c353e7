using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Unity IAP listener. The store controller is static, so one initialization serves every instance
/// and scene.
/// </summary>
public class InAppPurchases : MonoBehaviour, IStoreListener
{
    private static InAppPurchases instance;

    /// <summary>
    /// These ids must match the store listings exactly, because ProcessPurchase compares them
    /// ordinally.
    /// </summary>
    public static string SKU_PURCHASE_ALL_LEVELS = "com.rallenor.high.school.cheerleader.heartbreak.alllevelsunlock";
    public static string SKU_PURCHASE_FULL_VERSION = "com.rallenor.high.school.cheerleader.heartbreak.everythingunlock";
    public static string SKU_PURCHASE_ALL_DECORATIONS = "com.rallenor.high.school.cheerleader.heartbreak.alldecorationsunlock";
    public static string SKU_PURCHASE_REMOVEADS = "com.rallenor.high.school.cheerleader.heartbreak.removeads";

    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.
    private static Action<bool> fg;

    public static InAppPurchases Instance
    {
        get
        {
            if (instance == null)
            {
                // Lazy scene lookup; this stays null when no InAppPurchases exists in the scene.
                instance = FindObjectOfType(typeof(InAppPurchases)) as InAppPurchases;
            }
            return instance;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        if (m_StoreController == null) { InitializePurchasing(); }
    }

    public void InitializePurchasing()
    {
        // Prevents a second initialization once both store handles are set.
        if (IsInitialized()) { return; }
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        // All four are NonConsumable, so the store keeps ownership and they can be restored.
        builder.AddProduct(SKU_PURCHASE_ALL_DECORATIONS, ProductType.NonConsumable);
        builder.AddProduct(SKU_PURCHASE_ALL_LEVELS, ProductType.NonConsumable);
        builder.AddProduct(SKU_PURCHASE_FULL_VERSION, ProductType.NonConsumable);
        builder.AddProduct(SKU_PURCHASE_REMOVEADS, ProductType.NonConsumable);

        // This is asynchronous: the result arrives in OnInitialized or OnInitializeFailed. Until
        // then, buying and restoring only log "Not initialized".
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        // Both handles are set together in OnInitialized; either one being null means not ready.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

    /// <summary>
    /// Runs for each new or restored purchase. Returning Complete marks the transaction finished,
    /// so granting must happen before it. An unknown id grants nothing yet still completes.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (string.Equals(args.purchasedProduct.definition.id, SKU_PURCHASE_ALL_DECORATIONS, StringComparison.Ordinal))
        {
            GameManager.Instance.gameStats.UnlockAllDecorations();
            Debug.Log(SKU_PURCHASE_ALL_DECORATIONS + " Purchased Successfully.");
        }

        if (string.Equals(args.purchasedProduct.definition.id, SKU_PURCHASE_ALL_LEVELS, StringComparison.Ordinal))
        {
            GameManager.Instance.gameStats.UnlockAllLevels();
            Debug.Log(SKU_PURCHASE_ALL_LEVELS + " Purchased Successfully.");
        }

        if (string.Equals(args.purchasedProduct.definition.id, SKU_PURCHASE_FULL_VERSION, StringComparison.Ordinal))
        {
            GameManager.Instance.gameStats.UnlockEverything();
            Debug.Log(SKU_PURCHASE_FULL_VERSION + " Purchased Successfully.");
        }

        if (string.Equals(args.purchasedProduct.definition.id, SKU_PURCHASE_REMOVEADS, StringComparison.Ordinal))
        {
            // Stored as the string "True", the same string-flag form that MainMenu uses for
            // IsSoundOn.
            GameManager.Instance.gameStats.AdsRemoved = "True";
            Debug.Log(SKU_PURCHASE_REMOVEADS + " Purchased Successfully.");
        }
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // Logs the store-specific id, which can differ from definition.id.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    private void BuyProductID(string productId)
    {
        if (IsInitialized())
        {
            // Returns null for an id not added in InitializePurchasing.
            Product product = m_StoreController.products.WithID(productId);

            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // The outcome arrives later, in ProcessPurchase or OnPurchaseFailed.
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    public void purchaseAllDecoration()
    {
        BuyProductID(SKU_PURCHASE_ALL_DECORATIONS);
    }

    public void purchaseAllLevels()
    {
        BuyProductID(SKU_PURCHASE_ALL_LEVELS);
    }

    public void purchaseFullVersion()
    {
        BuyProductID(SKU_PURCHASE_FULL_VERSION);
    }

    public void purchaseRemoveAds()
    {
        BuyProductID(SKU_PURCHASE_REMOVEADS);
    }

    // Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google.
    // Apple currently requires explicit purchase restoration for IAP, conditionally displaying a password prompt.
    public void RestorePurchases()
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases
            Debug.Log("RestorePurchases started ...");

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then 
                // no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }
}

using System;
using UnityEngine.Purchasing;
using UnityEngine;
using UnityEngine.UI;


public class InAppPurchases : MonoBehaviour, IStoreListener
{
    private static InAppPurchases instance;
    public static string SKU_PURCHASE_ALL_DECORATION = "com.rallenor.new.neighbor.mystery.alldecorationsunlock";
    public static string SKU_PURCHASE_ALL_LEVELS = "com.rallenor.new.neighbor.mystery.alllevelsunlock";
    public static string SKU_PURCHASE_FULL_VERSION = "com.rallenor.new.neighbor.mystery.everythingunlock";
    public static string SKU_PURCHASE_REMOVEADS = "com.rallenor.new.neighbor.mystery.removeads";

    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    public static InAppPurchases Instance
    {
        get
        {
            //check if instance is null (Create Singleton)
            if (instance == null)
            {
                // get it from the scene
                instance = FindObjectOfType(typeof(InAppPurchases)) as InAppPurchases;
            }

            return instance;
        }
    }


    void Start()
    {
        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
    }


    ///<summary>
    ///Initialisze In app Purchases
    ///</summary>
    public void InitializePurchasing()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());


        builder.AddProduct(SKU_PURCHASE_ALL_DECORATION, ProductType.NonConsumable);
        builder.AddProduct(SKU_PURCHASE_ALL_LEVELS, ProductType.NonConsumable);
        builder.AddProduct(SKU_PURCHASE_FULL_VERSION, ProductType.NonConsumable);
        builder.AddProduct(SKU_PURCHASE_REMOVEADS, ProductType.NonConsumable);

        UnityPurchasing.Initialize(this, builder);
    }

    ///<summary>
    ///Check is Initilized or not
    ///</summary>
    ///<returns>Returns Bool</returns>
    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }


    /// <summary>
    /// Called when Unity IAP is ready to make purchases.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }


    /// <summary>
    /// Called when a purchase completes.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (String.Equals(args.purchasedProduct.definition.id, SKU_PURCHASE_ALL_DECORATION, StringComparison.Ordinal))
        {
            GameManager.Instance.gameStats.UnlockAllDecorations();
            Debug.Log(SKU_PURCHASE_ALL_DECORATION + " Purchased Successfully.");
        }
        if (String.Equals(args.purchasedProduct.definition.id, SKU_PURCHASE_ALL_LEVELS, StringComparison.Ordinal))
        {
            GameManager.Instance.gameStats.UnlockAllLevels();
            Debug.Log(SKU_PURCHASE_ALL_LEVELS + " Purchased Successfully.");
        }
        if (String.Equals(args.purchasedProduct.definition.id, SKU_PURCHASE_FULL_VERSION, StringComparison.Ordinal))
        {
            GameManager.Instance.gameStats.UnlockEverything();
            Debug.Log(SKU_PURCHASE_FULL_VERSION + " Purchased Successfully.");
        }
        if (String.Equals(args.purchasedProduct.definition.id, SKU_PURCHASE_REMOVEADS, StringComparison.Ordinal))
        {
            GameManager.Instance.gameStats.AdsRemoved = "True";
            Debug.Log(SKU_PURCHASE_REMOVEADS + " Purchased Successfully.");
        }
        return PurchaseProcessingResult.Complete;
    }

    /// <summary>
    /// Called when a purchase fails.
    /// </summary>
    public void OnPurchaseFailed(UnityEngine.Purchasing.Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(String.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    private void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(String.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // Buy the product, which will initiate the purchase flow, and expect a response asynchronously through ProcessPurchase() or OnPurchaseFailed().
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
        BuyProductID(SKU_PURCHASE_ALL_DECORATION);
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
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) => {
                // The first phase of restoration. If no more responses are received on ProcessPurchase then no purchases are available to be restored.
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
                return;
            });
        }
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
            return;
        }
    }
}

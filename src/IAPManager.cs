using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

/// <summary>
/// Receives the Unity IAP callbacks. Buying only works after OnInitialized has stored the
/// controller and the extension provider.
/// </summary>
public class IAPManager : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// These ids are registered in InitializePurchasing and matched in ProcessPurchase by an exact,
    /// case-sensitive ordinal comparison. A change must be made in both places and must still match
    /// the ids configured in the store.
    /// </summary>
    public static string PRODUCT_100_GEMS = "gems100";
    public static string PRODUCT_250_GEMS = "gems250";
    public static string PRODUCT_500_GEMS = "gems500";
    public static string PRODUCT_1000_GEMS = "gems1000";
    public static string PRODUCT_2500_GEMS = "gems2500";
    public static string PRODUCT_5000_GEMS = "gems5000";

    public static string PRODUCT_30000_COIN_300_GEMS = "coins30000gems300";
    public static string PRODUCT_100000_COIN_1500_GEMS = "coins100000gems1500";
    public static string PRODUCT_BUNDLE = "bundleitem";

    public static string kProductIDSubscription = "subscription";

    /// <summary>
    /// These are static, so the store connection outlives this component. A later instance then
    /// skips initialization in Start.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    public static IAPManager Instance { get; set; }

    void Awake()
    {

        // Whichever instance runs Awake last becomes Instance.
        Instance = this;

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

        // Every product is consumable, so each purchase is granted anew and there is nothing owned
        // to restore.
        builder.AddProduct(PRODUCT_100_GEMS, ProductType.Consumable);
        builder.AddProduct(PRODUCT_250_GEMS, ProductType.Consumable);
        builder.AddProduct(PRODUCT_500_GEMS, ProductType.Consumable);
        builder.AddProduct(PRODUCT_1000_GEMS, ProductType.Consumable);
        builder.AddProduct(PRODUCT_2500_GEMS, ProductType.Consumable);
        builder.AddProduct(PRODUCT_5000_GEMS, ProductType.Consumable);
        builder.AddProduct(PRODUCT_30000_COIN_300_GEMS, ProductType.Consumable);
        builder.AddProduct(PRODUCT_100000_COIN_1500_GEMS, ProductType.Consumable);

        builder.AddProduct(PRODUCT_BUNDLE, ProductType.Consumable);

        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }


    /// <summary>
    /// OnInitialized sets both references together. If either is null, initialization is still
    /// pending or has failed.
    /// </summary>
    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    /// <summary>
    /// These parameterless wrappers can be wired directly to a UI Button's OnClick.
    /// </summary>
    public void Buy100Gems()
    {
        BuyProductID(PRODUCT_100_GEMS);
    }

    public void Buy250Gems()
    {
        BuyProductID(PRODUCT_250_GEMS);
    }

    public void Buy500Gems()
    {
        BuyProductID(PRODUCT_500_GEMS);
    }

    public void Buy1000Gems()
    {
        BuyProductID(PRODUCT_1000_GEMS);
    }

    public void Buy2500Gems()
    {
        BuyProductID(PRODUCT_2500_GEMS);
    }

    public void Buy5000Gems()
    {
        BuyProductID(PRODUCT_5000_GEMS);
    }

    public void Buy30000Coins300Gems()
    {
        BuyProductID(PRODUCT_30000_COIN_300_GEMS);
    }

    public void Buy100000Coins1500Gems()
    {
        BuyProductID(PRODUCT_100000_COIN_1500_GEMS);
    }
    public void BuyBundle()
    {
        BuyProductID(PRODUCT_BUNDLE);
    }

    /// <summary>
    /// This only starts the purchase. The reward is granted later in ProcessPurchase, or
    /// OnPurchaseFailed is called. If purchasing isn't initialized, the request is logged and
    /// dropped, not queued.
    /// </summary>
    void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
                // ... report the product look-up failure situation  
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
            // retrying initiailization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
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
        // Otherwise ...
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }


    //  
    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
    }


    /// <summary>
    /// Nothing here retries, so later Buy and Restore calls keep logging "Not initialized".
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    /// <summary>
    /// Rewards are written to DataManager and saved before Complete is returned. Complete tells
    /// Unity IAP the transaction is finished and will not be delivered again. It is returned on
    /// every path, including an unrecognised id.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {

        if (string.Equals(args.purchasedProduct.definition.id, PRODUCT_100_GEMS, StringComparison.Ordinal))
        {
            DataManager.control.gems = DataManager.control.gems + 100;
            DataManager.control.SaveBinaryData();
        }
        else if (string.Equals(args.purchasedProduct.definition.id, PRODUCT_250_GEMS, StringComparison.Ordinal))
        {
            DataManager.control.gems = DataManager.control.gems + 250;
            DataManager.control.SaveBinaryData();
        }
        else if (string.Equals(args.purchasedProduct.definition.id, PRODUCT_500_GEMS, StringComparison.Ordinal))
        {
            DataManager.control.gems = DataManager.control.gems + 500;
            DataManager.control.SaveBinaryData();
        }
        else if (string.Equals(args.purchasedProduct.definition.id, PRODUCT_1000_GEMS, StringComparison.Ordinal))
        {
            DataManager.control.gems = DataManager.control.gems + 1000;
            DataManager.control.SaveBinaryData();
        }
        else if (string.Equals(args.purchasedProduct.definition.id, PRODUCT_2500_GEMS, StringComparison.Ordinal))
        {
            DataManager.control.gems = DataManager.control.gems + 2500;
            DataManager.control.SaveBinaryData();
        }
        else if (string.Equals(args.purchasedProduct.definition.id, PRODUCT_5000_GEMS, StringComparison.Ordinal))
        {
            DataManager.control.gems = DataManager.control.gems + 5000;
            DataManager.control.SaveBinaryData();
        }
        else if (string.Equals(args.purchasedProduct.definition.id, PRODUCT_30000_COIN_300_GEMS, StringComparison.Ordinal))
        {
            // Both currencies are added before the single save so they persist together. For
            // example, 200 gems and 5000 coins become 500 gems and 35000 coins.
            DataManager.control.gems = DataManager.control.gems + 300;
            DataManager.control.coin = DataManager.control.coin + 30000;
            DataManager.control.SaveBinaryData();
        }
        else if (string.Equals(args.purchasedProduct.definition.id, PRODUCT_100000_COIN_1500_GEMS, StringComparison.Ordinal))
        {
            DataManager.control.gems = DataManager.control.gems + 1500;
            DataManager.control.coin = DataManager.control.coin + 100000;
            DataManager.control.SaveBinaryData();
        }
        else if (string.Equals(args.purchasedProduct.definition.id, PRODUCT_BUNDLE, StringComparison.Ordinal))
        {

            // Dress 7 is added to each of the seven collections. The Contains check stops a repeat
            // purchase from adding duplicate entries.
            for (int i = 0; i < 7; i++)
            {
                if (!DataManager.control.playerDressCollection[i].Contains(7))
                {
                    DataManager.control.playerDressCollection[i].Add(7);
                }
            }
            DataManager.control.cycleIds.Add("C11");

            // All four entries are set to 1 for the new cycle.
            int[] newUnlockCycle = new int[4];
            newUnlockCycle[0] = 1;
            newUnlockCycle[1] = 1;
            newUnlockCycle[2] = 1;
            newUnlockCycle[3] = 1;

            DataManager.control.cycles.Add("C11", newUnlockCycle);

            // The bundle also grants 150 gems and 2500 coins. These are saved once, together with
            // the dress and cycle changes.
            DataManager.control.gems = DataManager.control.gems + 150;
            DataManager.control.coin = DataManager.control.coin + 2500;
            DataManager.control.SaveBinaryData();
        }
        else
        {
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        return PurchaseProcessingResult.Complete;
    }



    /// <summary>
    /// This logs the store-specific id, not the definition id used elsewhere in this class.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }
}

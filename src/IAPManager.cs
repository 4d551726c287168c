using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Store listener kept as one persistent instance. It registers the three diamond packs as
/// consumables and credits diamonds on purchase.
/// </summary>
public class IAPManager : MonoBehaviour, IStoreListener
{
    public static IAPManager iapManager;
    public static string DIAMONDS_80 = "diamonds80";
    public static string DIAMONDS_250 = "diamonds250";
    public static string DIAMONDS_550 = "diamonds550";
    public static string kProductIDNonConsumable = "nonconsumable";
    public static string kProductIDSubscription = "subscription";
    /// <summary>
    /// These are static, so the store connection outlives any one instance. Start skips
    /// re-initialising while the controller is set.
    /// </summary>
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    private PlayingDataManager pdm;


    private void Awake()
    {
        // The first instance survives scene loads. Any later copy destroys its own GameObject so
        // only one listener stays registered.
        if (iapManager == null)
        {
            DontDestroyOnLoad(this.gameObject);
            iapManager = this;
        }
        else if (iapManager != this)
        {
            Destroy(this.gameObject);
        }
    }
    // Use this for initialization
    void Start()
    {
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
        // ProcessPurchase credits diamonds through pdm. An object tagged PlayingDataManager must
        // therefore exist when Start runs.
        pdm = GameObject.FindGameObjectWithTag("PlayingDataManager").GetComponent<PlayingDataManager>();
    }

    public void InitializePurchasing()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Ids must match the store's product ids exactly. Consumables can be bought repeatedly.
        builder.AddProduct(DIAMONDS_80, ProductType.Consumable);
        builder.AddProduct(DIAMONDS_250, ProductType.Consumable);
        builder.AddProduct(DIAMONDS_550, ProductType.Consumable);


        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        try
        {
            // Only exceptions thrown synchronously are caught and logged here. Asynchronous
            // failures arrive in OnInitializeFailed instead.
            UnityPurchasing.Initialize(this, builder);
        }
        catch (System.Exception e)
        {
            MyLog.Write(e.Message);

        }

    }

    /// <summary>
    /// OnInitialized sets both references together, so a null in either means initialization has
    /// not completed.
    /// </summary>
    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }



    /// <summary>
    /// These null checks only log. BuyProductID still runs and reports the failure itself.
    /// </summary>
    public void BuyDiamonds80()
    {
        if (m_StoreController == null)
        {
            MyLog.Write("m_StoreController is null");
        }
        if (m_StoreExtensionProvider == null)
        {
            MyLog.Write("m_StoreExtensionProvider is null");
        }
        // Buy the consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(DIAMONDS_80);

    }

    public void BuyDiamonds250()
    {
        // Buy the consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(DIAMONDS_250);
    }

    public void BuyDiamonds550()
    {
        // Buy the consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(DIAMONDS_550);
    }

    /// <summary>
    /// Does nothing but log when the store is not ready or the product is unknown or unavailable.
    /// No callback follows in that case.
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
                MyLog.Write("Buy Product failed either is not found or is not available");
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
            // retrying initiailization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
            MyLog.Write("Buy Product Failed during initialization");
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


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
        MyLog.Write("OnInitializeFailed InitializationFailureReason:" + error);
    }


    /// <summary>
    /// Ids are compared ordinally, so case must match the ids registered above. Each pack adds its
    /// size to the "Diamonds" asset, e.g. diamonds250 adds 250.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // A consumable product has been purchased by this user.
        if (string.Equals(args.purchasedProduct.definition.id, DIAMONDS_80, System.StringComparison.Ordinal))
        {
            Debug.Log(string.Format("Test Purchase happened --  {0}", args.purchasedProduct.definition.id));
            // The consumable item has been successfully purchased, add 80 diamonds to the player's assets.
            pdm.AddAsset("Diamonds", 80);

        }

        // A consumable product has been purchased by this user.
        else if (string.Equals(args.purchasedProduct.definition.id, DIAMONDS_250, System.StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            pdm.AddAsset("Diamonds", 250);
        }

        else if (string.Equals(args.purchasedProduct.definition.id, DIAMONDS_550, System.StringComparison.Ordinal))
        {
            Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
            pdm.AddAsset("Diamonds", 550);
        }
        // Or ... an unknown product has been purchased by this user.
        else
        {
            // An unrecognised id credits nothing, yet the method still returns Complete, so the
            // store treats that purchase as finished.
            Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }


    /// <summary>
    /// This logs storeSpecificId, which can differ from the general id passed to BuyProductID.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
        MyLog.Write(" === " + string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));

    }

}

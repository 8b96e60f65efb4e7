/*
 * Sets up Unity IAP with one non-consumable product for each ship that has a store ID. Products
 * that are owned or newly bought become ship unlocks through Unlocks.UnlockByIAPName. The store
 * controller and extension provider are static, so a later Purchaser skips a second
 * initialization, while instance points to the newest Purchaser. A purchase starts in BuyProductID
 * and completes in ProcessPurchase; failures are only logged.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;


public class Purchaser : MonoBehaviour, IStoreListener
{
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;

    public static Purchaser instance;

    public ShipDatabase shipDatabase; 
    

    void Awake()
    {
        // Unlocks is started before the store can report receipts in OnInitialized.
        Unlocks.Start();

        instance = this;

        if (m_StoreController == null)
        {
            this.InitializePurchasing();
        }
    }

    /// <summary>
    /// Returns null until the store has finished initializing.
    /// </summary>
    public Product[] Products()
    {
        if (IsInitialized())
            return m_StoreController.products.all;
        else
            return null;
    }

    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        builder.Configure<IAppleConfiguration>();

        // ADDING THE PRODUCT ID FOR IAP
        foreach (ShipData shipdata in shipDatabase.ships)
        {
            // Ships with an empty IAPID get no store product.
            if (shipdata.IAPID.Length > 0)
            {
                builder.AddProduct(shipdata.IAPID, ProductType.NonConsumable);
            }
        }

        UnityPurchasing.Initialize(this, builder);
    }

    public bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void BuyProductID(string productId)
    {
        if (!IsInitialized())
        {
            PurchaserTest.Log("BuyProductID FAIL. Not initialized.");
            return;
        }

        Product product = m_StoreController.products.WithID(productId);

        // A product the store does not know, or one not available for purchase, is logged and not
        // bought.
        if (product != null && product.availableToPurchase)
        {
            m_StoreController.InitiatePurchase(product);
        }
        else
        {
            PurchaserTest.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
        }
    }

    /// <summary>
    /// Does nothing before initialization; outside the iPhone and macOS players it only logs.
    /// </summary>
    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            return;
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {

        }
        else
        {
            PurchaserTest.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }
    }


    //  
    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized success :D");

        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;

        // Every product that already has a receipt is unlocked again on each start, which restores
        // ships the player already owns.
        foreach (var item in m_StoreController.products.all)
        {
            if (item.hasReceipt)
            {
                Unlocks.UnlockByIAPName(item.definition.id);
            }
        }
    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitialize failed! " + error.ToString());
        PurchaserTest.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        Unlocks.UnlockByIAPName(args.purchasedProduct.definition.id);
        // Returning Complete tells the store the purchase has been fully handled once the ship is
        // unlocked.
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        PurchaserTest.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
            product.definition.storeSpecificId, failureReason));
    }
}

/*
 * Sells ten products through Unity IAP and passes each granted purchase to the object that owns
 * its reward. Its Start registers every product with the store, and the store answers through
 * OnInitialized, which fills the static controller and extension provider. Until both are set,
 * every Buy method and RestorePurchases only logs. A paid purchase, or one replayed by a restore,
 * comes back through ProcessPurchase, which maps the product id to coins in Data, a pack flag in
 * DataShop, or a call on ADSManager or GiftManager.
 */
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// In-app purchases through Unity IAP, kept across scenes as a singleton. The store is initialised
/// once with every product; each Buy method asks for one product and ProcessPurchase grants it.
/// </summary>
public class Purchasing : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// Static, so a later Purchasing object sees the store the first one opened. Set only in
    /// OnInitialized, and IsInitialized needs both this and the extension provider.
    /// </summary>
    private static IStoreController m_StoreController;
    private static IExtensionProvider m_StoreExtensionProvider;
    /// <summary>
    /// The instance kept across scenes. A later copy finds it set and destroys its own object.
    /// </summary>
    private static Purchasing PC = null;

    /// <summary>
    /// These ids are registered in InitializePurchasing and matched in ProcessPurchase. A product's
    /// id has to be the same in both places.
    /// </summary>
    public const string kProductIDCoins300 = "coins300";
    public const string kProductIDCoins1000 = "coins1000";
    public const string kProductIDCoins3000 = "coins3000";
    public const string kProductIDMiniPack1 = "minipack1";
    public const string kProductIDMiniPack2 = "minipack2";
    public const string kProductIDNormalPack = "normalpack";
    public const string kProductIDSpecialPack = "specialpack";
    public const string kProductIDRemoveAds = "removeads";
    public const string kProductIDTrialVip = "trialvip";
    public const string kProductIDVip = "vip";

    void Awake()
    {
        if (PC == null)
        {
            PC = this;
        }
        else if (PC != this)
        {
            Destroy(this.gameObject);
        }
        DontDestroyOnLoad(this.gameObject);
    }

    void Start()
    {
        // The controller is static, so once any instance has initialised, later instances skip
        // initialising again.
        if (m_StoreController == null)
        {
            InitializePurchasing();
        }
    }

    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }
        // Consumables (the coin bundles) can be bought again and again. Non-consumables and
        // subscriptions are kept by the store, and a restore can bring them back.
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(kProductIDCoins300, ProductType.Consumable);
        builder.AddProduct(kProductIDCoins1000, ProductType.Consumable);
        builder.AddProduct(kProductIDCoins3000, ProductType.Consumable);
        builder.AddProduct(kProductIDMiniPack1, ProductType.NonConsumable);
        builder.AddProduct(kProductIDMiniPack2, ProductType.NonConsumable);
        builder.AddProduct(kProductIDNormalPack, ProductType.NonConsumable);
        builder.AddProduct(kProductIDSpecialPack, ProductType.NonConsumable);
        builder.AddProduct(kProductIDRemoveAds, ProductType.NonConsumable);
        builder.AddProduct(kProductIDTrialVip, ProductType.Subscription);
        builder.AddProduct(kProductIDVip, ProductType.Subscription);
        // The result arrives later through OnInitialized or OnInitializeFailed on this listener,
        // not as a return value.
        UnityPurchasing.Initialize(this, builder);
    }

    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    public void Buy300Coins() { BuyProductID(kProductIDCoins300); }
    public void Buy1000Coins() { BuyProductID(kProductIDCoins1000); }
    public void Buy3000Coins() { BuyProductID(kProductIDCoins3000); }
    public void BuyMiniPack1() { BuyProductID(kProductIDMiniPack1); }
    public void BuyMiniPack2() { BuyProductID(kProductIDMiniPack2); }
    public void BuyNormalPack() { BuyProductID(kProductIDNormalPack); }
    public void BuySpecialPack() { BuyProductID(kProductIDSpecialPack); }
    public void BuyRemoveAdsPermanently() { BuyProductID(kProductIDRemoveAds); }
    public void BuyTrialVipMember() { BuyProductID(kProductIDTrialVip); }
    public void BuyVipMember() { BuyProductID(kProductIDVip); }

    private void BuyProductID(string productId)
    {
        // Before initialisation a purchase is only logged. Nothing is asked of the store and
        // nothing is granted.
        if (IsInitialized())
        {
            Debug.Log("Purchasing product: " + productId);
            m_StoreController.InitiatePurchase(productId);
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    public void RestorePurchases()
    {
        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }
        // Restored products are granted again through ProcessPurchase. The callback only logs
        // whether the restore went through.
        m_StoreExtensionProvider.GetExtension<IAppleExtensions>().RestoreTransactions((result) => {
            Debug.Log("RestorePurchases continuing: " + result);
        });
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("OnInitialized: PASS");
        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    /// <summary>
    /// Coins go to Data, packs to DataShop (and the home pack buttons through GiftManager's
    /// isCheckPack), remove ads to ADSManager, VIP to GiftManager.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // An id that matches no case grants nothing, but it is still logged and completed below.
        string id = args.purchasedProduct.definition.id;
        switch (id)
        {
            case kProductIDCoins300:
                AddCoins(300);
                break;
            case kProductIDCoins1000:
                AddCoins(1000);
                break;
            case kProductIDCoins3000:
                AddCoins(3000);
                break;
            case kProductIDMiniPack1:
                UnlockPack(0);
                break;
            case kProductIDMiniPack2:
                UnlockPack(1);
                break;
            case kProductIDNormalPack:
                UnlockPack(2);
                break;
            case kProductIDSpecialPack:
                UnlockPack(3);
                break;
            case kProductIDRemoveAds:
                ADSManager.Instance.RemoveADS();
                break;
            case kProductIDTrialVip:
                GiftManager.GM.TryForFree();
                break;
            case kProductIDVip:
                GiftManager.GM.GetVip();
                break;
        }
        Debug.Log("ProcessPurchase: PASS. Product: " + id);
        // Complete tells Unity IAP that the reward was granted, so the store can finish the
        // transaction and not deliver it again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log("OnPurchaseFailed: FAIL. Product: " + product.definition.id + ", PurchaseFailureReason: " + failureReason);
    }

    private void AddCoins(int amount)
    {
        Data dt = GameObject.FindGameObjectWithTag("Data").GetComponent<Data>();
        // For example, coins1000 bought with 250 coins in Data leaves 1250, and SaveCoin keeps
        // that total.
        dt.coin += amount;
        dt.SaveCoin();
    }

    private void UnlockPack(int index)
    {
        // The object is found by its name, not by a tag, so it must stay named "DataShop".
        DataShop dataShop = GameObject.Find("DataShop").GetComponent<DataShop>();
        // Indexes follow the switch above: 0 mini pack 1, 1 mini pack 2, 2 normal pack, 3 special
        // pack. The pack list must have at least four entries.
        dataShop.packages.Pack[index].isUnlock = true;
        dataShop.SavePackagesData();
        // With no GiftManager.GM, only the saved unlock in DataShop records the pack.
        if (GiftManager.GM != null)
        {
            GiftManager.GM.isCheckPack = true;
        }
    }
}

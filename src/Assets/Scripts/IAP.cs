/*
 * Registers the game's six consumable and four non-consumable product ids with Unity IAP. It keeps
 * the resulting store controller in a static field and relays each purchase outcome to static
 * events for other scripts.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

public class IAP : MonoBehaviour, IStoreListener
{
    public static IStoreController m_StoreController;
    public static event Action<PurchaseEventArgs> OnPurchaseConsumable;
    public static event Action<PurchaseEventArgs> OnPurchaseNonConsumable;
    public static event Action<Product, PurchaseFailureReason> PurchaseFailed;

    private string[] Consumables = { "buy_coin1_1", "buy_coin1_2", "buy_coin1_3", "buy_coin2_1", "buy_coin2_2", "buy_coin2_3" };
    private string[] NonConsumables = { "buy_ads", "buy_rgb", "buy_shield", "buy_lifex2" };

    void Awake()
    {
        // Each Awake clears every handler. Handlers added earlier are dropped, whether by an older
        // scene's scripts or by an Awake that ran before this one.
        OnPurchaseConsumable = null;
        OnPurchaseNonConsumable = null;
        PurchaseFailed = null;
    }
    void Start()
    {
        // The controller is static, so the store is initialised only once per run and later menu
        // loads reuse it.
        if (m_StoreController != null)
            return;
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (string id in Consumables)
            builder.AddProduct(id, ProductType.Consumable);
        foreach (string id in NonConsumables)
            builder.AddProduct(id, ProductType.NonConsumable);
        UnityPurchasing.Initialize(this, builder);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreController = controller;
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        if (args.purchasedProduct.definition.type == ProductType.Consumable)
            OnPurchaseConsumable?.Invoke(args);
        else
            OnPurchaseNonConsumable?.Invoke(args);
        // Complete is returned whether or not any handler was subscribed.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        PurchaseFailed?.Invoke(product, failureReason);
    }
}

/*
 * Subscribes to the IAP purchase events at start and polls once a second for a receipt on
 * "buy_ads", setting NoAds to "Yes" when one exists; ADShowGame reads that flag. Consumable
 * purchases map product ids to coin grants through Data.AddCoin. Non-consumables set flags and
 * show a message through FullMenu.BHelper. Failures show one of two messages, depending on whether
 * the product already has a receipt.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;

public class IAPCheck : MonoBehaviour
{
    void Start()
    {
        IAP.OnPurchaseNonConsumable += IAP_OnPurchaseNonConsumable;
        IAP.OnPurchaseConsumable += IAP_OnPurchaseConsumable;
        IAP.PurchaseFailed += IAP_PurchaseFailed;
        InvokeRepeating("FUpdate", 1, 1);
    }
    private void FUpdate() {
        // A receipt held by the store sets the flag even when Data's first-launch defaults have
        // written "No".
        if (IAP.m_StoreController.products.WithID("buy_ads").hasReceipt)
            PlayerPrefs.SetString("NoAds", "Yes");
    }

    private void IAP_PurchaseFailed(UnityEngine.Purchasing.Product product, PurchaseFailureReason failureReason)
    {
        // A failure on a product that already has a receipt is reported as already bought, not as
        // an error.
        if (product.hasReceipt)
        {
            FullMenu.BHelper("Предмет был приобретен!");
        }
        else
        {
            FullMenu.BHelper("Ошибка покупки:(");
        }
    }

    private void IAP_OnPurchaseConsumable(PurchaseEventArgs args)
    {

        // Each id is checked on its own, so an unmatched id grants nothing and shows nothing.
        if (args.purchasedProduct.definition.id == "buy_coin1_1")
        {
            Data.AddCoin("Coin1", 500);
            FullMenu.BHelper("Вы успешнно купили 499 QCoin");
        }
        if (args.purchasedProduct.definition.id == "buy_coin1_2")
        {
            Data.AddCoin("Coin1", 1499);
            FullMenu.BHelper("Вы успешнно купили 1499 QCoin");
        }
        if (args.purchasedProduct.definition.id == "buy_coin1_3")
        {
            Data.AddCoin("Coin1", 4999);
            FullMenu.BHelper("Вы успешнно купили 4999 QCoin");
        }
        if (args.purchasedProduct.definition.id == "buy_coin2_1")
        {
            Data.AddCoin("Coin2", 50);
            FullMenu.BHelper("Вы успешнно купили 49 DCoin");
        }
        if (args.purchasedProduct.definition.id == "buy_coin2_2")
        {
            Data.AddCoin("Coin2", 125);
            FullMenu.BHelper("Вы успешнно купили 125 QCoin");
        }
        if (args.purchasedProduct.definition.id == "buy_coin2_3")
        {
            Data.AddCoin("Coin2", 350);
            FullMenu.BHelper("Вы успешнно купили 350 QCoin");
        }
    }

    private void IAP_OnPurchaseNonConsumable(PurchaseEventArgs args)
    {
        // This branch runs only while the product has no receipt yet; after that, FUpdate keeps
        // the flag set.
        if (args.purchasedProduct.definition.id == "buy_ads" && !args.purchasedProduct.hasReceipt)
        {
            FullMenu.BHelper("Успешная покупка:)");
            PlayerPrefs.SetString("NoAds", "Yes");
        }
        if (args.purchasedProduct.definition.id == "buy_rgb")
        {
            FullMenu.BHelper("Успешная покупка:)");
        }
        if (args.purchasedProduct.definition.id == "buy_shield")
        {
            FullMenu.BHelper("Успешная покупка:)");
        }
        if (args.purchasedProduct.definition.id == "buy_lifex2")
        {
            // Map1Life is overwritten with 12 rather than raised, whatever the current count is.
            PlayerPrefs.SetString("LifeX2", "Yes");
            PlayerPrefs.SetInt("Map1Life", 12);
            FullMenu.BHelper("Успешная покупка:)");
        }
    }
}

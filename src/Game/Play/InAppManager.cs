/*
 * Registers every consumable and non-consumable product id with Unity IAP on Start. Once the store
 * reports it is ready, it fills each product's button with its localized price and its position in
 * its own array, which the button hands back to BuyConsumable or BuyNonConsumable. When a purchase
 * is processed, the id is matched against both arrays: a consumable adds each of its rewards to
 * the player's money, and the NoAds item sets the ads flag and saves all data.
 */
using TinyLocalization;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The store, on its root object: registers every product with the billing service, fills each
/// InAppItem with its localized price, and grants what a paid purchase bought.
/// </summary>
public class InAppManager : MonoBehaviour, IStoreListener
{
    public InAppConsumableProducts[] consumableProducts;
    public InAppNonConsumableProducts[] nonConsumableProducts;

    /// <summary>
    /// Null until OnInitialized runs; IsInitialized and BuyProduct rely on that to block purchases
    /// before the store is ready.
    /// </summary>
    private IStoreController storeController;

    void Start()
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (InAppConsumableProducts product in consumableProducts)
            builder.AddProduct(product.googlePlayID, ProductType.Consumable);
        foreach (InAppNonConsumableProducts product in nonConsumableProducts)
            builder.AddProduct(product.googlePlayID, ProductType.NonConsumable);
        UnityPurchasing.Initialize(this, builder);
    }

    public bool IsInitialized()
    {
        return storeController != null;
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        storeController = controller;
        for (int i = 0; i < consumableProducts.Length; i++)
        {
            InAppConsumableProducts product = consumableProducts[i];
            // The index i given here is what the button later passes to BuyConsumable, so the
            // array order must stay as it was at initialization; true marks the item as
            // consumable.
            product.button.InitiliazeInAppItem(controller.products.WithID(product.googlePlayID).metadata.localizedPriceString, i, true);
            // Only the first reward's amount is shown on the button, while ProcessPurchase grants
            // every reward in the list.
            product.button.SetRewardCurrencyValueText(product.valueAndCurrencies[0]._value);
        }
        for (int i = 0; i < nonConsumableProducts.Length; i++)
        {
            InAppNonConsumableProducts product = nonConsumableProducts[i];
            product.button.InitiliazeInAppItem(controller.products.WithID(product.googlePlayID).metadata.localizedPriceString, i, false);
        }
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("Store init failed: " + error);
    }

    public void BuyConsumable(int index)
    {
        BuyProduct(consumableProducts[index].googlePlayID);
    }

    public void BuyNonConsumable(int index)
    {
        BuyProduct(nonConsumableProducts[index].googlePlayID);
    }

    void BuyProduct(string productId)
    {
        if (!IsInitialized())
        {
            EventManager.ShowPopUp(PopUpType.InfoMessage, new PopUpInfoMessage(LocalizationManager.Instance.GetLocalizedText("INIT_STORE"), string.Empty));
            return;
        }
        storeController.InitiatePurchase(productId);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        string id = args.purchasedProduct.definition.id;
        foreach (InAppConsumableProducts product in consumableProducts)
        {
            if (product.googlePlayID == id)
            {
                // The loop does not stop at the first match, so an id listed twice among the
                // consumables grants both entries' rewards.
                foreach (ValueAndCurrency reward in product.valueAndCurrencies)
                    GameProgress.instance.MoneyChange(reward._value, reward.currency, CurrencySource.FreeRewards);
            }
        }
        foreach (InAppNonConsumableProducts product in nonConsumableProducts)
        {
            // Only the NoAds kind has an effect; a matched non-consumable of any other kind grants
            // nothing.
            if (product.googlePlayID == id && product.product == NonConsumable.NoAds)
            {
                GameProgress.instance.SetAds(true);
                GameProgress.instance.SaveAllData();
            }
        }
        // Complete is returned even when the id matched nothing, so the purchase is finished
        // either way.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        EventManager.ShowPopUp(PopUpType.InfoMessage, new PopUpInfoMessage(LocalizationManager.Instance.GetLocalizedText("PURCHASE_FAILED"), string.Empty));
    }
}

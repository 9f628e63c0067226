/*
 * Tests that assemble an in-app store the way a menu scene holds it, list products in the
 * StoreCatalogue with Sell, and then check labels, button state, granted money, the remove-ads
 * flag and popup text after BuyItem. A purchase succeeds only after PayNextPurchase; without it
 * the buy fails with a message. With only coins listed, the store reports it is not ready.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class StoreTests : HostTest
{
    const string NotReady = ": The store is not ready yet. Please try again later.";
    /// <summary>
    /// OpenStore fills these, and xUnit creates a new test-class instance per test, so they never
    /// carry over.
    /// </summary>
    InAppItem coins, pack, noAds;

    // The store as a menu scene holds it: InAppManager on its root, the panel with InAppInitControl, a button per product.
    void OpenStore()
    {
        Boot();
        var root = new GameObject("Store");
        var store = root.AddComponent<InAppManager>();
        var panel = BootScene.Child(root, "Panel");
        coins = Item(panel, "Coins");
        pack = Item(panel, "Pack");
        noAds = Item(panel, "NoAds");
        // The pack carries two values: its label shows the first as 5,000, and a paid buy grants
        // both.
        store.consumableProducts = new[] { Consumable("coins", coins, 1000), Consumable("pack", pack, 5000, 2500) };
        store.nonConsumableProducts = new[] { new InAppNonConsumableProducts { googlePlayID = "noads", button = noAds, product = NonConsumable.NoAds } };
        panel.AddComponent<InAppInitControl>();
        Frames(0.1f);
    }

    static InAppItem Item(GameObject panel, string name)
    {
        var go = BootScene.Child(panel, name);
        var item = go.AddComponent<InAppItem>();
        item.nameLabel = BootScene.Child(go, "Price").AddComponent<Text>();
        item.valueText = BootScene.Child(go, "Value").AddComponent<Text>();
        var button = go.AddComponent<Button>();
        // Buttons start disabled, so an interactable button shows the store enabled it.
        button.interactable = false;
        BootScene.SetField(item, "button", button);
        return item;
    }

    static InAppConsumableProducts Consumable(string id, InAppItem button, params int[] values)
    {
        return new InAppConsumableProducts { googlePlayID = id, button = button, valueAndCurrencies = System.Array.ConvertAll(values, v => new ValueAndCurrency { _value = v }) };
    }

    static void Sell()
    {
        StoreCatalogue.Add("coins", "$0.99");
        StoreCatalogue.Add("pack", "$4.99");
        StoreCatalogue.Add("noads", "$2.99");
    }

    static bool Interactable(InAppItem item) => item.GetComponent<Button>().interactable;

    [Fact]
    public void UnpaidPurchaseGrantsNothingAndTellsThePlayer()
    {
        Sell();
        OpenStore();
        Assert.Equal("$4.99", pack.nameLabel.text);
        Assert.Equal("5,000", pack.valueText.text);
        Assert.True(Interactable(pack));
        Assert.Null(PopUpText());

        pack.BuyItem();

        Assert.Equal(0, GameProgress.instance.AllData.money);
        Assert.Equal(": The purchase could not be completed.", PopUpText());
    }

    [Fact]
    public void PaidPurchasesGrantEachValueAndRemoveAdsForGood()
    {
        Sell();
        OpenStore();
        Assert.Equal("$2.99", noAds.nameLabel.text);

        StoreCatalogue.PayNextPurchase();
        pack.BuyItem();
        // 5000 + 2500 = 7500, and buying the pack leaves ads on.
        Assert.Equal(7500, GameProgress.instance.AllData.money);
        Assert.False(GameProgress.instance.AllData.IsAdsRemoved);

        StoreCatalogue.PayNextPurchase();
        noAds.BuyItem();
        // Remove-ads adds no money and is kept in the saved data.
        Assert.Equal(7500, SaveManager.GetAllJson().money);
        Assert.True(SaveManager.GetAllJson().IsAdsRemoved);
        Assert.Null(PopUpText());
    }

    [Fact]
    public void StoreNotInitializedShowsInitMessageAndSellsNothing()
    {
        StoreCatalogue.Add("coins", "$0.99");
        OpenStore();
        // The coins button stays disabled, and after the popup is closed, even a paid buy grants
        // nothing and repeats the message.
        Assert.Equal(NotReady, PopUpText());
        Assert.False(Interactable(coins));

        PopUpManager.Instance.Close();
        StoreCatalogue.PayNextPurchase();
        coins.BuyItem();
        Assert.Equal(NotReady, PopUpText());
        Assert.Equal(0, GameProgress.instance.AllData.money);
        Assert.False(GameProgress.instance.AllData.IsAdsRemoved);
    }
}

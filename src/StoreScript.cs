/*
 * Serializable product descriptions for the in-app store, plus the button component that buys
 * them. Each product pairs a name and Google Play and Apple IDs with its InAppItem. Consumables
 * add value and currency pairs, and non-consumables add a NonConsumable. InAppItem forwards a
 * purchase, by index, to the InAppManager on the root.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

[System.Serializable]
public class InAppProduct {
    public string _name;
    public string googlePlayID;
    public string appleID;
    public InAppItem button;
}
[System.Serializable]
public class InAppConsumableProducts : InAppProduct {
    public InAppType type;
    public ValueAndCurrency[] valueAndCurrencies;    
}

[System.Serializable]
public class InAppNonConsumableProducts : InAppProduct {
    public InAppType type;
    public NonConsumable product;
}
[System.Serializable]
public class ValueAndCurrency {
    public int _value;
    public CurrencyInGame1 currency;
}

public class InAppItem : MonoBehaviour
{
    int inAppItemIndex;
    bool isConsumable;
    
    
    public Text nameLabel;
    public Text valueText;
    Image imageLabel;
    Text buyText;

    InAppManager inAppManager;
    [SerializeField] Button button;

    public void Awake() {

        // Looked up on the root object, so the item must sit under the InAppManager's hierarchy.
        inAppManager = transform.root.GetComponent<InAppManager>();

    }

    public void SetRewardCurrencyValueText(int _value) {
        valueText.text = Strings.Score(_value);
    }

    /// <summary>
    /// Must run before BuyItem. The index and the consumable flag otherwise default to 0 and false,
    /// which would buy non-consumable 0.
    /// </summary>
    public void InitiliazeInAppItem(string localizedMoneyValue, int _inAppItemIndex, bool _isConsumable) {

        SetButtonInteractable(true);
        nameLabel.text = localizedMoneyValue;
        inAppItemIndex = _inAppItemIndex;
        isConsumable = _isConsumable;
    }

    public void BuyItem() {
        if (isConsumable) {
            inAppManager.BuyConsumable(inAppItemIndex);
        }
        else
            inAppManager.BuyNonConsumable(inAppItemIndex);
    }

    public void SetButtonInteractable(bool _value) {
        button.interactable = _value;
    }

}

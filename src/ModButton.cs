/*
 * A toggle-based shop button for one modification. It works out a lock status from the item's own
 * status and the player's currency, and shows the price panel to match. When the toggle turns on,
 * it applies the item and sends it to the basket through EventManager. Any purchase event makes it
 * work out its status again. In this class GetModification returns null and GetLockStatus returns
 * UnlockedAndNotSeen, and both can be overridden.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Toggle))] 
public class ModButton : ModButtonBase {


	[Header("Price Panel")]
    public Transform pricePanel;
    public Text priceText;
    public Image currencyIcon;

    [Space]
    public Image imageForColors; //variable to define if would be set or not
    public Image imageForImages; //sprite
	
    /// <summary>
    /// Resource path prefix; SetImages appends the id formatted by Strings.GetIdAs_01_10 to it.
    /// </summary>
    protected string sourceAdress = string.Empty;

    protected LockStatus lockStatus;
    CanvasGroup cg;
    public Toggle toggle;


	public override void Init (Modification modification)
	{
        // Toggles that share a group switch each other off, so the parent's ToggleGroup is used
        // when none is assigned.
        if(toggle.group == null)
            toggle.group = transform.parent.GetComponent<ToggleGroup>();
		DealWithButtonStatus();
	}

    public void Awake()
    {
        toggle.onValueChanged.RemoveAllListeners();
        // The listener acts only when the toggle turns on (see OnValueChanged), so deselecting by
        // the group does not press the button.
        toggle.onValueChanged.AddListener(delegate(bool value)
        {
            Debug.Log("value : " + value);
            OnValueChanged(value);
        });

        if(cg == null)
            cg = this.GetComponent<CanvasGroup>();
    }

    protected void SetImages(bool isImageColor)
    {
        int id = GetModification().IDAndSatatus.id;
        Sprite newSprite = Resources.Load<Sprite>(sourceAdress + Strings.GetIdAs_01_10(id));


        // In the colour case the sprite is tinted white so it shows its own colours. The Image
        // components are swapped only when the other one is currently enabled.
        if(isImageColor)  // for images/colors
        {
            imageForColors.sprite = newSprite;
            imageForColors.color = Color.white;

            if(imageForImages.enabled)
            {
                imageForImages.enabled = false;
                imageForColors.enabled = true;
            }
        }
        else
        {
            imageForImages.sprite = newSprite;

            if(imageForColors.enabled)
            {
                imageForColors.enabled = false;
                imageForImages.enabled = true;
            }
        }
    }

	public void DealWithButtonStatus()
    {
        // Inactive buttons keep their previous lockStatus and panel state.
        if(IsActive)
        {
            lockStatus = GetLockStatus();   // can be purchesed or not currncy control                 

            // Video-priced items are never marked short of currency. For example, a 500-coin item
            // with 300 coins becomes NotEnoughCurrency and its price turns red.
            if(lockStatus != LockStatus.Purchased && !IsEnoughCurrencyForItem() && GetModification().currency != CurrencyInGame1.Video)
                lockStatus = LockStatus.NotEnoughCurrency;

            switch(lockStatus)
            {
                // Locked items show no price; purchased items hide the price panel as well.
                case LockStatus.Locked:
                    LockPanelShow(true);
                    PricePanelShow(false);
                    break;

                case LockStatus.Unlocked:
                    LockPanelShow(false);
                    PricePanelShow(true);
                    SetPriceText(true);     // number color white
                    break;

                case LockStatus.UnlockedAndNotSeen:
                    LockPanelShow(false);
                    PricePanelShow(true);
                    SetPriceText(true);     // number color white
                    break;

                case LockStatus.NotEnoughCurrency:
                    LockPanelShow(false);
                    PricePanelShow(true);
                    SetPriceText(false);    // number color red
                    break;

                case LockStatus.Purchased:
                    LockPanelShow(false);
                    PricePanelShow(false);
                    break;
            }
        }
    }

    public void OnValueChanged(bool value){
        if(value){
            Debug.Log(toggle.gameObject.name);
            ButtonPressed();
        }
    }

    /// <summary>
    /// Every status applies the item and then adds it to the basket, passing on the status most
    /// recently computed by DealWithButtonStatus.
    /// </summary>
    public virtual void ButtonPressed()
    {
        AudioManager.instance.PlayButtonSFX();

        switch(lockStatus){
            case LockStatus.Locked:
                ApplyItem();
                AddToBasket();
                break;

            case LockStatus.Purchased:
                ApplyItem();
     
                AddToBasket();
                break;

            case LockStatus.Unlocked:
                ApplyItem();
                AddToBasket();
                break;

            case LockStatus.UnlockedAndNotSeen:
                ApplyItem();
                AddToBasket();
                break;

            case LockStatus.NotEnoughCurrency:    //can't able to handle
                ApplyItem();
                AddToBasket();
                break;
        }
    }

    bool IsEnoughCurrencyForItem()
    {
        // The check passes the item's price and currency with a false third argument.
        return GameProgress.instance.IsMoneySufficient( GetModification().price, GetModification().currency, false);
    }

    void LockPanelShow(bool value){
    }

    void PricePanelShow(bool value){
        pricePanel.gameObject.SetActive(value);
    }

    void SetPriceText(bool enoughCurrency){

        Modification modification = GetModification();

        if (modification.currency == CurrencyInGame1.Video)
        {
            // Video items show the videos watched against the number required: 2, or 5 when the
            // price is 7, so a price of 7 with 3 watched reads "3 / 5".
            int videoNum = 2;
            if (modification.price == 7)
                videoNum = 5;
            priceText.text = modification.GetVideoNum() + " / " + videoNum;
        }
        else
        {
            // The #,0 format adds group separators and drops decimals, for example 1500 becomes
            // "1,500" with a comma separator.
            priceText.text = string.Format("{0:#,0}", modification.price);
        }
        currencyIcon.sprite = GameConstants.instance.currencyIconDict[modification.currency];
        currencyIcon.color = modification.GetCurrencyColor(); // white or gray

        if(enoughCurrency)
        {
            priceText.color = Color.white;
        }
        else
        {
            priceText.color = Color.red;
        }
    }

    /// <summary>
    /// Subscribed only while enabled, paired with the removal in OnDisable.
    /// </summary>
    void OnEnable()
    {
        EventManager.OnItemPurchased += OnModsPurchased;
    }

    void OnDisable()
    {
        EventManager.OnItemPurchased -= OnModsPurchased;
    }

    //Apply for Antena, Decal etc.
    protected virtual void ApplyItem()
    {
        try
        {
            // A failure in GetModification or ApplyMod, including a null modification, is caught
            // and logged, so ButtonPressed still goes on to AddToBasket.
            GetModification().ApplyMod();
        }
        catch
        {
            Debug.Log("GetModificationNull");
        }
    }

    protected void SaveAsSelected()
    {
        GetModification().SaveAsSelected();
    }

    protected void AddToBasket()
    {
        EventManager.ItemAddedIntoBasket(GetModification(), lockStatus);
    }

    /// <summary>
    /// Reacts to a purchase of any item, not just this one, since the player's currency may have
    /// changed.
    /// </summary>
    protected virtual void OnModsPurchased(Modification mod)
    {
        DealWithButtonStatus();
    }

    public override Modification GetModification()
    {
        return null;
    }

    public override LockStatus GetLockStatus(){
        return LockStatus.UnlockedAndNotSeen;
    }

    /// <summary>
    /// A missing CanvasGroup only triggers a log with the object's name before the alpha is set.
    /// </summary>
    public override void SetActivate(bool _isActive)
    {
        if(cg == null)
        {
            Debug.Log("go " + gameObject.name);
        }

        // Alpha 0 hides the button without deactivating it, so its event subscriptions stay in
        // place.
        isActive = _isActive;
        if(isActive)
            cg.alpha = 1.0f;
        else
            cg.alpha = 0;
    }
}

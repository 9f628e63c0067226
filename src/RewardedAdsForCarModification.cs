/*
 * Drives a rewarded-video button that unlocks a car or a car or pilot modification. Init records
 * which kind of item the button serves, takes that item from a nearby component, and then either
 * arms the ad when the item still has rewarded views left or turns the button into a plain
 * interactable one. ShowRewardedAd requests the video and registers GiveReward as the callback.
 * GiveReward saves one watched view on the item, notifies the owning buy or purchase component,
 * and re-arms the ad only while views remain. Init must run before GiveReward, because GiveReward
 * relies on the item fields that Init sets.
 */
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable 0168 // variable declared but not used.   
#pragma warning disable 0219 // variable assigned but not used.   
#pragma warning disable 0414 // private field assigned but not used.

public class RewardedAdsForCarModification : RewardedAds
{

    /// <summary>
    /// Set by Init and read by GiveReward to choose which item gets credited.
    /// </summary>
    private RewardedVideoItem _rewardedVideoItem;
    private string category;
    private string itemName;

    /// <summary>
    /// Each Init call sets only the one of these two fields that matches _rewardedVideoItem; the
    /// other keeps whatever it held before.
    /// </summary>
    private Modification selectedItem;
    private CarProperties selectedCar;

    private AdsTag _rewardedTag = AdsTag.ItemUnlock;
    protected override AdsTag rewardedTag
    {
        get
        {
            return _rewardedTag;
        }

        set
        {
            value = _rewardedTag;
        }
    }

    /// <summary>
    /// Used when no rewarded views remain. CancelInvoke stops any pending Invoke calls on this
    /// component. The button is fetched only if it has not been cached yet, then made interactable
    /// with its images shown.
    /// </summary>
    public void ActivateButtonForNonVideoItems()
    {
        CancelInvoke();

        if (button == null)
        {
            button = GetComponent<Button>();
        }
        button.interactable = true;
        SetAllButtonImagesActive(true);
    }

    /// <summary>
    /// Left empty so the base class's enable-time setup does not run; the button is armed only
    /// through Init.
    /// </summary>
    protected override void OnEnable()
    {
    }


    #region RewardedVideo
    public void Init(RewardedVideoItem rewardedVideoItem, string _itemCategory, string _itemID)
    {
        _rewardedVideoItem = rewardedVideoItem;

        // The Car branch reads its data from a BuyCarButton on the parent transform, and both mod
        // branches read from a PurchaseButtonManager on this object. Any other item kind leaves
        // the button untouched.
        switch (_rewardedVideoItem)
        {
            case RewardedVideoItem.Car:
                selectedCar = transform.parent.GetComponent<BuyCarButton>().CarPrice;
                // A remaining count of exactly 0 means the rewarded views are used up, so the
                // button falls back to non-video behaviour; any other value arms the video.
                if (selectedCar.GetRemainingRewardedCount() != 0)
                {
                    CheckForVideoIsReady();
                    SetAnalyticsProperties(_itemCategory, _itemID);
                }
                else
                {
                    ActivateButtonForNonVideoItems();
                }
                break;
            case RewardedVideoItem.PilotMod:
            case RewardedVideoItem.CarMod:
                selectedItem = GetComponent<PurchaseButtonManager>().SelectedModification;
                if (selectedItem.GetRemainingRewardedCount() != 0)
                {
                    CheckForVideoIsReady();
                    SetAnalyticsProperties(_itemCategory, _itemID);
                }
                else
                {
                    ActivateButtonForNonVideoItems();
                }
                break;
            default:
                break;
        }
    }

    public void SetAnalyticsProperties(string _category, string _item)
    {
        // For example, a category of Engine is stored as "RewardedVideoFor Engine".
        category = "RewardedVideoFor " + _category;
        itemName = _item;
    }

    public override void AdSkippedOrFailed()
    {
    }

    /// <summary>
    /// The view is saved first, so the remaining-count check and the callback both see the new
    /// count.
    /// </summary>
    protected override void GiveReward()
    {

        switch (_rewardedVideoItem)
        {
            case RewardedVideoItem.Car:
                selectedCar.SaveAsOneRewardedWatched();

                // Only the car and pilot branches log the watch to analytics.
                AnalyticsManager.Instance.LogAds(AdsType.Rewarded, AdsTag.ItemUnlock, "Car " + GameManager.Instance.CurrentCarId + ":Watched");

                if (selectedCar.GetRemainingRewardedCount() != 0)
                {
                    CheckForVideoIsReady();
                }
                // Here the BuyCarButton callback runs after the re-check, whereas both mod
                // branches call back before re-checking.
                transform.parent.GetComponent<BuyCarButton>().RewardedVideoCallback();
                break;
            case RewardedVideoItem.PilotMod:

                // The cast needs Init to have stored a PilotModification for this item kind; any
                // other Modification subtype throws InvalidCastException.
                PilotModification selectedPilot = (PilotModification)selectedItem;
                selectedPilot.SaveAsOneRewardedWatched();
                GetComponent<PurchaseButtonManager>().RewardedVideoCallback();

                AnalyticsManager.Instance.LogAds(AdsType.Rewarded, AdsTag.ItemUnlock, "Pilot " + GameManager.Instance.CurrentPilotId + ":Watched");

                if (selectedPilot.GetRemainingRewardedCount() != 0)
                {
                    CheckForVideoIsReady();
                }
                break;
            case RewardedVideoItem.CarMod:

                CarModification selectedCarMod = (CarModification)selectedItem;
                selectedCarMod.SaveAsOneRewardedWatched();
                GetComponent<PurchaseButtonManager>().RewardedVideoCallback();

                if (selectedCarMod.GetRemainingRewardedCount() != 0)
                {
                    CheckForVideoIsReady();
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Requests the video first and then registers GiveReward as the callback; no reward is granted
    /// in this method itself.
    /// </summary>
    public void ShowRewardedAd()
    {

        Adunion4Unity.Instance.ShowVideoAd("31");
        AdVideoCallBack.Instance.SetCallback(GiveReward);
    }

    #endregion
}

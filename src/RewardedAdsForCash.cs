/*
 * Grants a fixed sum of in-game money after a rewarded video. A lazily created singleton gives
 * access to the component. WatchVideo runs the base ad flow, and GiveReward adds the cash, shows a
 * reward popup and plays the claim sound.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
#pragma warning disable 0168 // variable declared but not used.   
#pragma warning disable 0219 // variable assigned but not used.   
#pragma warning disable 0414 // private field assigned but not used.
public class RewardedAdsForCash : RewardedAds
{
    private static RewardedAdsForCash _instance;
    /// <summary>
    /// If no instance is stored yet, a new empty GameObject is created with this component added,
    /// and that component is kept for later calls.
    /// </summary>
    public static RewardedAdsForCash Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject().AddComponent<RewardedAdsForCash>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// The same amount is both credited and shown in the popup, so the two always match.
    /// </summary>
    private int cashToGive = 1000;

    private AdsTag _rewardedTag = AdsTag.Free_Rewards_Money;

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
    public void WatchVideo()
    {
        Debug.Log("+++ RewardedAdsForCash.WatchVideo");
        ShowRewardedAd();
    }
    protected override void GiveReward()
    {
        //Give free reward

        GameProgress.instance.MoneyChange(cashToGive, CurrencyInGame1.Money, CurrencySource.FreeRewards);

        EventManager.ShowPopUp(PopUpType.RewardMessage, new PopUpRewardMessage(RewardTypes.Money, cashToGive));
        AudioManager.instance.PlayClaimButtonSFX();
    }
    public override void AdSkippedOrFailed()
    {
    }
}

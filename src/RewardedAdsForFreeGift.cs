/*
 * Opens a free gift through a rewarded video and hands the reward to the CrateTimer on the parent
 * object.
 */
using UnityEngine;
using UnityEngine.UI;
#pragma warning disable 0168 // variable declared but not used.   
#pragma warning disable 0219 // variable assigned but not used.   
#pragma warning disable 0414 // private field assigned but not used.

public class RewardedAdsForFreeGift : RewardedAds
{

    private AdsTag _rewardedTag = AdsTag.Free_Rewards_Gift;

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

    #region RewardedVideo

    /// <summary>
    /// Unlike the cash and daily-track variants, this calls the ad plugin directly instead of the
    /// base ShowRewardedAd, and it registers GiveReward as the callback.
    /// </summary>
    public void WatchVideo()
    {
        Debug.Log("+++ RewardedAdsForFreeGift.WatchVideo");

        Adunion4Unity.Instance.ShowVideoAd("30");

        AdVideoCallBack.Instance.SetCallback( GiveReward);

        
    }
    protected override void GiveReward()
    {
        // Expects a CrateTimer on the parent transform; without one, GetComponent yields no
        // component and the call fails.
        transform.parent.GetComponent<CrateTimer>().GiveReward();
        Debug.Log("+++ RewardedAdsForFreeGift.GiveReward");
    }
    public override void AdSkippedOrFailed()
    {
    }
    #endregion
}

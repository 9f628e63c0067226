/*
 * Links a rewarded video to the time-is-up popup. GiveReward adds seconds, and a skipped or failed
 * ad acts as if the player pressed No.
 */
using UnityEngine;
using UnityEngine.UI;
#pragma warning disable 0168 // variable declared but not used.   
#pragma warning disable 0219 // variable assigned but not used.   
#pragma warning disable 0414 // private field assigned but not used.

public class RewardedAdsForTimeExtend : RewardedAds
{
    private AdsTag _rewardedTag = AdsTag.TimeExtend;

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
    /// Must be set in the Inspector; both overrides call into it without a null check.
    /// </summary>
    [SerializeField]
    private PopUp_TimeIsUp popUp_TimeIsUp;

    public override void AdSkippedOrFailed()
    {
        popUp_TimeIsUp.NoButtonAction();
    }

    protected override void GiveReward()
    {
        popUp_TimeIsUp.AddSeconds();
    }
}

/*
 * Grants entry to the daily track through a rewarded video. WatchVideo starts the base ad flow,
 * and GiveReward asks the serialized TrackSelector to select the track the same way the daily
 * reward video button does.
 */
using UnityEngine;
using UnityEngine.UI;
#pragma warning disable 0168 // variable declared but not used.   
#pragma warning disable 0219 // variable assigned but not used.   
#pragma warning disable 0414 // private field assigned but not used.
public class RewardedAdsForDailyTrack : RewardedAds
{
  
    /// <summary>
    /// Must be assigned in the Inspector; GiveReward uses it without a null check.
    /// </summary>
    [SerializeField]
    private TrackSelector trackSelector;
    private AdsTag _rewardedTag = AdsTag.Daily_Track_Entrance;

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

    public void WatchVideo()
    {
        Debug.Log("+++ RewardedAdsForDailyTrack.WatchVideo");
        ShowRewardedAd();
    }
    protected override void GiveReward()
    {
        trackSelector.SelectTrackFromDailyRewardVideoButton();
    }
    public override void AdSkippedOrFailed()
    {
    }
    #endregion
}

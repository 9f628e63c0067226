/*
 * Finishing the cash video credits 1,000 money, shows the formatted money popup and plays the
 * Claim clip.
 */
using UnityEngine;
using Xunit;

public class RewardedVideoTests : HostTest
{
    [Fact]
    public void CashVideoCreditsThousandCoinsAndShowsTheReward()
    {
        Boot();

        RewardedAdsForCash.Instance.WatchVideo();
        AdVideoCallBack.Instance.VideoFinished();

        Assert.Equal(1000, GameProgress.instance.AllData.money);
        Assert.Equal("Money: 1,000", PopUpText());
        Assert.Equal("Claim", AudioManager.instance.audioSource.clip.name);
        Assert.True(AudioManager.instance.audioSource.isPlaying);
    }
}

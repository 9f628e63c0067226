using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Free gift crate: shows the time left, and its tsiri once the gift is ready. GiveReward pays the
/// gift and starts a new period.
/// </summary>
public class CrateTimer : UnbiasedTimer
{
    public Text timerText;
    public int giftAmount = 500;

    public override string countdownTimesSaveName { get { return "CrateTimer"; } }
    public override int secondsToAddToTimerOnReset { get { return 4 * 60 * 60; } }

    void Update()
    {
        timerText.text = CountdownTimerFormatted;
        EnableTsiri(isTimerZero);
    }

    public void GiveReward()
    {
        GameProgress.instance.MoneyChange(giftAmount, CurrencyInGame1.Money, CurrencySource.FreeRewards);
        EventManager.ShowPopUp(PopUpType.RewardMessage, new PopUpRewardMessage(RewardTypes.Money, giftAmount));
        ResetTimer();
    }
}

using UnityEngine;

/// <summary>
/// Game-over screen. After the mission panel's animation the earnings count up and the
/// rewarded-ad offer (RewardedAdsForGameOver) is shown when something was earned.
/// </summary>
public class GameOver : MonoBehaviour
{
    public TextCounter totalEarningText;
    public GameObject rewardedOffer;

    [SerializeField]
    private int totalMoneyEarned;
    public int TotalMoneyEarned
    {
        get { return totalMoneyEarned; }
        set { totalMoneyEarned = value; }
    }

    public void MissionPanelAnimationFinished()
    {
        totalEarningText.SetToValue(totalMoneyEarned, true);
        rewardedOffer.SetActive(totalMoneyEarned > 0);
    }
}

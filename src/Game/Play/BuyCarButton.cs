using UnityEngine;

/// <summary>
/// Garage button for one car; a video-priced car is bought and saved once its last video is watched.
/// </summary>
public class BuyCarButton : MonoBehaviour
{
    public CarProperties CarPrice;

    public void RewardedVideoCallback()
    {
        if (CarPrice.GetRemainingRewardedCount() == 0)
        {
            GameProgress.instance.BuyCar(CarPrice.id);
            GameProgress.instance.SaveAllData();
            GameProgress.instance.SaveAllToCloud();
        }
    }
}

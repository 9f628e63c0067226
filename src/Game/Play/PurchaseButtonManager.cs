using UnityEngine;

/// <summary>
/// Buy button of the selected modification; a video-priced one is purchased with its last video.
/// </summary>
public class PurchaseButtonManager : MonoBehaviour
{
    public Modification SelectedModification;

    public void RewardedVideoCallback()
    {
        if (SelectedModification.GetRemainingRewardedCount() == 0)
        {
            SelectedModification.IDAndSatatus.status = LockStatus.Purchased;
            EventManager.ItemPurchased(SelectedModification);
        }
    }
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of every rewarded-ad button. The button is usable only while a video is ready; until one
/// is, the check repeats every second (CancelInvoke stops it).
/// </summary>
public abstract class RewardedAds : MonoBehaviour
{
    protected Button button;
    protected bool dontShowButtonWhenAdIsNotReady;
    protected bool forceNonInteractible;

    protected abstract AdsTag rewardedTag { get; set; }
    protected abstract void GiveReward();
    public abstract void AdSkippedOrFailed();

    protected virtual void Awake()
    {
        if (button == null)
            button = GetComponent<Button>();
    }

    protected virtual void OnEnable()
    {
        CheckForVideoIsReady();
    }

    protected virtual void OnDisable()
    {
        CancelInvoke();
    }

    public void ShowRewardedAd()
    {
        if (Adunion4Unity.Instance.IsVideoReady())
        {
            AnalyticsManager.Instance.LogAds(AdsType.Rewarded, rewardedTag, "Show");
            Adunion4Unity.Instance.ShowVideoAd(rewardedTag.ToString());
            AdVideoCallBack.Instance.SetCallback(GiveReward);
        }
        else
        {
            AdSkippedOrFailed();
        }
    }

    protected void CheckForVideoIsReady()
    {
        // RewardedAdsForCash.Instance lives on a bare object without a Button.
        if (button == null)
            return;

        bool isReady = Adunion4Unity.Instance.IsVideoReady();
        button.interactable = isReady && !forceNonInteractible;
        if (isReady)
        {
            SetAllButtonImagesActive(true);
        }
        else
        {
            SetAllButtonImagesActive(!dontShowButtonWhenAdIsNotReady);
            Invoke("CheckForVideoIsReady", 1f);
        }
    }

    protected void SetAllButtonImagesActive(bool value)
    {
        foreach (Image image in button.GetComponentsInChildren<Image>(true))
            image.enabled = value;
    }
}

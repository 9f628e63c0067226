using UnityEngine;

/// <summary>
/// Interstitials go straight to the ad SDK, with the tag's name as placement.
/// </summary>
public class AdsManager : MonoBehaviour
{
    private static AdsManager _instance;
    public static AdsManager Instance
    {
        get
        {
            if (_instance == null)
                _instance = new GameObject("AdsManager").AddComponent<AdsManager>();
            return _instance;
        }
    }

    public void ShowInterstitial(AdsTag tag, float delay)
    {
        Adunion4Unity.Instance.ShowInterstitialAd(tag.ToString());
    }
}

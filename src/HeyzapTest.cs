/*
 * Requests the Game_Over interstitial from AdsManager when ShowTestAd is called.
 */
using UnityEngine;

public class HeyzapTest : MonoBehaviour {

    public void ShowTestAd() {

        AdsManager.Instance.ShowInterstitial(AdsTag.Game_Over, 1f);

    }

}

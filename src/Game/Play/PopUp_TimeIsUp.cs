using UnityEngine;

/// <summary>
/// Offered when the race time runs out: more time (after a video), or the race ends as failed.
/// </summary>
public class PopUp_TimeIsUp : MonoBehaviour
{
    public float secondsToAdd = 30f;
    public float remainingTime;

    public void AddSeconds()
    {
        remainingTime += secondsToAdd;
        gameObject.SetActive(false);
    }

    public void NoButtonAction()
    {
        EventManager.GameOver(false, RaceFinishDetail.NONE);
    }
}

/*
 * Drives the game-over mission panel. The two animation methods set the localized MISSION_FAILED
 * or MISSION_COMPLETED text and the animator's isMissionComplete flag. AnimaitonFinished reports
 * back to the GameOver component two parents up, and TickDropped plays the claim sound.
 */
using TinyLocalization;
using UnityEngine;
using UnityEngine.UI;

public class GameoverMainPanelController : MonoBehaviour
{
    private Animator animator;
    private Text text;

    void Awake()
    {
        animator = GetComponent<Animator>();
        // Awake must run before either animation method, since the text component is cached here.
        text = transform.Find("Mission Panel/Text").GetComponent<Text>();
    }

    public void AnimaitonFinished() {

        transform.parent.parent.GetComponent<GameOver>().MissionPanelAnimationFinished();

    }

    public void MissionFailedAnimation() {

        text.text = LocalizationManager.Instance.GetLocalizedText("MISSION_FAILED"); 
        animator.SetBool("isMissionComplete", false);

    }

    public void MissionCompleteAnimation()
    {
        text.text = LocalizationManager.Instance.GetLocalizedText("MISSION_COMPLETED");
        animator.SetBool("isMissionComplete", true);

    }

    public void TickDropped()
    {

        AudioManager.instance.PlayClaimButtonSFX();

    }


}

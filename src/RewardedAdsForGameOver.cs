/*
 * Offers a rewarded video on the game-over screen that multiplies the run's earnings and also
 * counts watches toward unlocking two cars. OnEnable skips all setup when nothing was earned.
 * Otherwise it rolls a multiplier, shows the car-progress icon, subscribes to the claim event and
 * starts a countdown. Update drives the countdown slider and the animator while the button is
 * interactable and the normal claim has not been taken. GiveReward bumps a saved watch counter,
 * may unlock a car, credits the extra money, updates the total display, saves, and triggers the
 * fade-out.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
#pragma warning disable 0168 // variable declared but not used.   
#pragma warning disable 0219 // variable assigned but not used.   
#pragma warning disable 0414 // private field assigned but not used.


public class RewardedAdsForGameOver : RewardedAds
{

    /// <summary>
    /// Has no initializer, so it holds the enum's default value.
    /// </summary>
    private AdsTag _rewardedTag;

    protected override AdsTag rewardedTag
    {
        get
        {
            return _rewardedTag;
        }

        set
        {
            value = _rewardedTag;
        }
    }

    public TextCounter totalEarningText;
    public GameOver gameOver;
    /// <summary>
    /// Seconds left on the countdown; it is reset to timeToClaim on each enable and reduced in
    /// Update.
    /// </summary>
    float timeLeft;

    bool isRewardClaimed;

    Animator animator;

    private float timeToClaim = 5f;
    /// <summary>
    /// Once this is set, Update returns immediately on every later frame.
    /// </summary>
    bool trigerFinalAnimation;

    [SerializeField]
    private Slider timeSlider;
    private bool fadeOutAnimation;
    protected override void Awake()
    {
        base.Awake();
        animator = GetComponent<Animator>();
        dontShowButtonWhenAdIsNotReady = true;
    }
    protected override void OnEnable()
    {
        // With zero or negative earnings there is nothing to multiply, so the method returns
        // before subscribing to the event or calling base.OnEnable.
        if (gameOver.TotalMoneyEarned <= 0)
        {
            return;
        }
        // Runs before the label is built from Adunion4Unity.gameReward. The label shows gameReward
        // + 1 because the total paid out is amount × (gameReward + 1); for example, a gameReward
        // of 2 shows X3.
        Adunion4Unity.Instance.RandomMulty();

        ShowRewardCarIcon();

        // Subscribing here and unsubscribing in OnDisable keeps a single handler per enable.
        EventManager.OnRewardClaimButtonClicked += EventManager_OnRewardClaimButtonClicked;
        base.OnEnable();
        gameObject.SetActive(true);
        gameObject.GetComponentInChildren<Text>().text = "X" + (Adunion4Unity.gameReward + 1).ToString();
        timeLeft = timeToClaim;
        Debug.Log("------- Event DINLENIYOR");
    }

    protected override void OnDisable()
    {
        Debug.Log("++++++ RewardedAdsForGameOver。Dis");
        EventManager.OnRewardClaimButtonClicked -= EventManager_OnRewardClaimButtonClicked;
        base.OnDisable();
    }
    // Update is called once per frame
    void Update()
    {
        if (trigerFinalAnimation == true)
        {
            return;
        }
        // Runs only while the ad button is interactable and the normal claim has not been taken;
        // the fadeIn trigger is set on every such frame.
        if (button.interactable && !isRewardClaimed)
        {
            if (!isRewardClaimed)
            {
                animator.SetTrigger("fadeIn");
            }
            if (timeLeft >= 0f)
            {
                // The slider runs from 1 down to 0; with timeToClaim at 5 and 2.5 seconds left, it
                // shows 0.5.
                timeSlider.value = timeLeft / timeToClaim;
                timeLeft -= Time.deltaTime;
                animator.SetBool("indicate", true);
            }
            else if (timeLeft < 0f && !trigerFinalAnimation)
            {

                // When time runs out, fadeIn is set one last time and the flag stops all later
                // countdown work.
                animator.SetTrigger("fadeIn");
                trigerFinalAnimation = true;
            }
        }
    }
    #region RewardedVideo

    public void WatchVideo()
    {

        Debug.Log("+++ RewardedAdsForGameOver.WatchVideo");

        Adunion4Unity.Instance.ShowVideoAd("32");

        AdVideoCallBack.Instance.SetCallback(GiveReward);


    }
    protected override void GiveReward()
    {


        // The unlock checks use the count read before the increment. The fifth watch reads 4 and
        // unlocks car 1 if Car1 is still 0. Once Car1 is nonzero, the tenth watch reads 9 and
        // unlocks car 9 if Car9 is 0.
        int videowatchtimes = PlayerPrefs.GetInt("WatchVideo", 0);
        PlayerPrefs.SetInt("WatchVideo", videowatchtimes + 1);
        Debug.Log("+++ Watch video times:" + (videowatchtimes + 1));
       
        // The icon is refreshed from the already incremented count, so it shows the new progress.
        if (PlayerPrefs.GetInt("Car1", 0) == 0)
        {
            ShowRewardCarIcon();
            if (videowatchtimes == 4)
            {
                GameProgress.instance.BuyCar(1);
                Adunion4Unity.Instance.HideVideoIcon();
                Adunion4Unity.Instance.Toast("Congratulation! Unlock the sixth car !");
            }
            
        }else
        if (PlayerPrefs.GetInt("Car9", 0) == 0 )
        {
            ShowRewardCarIcon();
            if (videowatchtimes == 9)
            {
                GameProgress.instance.BuyCar(9);
                Adunion4Unity.Instance.HideVideoIcon();
                Adunion4Unity.Instance.Toast("Congratulation! Unlock the seventh car !");
            }

        }





        // The button is disabled before the money is credited, so it cannot start a second ad for
        // the same run.
        forceNonInteractible = true;
        button.interactable = false;
        int amount = gameOver.TotalMoneyEarned;

        // Only the extra share, amount × gameReward, is credited here, while the display below
        // shows amount × (gameReward + 1). For example, 300 earned with a gameReward of 2 credits
        // 600 and shows 900.
        GameProgress.instance.MoneyChange(amount * Adunion4Unity.gameReward, CurrencyInGame1.Money, CurrencySource.GameOverRewarded);
        Adunion4Unity.Instance.Toast("Congratulation! Get extra " + (amount * Adunion4Unity.gameReward) + " coins !");


        totalEarningText.SetToValue(amount * (Adunion4Unity.gameReward + 1), true);
        GameProgress.instance.SaveAllData();
        GameProgress.instance.SaveAllToCloud();
        animator.SetTrigger("fadeOutTriger");

       
    }

    /// <summary>
    /// Taking the normal claim sets isRewardClaimed, which stops the countdown branch in Update.
    /// </summary>
    void EventManager_OnRewardClaimButtonClicked()
    {
        isRewardClaimed = true;
        animator.SetTrigger("fadeIn");
    }

    /// <summary>
    /// A skipped or failed ad still plays the fade-out, so the panel closes without a payout.
    /// </summary>
    public override void AdSkippedOrFailed()
    {
        animator.SetTrigger("fadeOutTriger");
    }
 
    /// <summary>
    /// Deactivating the object runs OnDisable, which removes the claim-event handler.
    /// </summary>
    public void FadeOutAnimationFinished()
    {
        gameObject.SetActive(false);
    }
    #endregion
    /// <summary>
    /// Builds the icon name from the current watch count; for example, a count of 3 with Car1
    /// locked gives car1_icon3. With both cars unlocked, no icon call is made.
    /// </summary>
    public void ShowRewardCarIcon()
    {
        int videowatchtimes = PlayerPrefs.GetInt("WatchVideo", 0);
        if (PlayerPrefs.GetInt("Car1", 0) == 0)
        {
            Adunion4Unity.Instance.ShowVideoIcon("car1_icon" + videowatchtimes);     
        }
        else if (PlayerPrefs.GetInt("Car9", 0) == 0)
        {
            Adunion4Unity.Instance.ShowVideoIcon("car9_icon" + videowatchtimes);      
        }

    }
}

using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Makes the loading panel visible, fades the graphic again.
/// </summary>
public class LoadingPanel : MonoBehaviour
{
    [SerializeField]
    Transform gameTypeTipPanel;
    [SerializeField]
    Text gameTypeTip_HeaderText, gameTypeTip_InfoText;
    [SerializeField]
    Image gameTypeTip_Icon;

    [SerializeField]
    private Image image;

    /// <summary>
    /// Animator that is used to fade the panel.
    /// </summary>
    public Animator fadeAnimator;
    public Slider loadingSlider;

    private int activeSplashImage = 1;

    /// <summary>
    /// Hide the game type tip and reset the loading slider.
    /// </summary>
	void Awake()
    {
        gameTypeTipPanel.gameObject.SetActive(false);
        loadingSlider.value = 0;
    }

    private void ShowGameTypeTip(bool showTip, RaceType raceType = RaceType.CLASSIC)
    {
        if(showTip)
        {
            gameTypeTipPanel.gameObject.SetActive(true);
            gameTypeTip_Icon.sprite = GameConstants.instance.raceTypeDict[raceType].icon;
            gameTypeTip_HeaderText.text = TinyLocalization.LocalizationManager.Instance.GetLocalizedText(GameConstants.instance.raceTypeDict[raceType]._name);
            gameTypeTip_InfoText.text = TinyLocalization.LocalizationManager.Instance.GetLocalizedText(GameConstants.instance.raceTypeDict[raceType].info);
        }
        else
        {
            gameTypeTipPanel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Make the panel visible, set the current splash image.
    /// </summary>
    /// <param name="_value">If set to <c>true</c> set panel visible.</param>
    public void ShowLoadingPanel(bool _value)
    {
        // Coroutines cannot start on an inactive object, so the fade and the unload run only while
        // the panel is active in the hierarchy.
        if(_value == false)
        {
            if(this.gameObject.activeInHierarchy)
            {
                StartCoroutine(Fading());

                // The current sprite is captured now, so the unload targets the image that was on
                // screen when hiding began.
                StartCoroutine(UnloadImage(image.sprite, 1.0f));
            }
        }
        else
        {
            SetRandomImageOnBG();

            this.gameObject.SetActive(_value);
            this.gameObject.transform.Find("MainLoading Panel").gameObject.SetActive(true);
        }

        ShowGameTypeTip(false);
    }

    public void ShowLoadingPanel(bool _value, RaceType raceType)
    {
        this.gameObject.SetActive(_value);
        SetRandomImageOnBG();
        this.gameObject.transform.Find("MainLoading Panel").gameObject.SetActive(true);
        ShowGameTypeTip(_value, raceType);
    }

    private IEnumerator UnloadImage(Sprite splashImage, float delay)
    {
        yield return new WaitForSeconds(delay);

        // The Image reference is cleared and a frame passes before the asset is freed, so nothing
        // draws the sprite when Resources.UnloadAsset runs.
        image.sprite = null;
        yield return new WaitForEndOfFrame();
        Resources.UnloadAsset(splashImage);
    }

    /// <summary>
    /// Random.Range with ints excludes the upper bound, so only Splash_1 or Splash_2 is loaded.
    /// </summary>
    private void SetRandomImageOnBG()
    {
        // Set a random splash image.
        var randomSplashImageName = Random.Range(1, 3);
        Debug.Log("Textures/Splash Images/Splash_" + randomSplashImageName );

        var splashImage = Resources.Load<Sprite>("Textures/Splash Images/Splash_" + randomSplashImageName);
        image.sprite = splashImage;
    }

    /// <summary>
    /// Enabling the animator starts the fade, and Fading turns it off again at the end.
    /// </summary>
    public void ShowBlackScreen()
    {
        fadeAnimator.enabled = true;
    }

    /// <summary>
    /// Fades the loading panel.
    /// </summary>
    private IEnumerator Fading()
    {
        // Get the black screen and check its alpha to be one (fading finished).
        var blackScreen = this.gameObject.transform.Find("BlackScreen").GetComponent<Image>();

        // Waits for the black screen to be fully opaque (alpha within 0.001 of 1) before hiding
        // the loading content behind it.
        yield return new WaitUntil(() => Mathf.Abs(blackScreen.color.a - 1) < 0.001);

        this.gameObject.transform.Find("MainLoading Panel").gameObject.SetActive(false);

        // Show black screen again.

        fadeAnimator.SetBool("Fade", true);
        // Waits for alpha to reach 0 before deactivating. The animator is then disabled, so it
        // cannot change the alpha until ShowBlackScreen runs.
        yield return new WaitUntil(() => Mathf.Abs(blackScreen.color.a) < 0.001);

        this.gameObject.SetActive(false);
        fadeAnimator.enabled = false;
    }
}

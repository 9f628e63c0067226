/*
 * Animates a UI element in and out. Come and Go start a coroutine that slides the RectTransform by
 * an offset from GetAnimationPos and can fade alpha through a CanvasGroup, or through the Image
 * color when there is none. Awake must run first, because it captures the rest position and start
 * alpha and sets the Gone state that ActiveState reports. The coroutine switches that state to
 * Came or Gone only once it ends. ChangeColor runs a separate coroutine that tints the Image
 * toward targetColor, and the nested editor class supplies inspector visibility callbacks.
 */
using UnityEngine;
using System.Collections;
using AdvancedInspector;
using System;
using UnityEngine.UI;

public enum AnimaitonState : byte
{
    Came,Gone
}

public partial class UIContent : MonoBehaviour
{
    [Group("Is Automatic", 0.29f, 0.68f, 0.31f)]
    [Header("Should be Affected by Panel?")]
    public bool isControllableByPanel = true;

    public bool isMoves = true;
    public bool isColorChange;
    [Inspect("UIContentEditor.Inspect")]
    public AnimaitonType comeAnimationType, goAnimationType;

    [Inspect("UIContentEditor.InspectForColor")]
    public Color targetColor = Color.cyan;

    private CanvasGroup _canvas;
    private Image _image;

    private RectTransform _rectTransform;
    /// <summary>
    /// Rest position, captured once. A later Awake call skips the capture because _rectTransform is
    /// already set.
    /// </summary>
    private Vector2 _AwakePoisition;

    public bool isComesFrom0Alpha = true;
    public bool isGoesTo0Alpha = true;
    /// <summary>
    /// Alpha at Awake time, which SetAlpha treats as full opacity.
    /// </summary>
    private float startAlpha;

    private AnimaitonState activeState;

    private bool isRunning;

    public AnimaitonState ActiveState
    {
        get { return activeState; }
    }

    public void Awake()
    {
        if (_rectTransform == null)
        {
            _rectTransform = GetComponent<RectTransform>();
            _AwakePoisition = _rectTransform.anchoredPosition;
        }



        activeState = AnimaitonState.Gone;
        _image = GetComponent<Image>();

        if (isGoesTo0Alpha || isComesFrom0Alpha)
        {
            _canvas = GetComponent<CanvasGroup>();

            if (_canvas == null)
            {
                // With neither a CanvasGroup nor an Image, both fade flags are cleared so SetAlpha
                // is never reached.
                if(_image == null)
                {
                    isGoesTo0Alpha = false;
                    isComesFrom0Alpha = false;
                    return;
                } else
                {
                    startAlpha = _image.color.a;
                }
            }
            else
            {
                startAlpha = _canvas.alpha;
            }
        }
    }

    public void Come(float totalAnimationTime)
    {
        if (gameObject.activeInHierarchy)
        {
            StopAllCoroutines();
            StartCoroutine(StartAnimation(comeAnimationType, true, totalAnimationTime));

        }
    }

    /// <summary>
    /// Unlike Come, running coroutines are not stopped, so this animation can overlap another one.
    /// </summary>
    public void ComeWithoutRunningControl(float totalAnimationTime)
    {
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(StartAnimation(comeAnimationType, true, totalAnimationTime));

        }
    }

    public void Go(float totalAnimationTime)
    {
        if (gameObject.activeInHierarchy)
        {
            StopAllCoroutines();
            StartCoroutine(StartAnimation(goAnimationType, false, totalAnimationTime));
        }
        else
        {
            // An inactive object cannot start a coroutine, so the state is set here directly.
            activeState = AnimaitonState.Gone; //Unity 5.x bug work around
        }


    }

    public void ChangeColor(float totalAnimationTime)
    {
        StartCoroutine(StartColorChangeAnimation(totalAnimationTime));
    }

    IEnumerator StartColorChangeAnimation(float totalAnimationTime)
    {
        float startTime = Time.time;
        float timeElapsed = 0f;
        // Randomizes the duration by up to 0.1 s either way.
        totalAnimationTime = UnityEngine.Random.Range(totalAnimationTime - 0.1f, totalAnimationTime + 0.1f);


        // There is no final snap to targetColor after the loop. SetColor lerps from the current
        // color, so each step compounds on the last.
        while (timeElapsed < 0.99f)
        {
            timeElapsed = Time.time - startTime;
            timeElapsed /= totalAnimationTime;

            if (isColorChange)
                SetColor(timeElapsed);



            yield return new WaitForFixedUpdate();
        }
    }

    IEnumerator StartAnimation(AnimaitonType type, bool isComeAnim, float totalAnimationTime)
    {
        isRunning = true;
        Vector2 targetPosition = _AwakePoisition;

        if (isMoves)
        {
            GetAnimationPos(type, out targetPosition);
        }

        // -1 means no fade, 0 means fade out and 1 means fade in.
        int targetAlpha = -1;

        if(isComeAnim)
        {
            if (isMoves)
            {
                // Come jumps to rest plus offset and then slides back to rest. For example, rest
                // (0,0) and offset (0,500) start at (0,500) and end at (0,0).
                _rectTransform.anchoredPosition = _AwakePoisition;
                _rectTransform.anchoredPosition += targetPosition;
                targetPosition = _AwakePoisition;
            }
           
            if (isComesFrom0Alpha)
            {
                targetAlpha = 1;
            }
        }
        else
        {
            if (isMoves)
            {
                // Go slides from the current position to that position minus the offset.
                targetPosition = _rectTransform.anchoredPosition - targetPosition;
            }
            if (isGoesTo0Alpha)
            {
                targetAlpha = 0;
            }
        }

        Vector2 comeBackPosition = _rectTransform.anchoredPosition;

        float startTime = Time.time;
        float timeElapsed = 0f;

        while (timeElapsed < 0.99f)
        {
            timeElapsed = Time.time - startTime;
             // Normalized progress. Vector2.Lerp clamps it, so an overshoot past 1 on the last
             // pass stays at the target.
             timeElapsed /= totalAnimationTime;

            if (isMoves)
                _rectTransform.anchoredPosition = Vector2.Lerp(comeBackPosition, targetPosition, timeElapsed);


            if (targetAlpha != -1)
            {
                SetAlpha(timeElapsed, targetAlpha);
            }

           

            yield return new WaitForFixedUpdate();
        }

        // The loop stops near 0.99, so alpha is snapped to its final value here.
        if (targetAlpha != -1)
           SetAlpha(1, targetAlpha);

        // When isMoves is false, targetPosition is still the rest position, so the element is
        // placed there.
        _rectTransform.anchoredPosition = targetPosition;

        // Waits one more frame before clearing isRunning and publishing the new state.
        yield return null;

        isRunning = false;

        if(isComeAnim)
        {
            activeState = AnimaitonState.Came;
        }
        else
        {
            activeState = AnimaitonState.Gone;
        }
    }


    public void SetColor(float percentageComplete)
    {
        // Only RGB moves toward targetColor; the current alpha is kept.
        Color lerpedColor = Color.Lerp(_image.color, targetColor, percentageComplete);
        _image.color = new Color(lerpedColor.r, lerpedColor.g, lerpedColor.b, _image.color.a);
    }

    public void SetAlpha(float percentageComplete, int targetAlpha)
    {
        if (_canvas != null)
        {
            // For example, startAlpha 0.8 at 50% progress gives 0.4 when fading out and 0.4 when
            // fading in.
            if (targetAlpha == 0)
                _canvas.alpha = startAlpha * (1 - percentageComplete);
            else
                _canvas.alpha = startAlpha * percentageComplete;

        }
        else
        {
            if (targetAlpha == 0)
                _image.color = new Color(_image.color.r, _image.color.g, _image.color.b, startAlpha * (1 - percentageComplete));
            else
                _image.color = new Color(_image.color.r, _image.color.g, _image.color.b, startAlpha * percentageComplete);
        }
    }

    public class UIContentEditor
    {
        /// <summary>
        /// Named in the Inspect attribute above; it shows the animation type fields only while
        /// isMoves is set, and returns false for any other instance.
        /// </summary>
        private static bool Inspect(InspectAttribute inspect, object instance, object value)
        {
            UIContent source = instance as UIContent;

            if (source == null)
            {
                return false;
            }

            return source.isMoves;
        }

        private static bool InspectForColor(InspectAttribute inspect, object instance, object value)
        {
            UIContent source = instance as UIContent;

            if (source == null)
            {
                return false;
            }

            return source.isColorChange;
        }
    }

}

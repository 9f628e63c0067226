/*
 * Shows a "Wrong Way" overlay when the checkpoint index goes down. CheckForWrongWay compares each
 * new index with the previous one and cancels any running fade. If the car is going backward, it
 * sets full alpha and starts FadeTo, which holds for 2 s and then fades out.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class WrongWayScript : MonoBehaviour {
    private int currentCheckPointIndex;
    private int previousCheckPointIndex;
    private CanvasGroup wrongWayCG;
    private bool isCouroutinePlaying = false;
    private Coroutine coroutine;
    private float aValue;
    private float aTime = 0.3f;

    private void Awake()
    {
        wrongWayCG = GameObject.Find("Wrong Way").GetComponent<CanvasGroup>();
        wrongWayCG.alpha = 0;       
    }

   public void CheckForWrongWay(int currentCheckPoint)
    {
        previousCheckPointIndex = currentCheckPointIndex;
        currentCheckPointIndex =  currentCheckPoint;

        // Cancelling first hides the overlay and lets a new backward step restart the full 2 s
        // hold.
        if (isCouroutinePlaying)
        {
            StopCoroutine(coroutine);
            wrongWayCG.alpha = 0f;
            isCouroutinePlaying = false;
        }

        // For example, 5 then 4 shows the overlay, while 4 then 6 leaves it hidden. Before the
        // first call the previous index is 0.
        if (currentCheckPointIndex < previousCheckPointIndex && !isCouroutinePlaying)
        {
            wrongWayCG.alpha = 1f;
            coroutine = StartCoroutine(FadeTo());
        }

    }

    IEnumerator FadeTo()
    {
        isCouroutinePlaying = true;
        wrongWayCG.alpha = 1f;
        yield return new WaitForSeconds(2);
        float t = 0f;
        while (t <1)
        {
            // aValue stays 0 in this class. Each frame moves alpha 30% of the remaining way, and
            // the loop stops after about 0.3 s, so alpha is set to aValue at the end.
            wrongWayCG.alpha = Mathf.Lerp(wrongWayCG.alpha, aValue, aTime);
            yield return null;
            t += Time.deltaTime / aTime;
        }
        wrongWayCG.alpha = aValue;

        isCouroutinePlaying = false;
    }
}

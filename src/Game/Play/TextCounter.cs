/*
 * Writes a score to the Text on the same object, either at once or by counting up from the last
 * shown value in a coroutine.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a score on its Text; animated, it counts up from the shown value over countDuration.
/// </summary>
public class TextCounter : MonoBehaviour
{
    public float countDuration = 1f;
    private int shownValue;

    public void SetToValue(int value, bool animate)
    {
        // Stops any running count so two coroutines never write the text at once; an interrupted
        // count restarts from the value it had reached.
        StopAllCoroutines();
        if (animate && gameObject.activeInHierarchy)
        {
            StartCoroutine(CountTo(value));
        }
        else
        {
            shownValue = value;
            GetComponent<Text>().text = Strings.Score(value);
        }
    }

    IEnumerator CountTo(int value)
    {
        Text text = GetComponent<Text>();
        int startValue = shownValue;
        float elapsed = 0f;
        while (elapsed < countDuration)
        {
            elapsed += Time.deltaTime;
            shownValue = (int)Mathf.Lerp(startValue, value, elapsed / countDuration);
            text.text = Strings.Score(shownValue);
            yield return null;
        }
        shownValue = value;
        text.text = Strings.Score(value);
    }
}

/*
 * Holds a countdown end time and derives the remaining time from UnbiasedTime.Instance.Now().
 * CountdownTimerFormatted renders that time and sets isTimerZero as a side effect, so the flag is
 * only current after the property is read. ReadTimestamp decodes the PlayerPrefs text written by
 * UnbiasedTimer. The tsiri transform is hidden each time the component is enabled.
 */
using System;
using UnityEngine;

public class UnbiasedTimerGetter : MonoBehaviour
{
    private DateTime _unbiasedTimerEndTimestamp;
    public bool isTimerZero;

    public Transform tsiri;

    public virtual void Init()
    {

    }

    public virtual void OnEnable()
    {
        EnableTsiri(false);
    }

    public DateTime UnbiasedTimerEndTimestamp
    {
        get { return _unbiasedTimerEndTimestamp; }
        set
        {
            _unbiasedTimerEndTimestamp = value;
        }
    }


    //Get the remaining time Formatted
    public string CountdownTimerFormatted
    {
        get
        {
            string timerString = "END";
            TimeSpan unbiasedTimeRemaining = UnbiasedRemaining;
            // Zero or negative remaining time yields "END".
            if (unbiasedTimeRemaining.TotalSeconds > 0)
            {
                // Uses the hours component only, so days are dropped: 1 day 2 h 5 min 9 s shows
                // "2:05:09".
                timerString = string.Format("{0}:{1:D2}:{2:D2}", unbiasedTimeRemaining.Hours,
                                           unbiasedTimeRemaining.Minutes,
                                           unbiasedTimeRemaining.Seconds);
                if (isTimerZero)
                {
                    isTimerZero = false;
                }
            } else
            {
                if (!isTimerZero)
                {
                    isTimerZero = true;
                }
            }

            return timerString;
        }
    }

    // Remaining timer from now to reset
    public TimeSpan UnbiasedRemaining
    {
        get { return _unbiasedTimerEndTimestamp - UnbiasedTime.Instance.Now(); }
    }

    public DateTime ReadTimestamp(string key, DateTime defaultValue)
    {
        // A missing key reads as "0" and returns the default; Convert.ToInt64 throws on text that
        // is not an integer.
        var raw = Convert.ToInt64(PlayerPrefs.GetString(key, "0"));

        if (raw == 0)
        {
            return defaultValue;
        }
        return DateTime.FromBinary(raw);
    }


    public void EnableTsiri(bool _value)
    {
        // Unity object truthiness is false when unassigned or destroyed, so nothing is toggled
        // then.
        if (tsiri)
        {
            tsiri.gameObject.SetActive(_value);
        }
    }



}

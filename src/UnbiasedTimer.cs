/*
 * Keeps a countdown end time in PlayerPrefs under a key chosen by the subclass. Awake loads the
 * saved end time. If none is saved, it starts from now, plus secondsToAddToTimerOnReset unless
 * instantFirstReward is set. Pause, quit and disable write the end time back, and resume reads it
 * again. ResetTimer sets a fresh end time and saves it at once. Times come from
 * UnbiasedTime.Instance.
 */
using System;
using UnityEngine;

public abstract class UnbiasedTimer : UnbiasedTimerGetter
{
    
    public bool instantFirstReward;

    public abstract string countdownTimesSaveName { get; }
    public abstract int secondsToAddToTimerOnReset { get; }

    public void Awake()
    {
        int addThisTimerBonusSecs = 0;
        if (!instantFirstReward)
        {
            addThisTimerBonusSecs = secondsToAddToTimerOnReset;
        }
        UnbiasedTimerEndTimestamp = ReadTimestamp(countdownTimesSaveName, UnbiasedTime.Instance.Now().AddSeconds(addThisTimerBonusSecs));
        Debug.Log("UnbiasedTimerEndTimestamp : " + UnbiasedTime.Instance.Now().AddSeconds(addThisTimerBonusSecs));
    }

    // save countdown Time before application is paused (Android and iOS)
    void OnApplicationPause(bool paused)
    {
        if (paused)
        {
            WriteTimestamp(countdownTimesSaveName, UnbiasedTimerEndTimestamp);
        }
        else
        {
            // On resume with nothing saved, the fallback always adds secondsToAddToTimerOnReset,
            // whatever instantFirstReward is.
            UnbiasedTimerEndTimestamp = ReadTimestamp(countdownTimesSaveName, UnbiasedTime.Instance.Now().AddSeconds(secondsToAddToTimerOnReset));
        }
    }

    // save countdown Time before Quit (PC, iOS)
    void OnApplicationQuit()
    {
        WriteTimestamp(countdownTimesSaveName, UnbiasedTimerEndTimestamp);

    }

    void OnDisable()
    {
        WriteTimestamp(countdownTimesSaveName, UnbiasedTimerEndTimestamp);
    }

    // Resets the countdown Timer to it's initial time 
    public void ResetTimer()
    {
        UnbiasedTimerEndTimestamp = UnbiasedTime.Instance.Now().AddSeconds(secondsToAddToTimerOnReset);
        WriteTimestamp(countdownTimesSaveName, UnbiasedTimerEndTimestamp);
    }

    void WriteTimestamp(string key, DateTime time)
    {
        if (key == null)
            return;
        // ToBinary packs ticks and kind into an Int64, stored as text; ReadTimestamp reverses it.
        PlayerPrefs.SetString(key, time.ToBinary().ToString());
    }
}

// Stand-in for the ad SDK (Adunion4Unity): records what the game asks to show; whether a video is ready is the host's setting.
using System;
using UnityEngine;

public class Adunion4Unity
{
    static Adunion4Unity instance;
    public static Adunion4Unity Instance { get { if (instance == null) instance = new Adunion4Unity(); return instance; } }

    public static int gameReward;
    public static bool videoReady = true;

    // What the game asked for, read by the host.
    public string lastVideoPlacement;
    public string lastInterstitialPlacement;
    public string videoIcon;

    public bool IsVideoReady() { return videoReady; }

    public void ShowVideoAd(string placement)
    {
        lastVideoPlacement = placement;
    }

    public void ShowInterstitialAd(string placement) { lastInterstitialPlacement = placement; }

    // Picks the game-over reward multiplier, 1 to 3.
    public void RandomMulty() { gameReward = UnityEngine.Random.Range(1, 4); }

    public void ShowVideoIcon(string name) { videoIcon = name; }

    public void HideVideoIcon() { videoIcon = null; }

    public void Toast(string text)
    {
        Debug.Log("Toast: " + text);
    }
}

// Stand-in for the ad SDK's video callback: the host calls VideoFinished when a video has been watched, as the ad network would.
public class AdVideoCallBack
{
    static AdVideoCallBack instance;
    public static AdVideoCallBack Instance { get { if (instance == null) instance = new AdVideoCallBack(); return instance; } }

    Action callback;

    public void SetCallback(Action callback) { this.callback = callback; }

    public void VideoFinished()
    {
        Action finished = callback;
        callback = null;
        if (finished != null)
            finished();
    }
}

using System;
using UnityEngine;
using UnityEngine.Purchasing;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty engine with no saved data, no account and no paid purchase.
/// </summary>
public abstract class HostTest
{
    protected HostTest()
    {
        PlayerLoop.Reset();
        PlayerPrefs.DeleteAll();
        Social.deviceAccount = null;
        Social.shownUI = null;
        Social.leaderboards.Clear();
        SavedGames.Clear();
        StoreCatalogue.Clear();
        Adunion4Unity.videoReady = true;
        Adunion4Unity.Instance.lastVideoPlacement = Adunion4Unity.Instance.lastInterstitialPlacement = Adunion4Unity.Instance.videoIcon = null;
        AdVideoCallBack.Instance.SetCallback(null);
        UnbiasedTime.Instance.offset = TimeSpan.Zero;
        Screen.width = 1920;
        Screen.height = 1080;
    }

    /// <summary>
    /// Builds the boot scene and runs it into the main menu.
    /// </summary>
    protected static GameObject Boot()
    {
        GameObject root = BootScene.Build();
        Xunit.Assert.True(BootScene.RunUntilMainMenu(10f));
        return root;
    }

    protected static void Frames(float seconds, float frameTime = BootScene.FrameTime)
    {
        for (float t = 0; t < seconds; t += frameTime)
            PlayerLoop.Frame(frameTime);
    }

    protected static string PopUpText()
    {
        return PopUpManager.Instance.panel.activeSelf ? PopUpManager.Instance.headerText.text + ": " + PopUpManager.Instance.messageText.text : null;
    }
}

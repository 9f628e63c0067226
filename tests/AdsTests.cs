/*
 * Exercises the rewarded-video and interstitial ad components on the host engine. Each helper
 * builds a small hierarchy on an inactive GameObject, assigns public fields directly and private
 * ones through BootScene.SetField, and activates it last so the components start with their
 * references in place. Watched plays the part of the ad network finishing a video, and Frames
 * advances the player loop so timers, sliders and delayed rewards can run. HostTest's constructor
 * resets the ad state, so each test begins with a video ready and no placement or icon recorded.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class AdsTests : HostTest
{
    /// <summary>
    /// Set by BuildGameOver and replaced on each call, so after a second build the tests read the
    /// newest hierarchy.
    /// </summary>
    GameOver over;
    RewardedAdsForGameOver offer;
    GameoverMainPanelController panel;

    static GameObject Hidden(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// With instant set, a crate with no saved end time shows "END" at once; the countdown test
    /// shows that a saved end time still wins over it.
    /// </summary>
    static CrateTimer Crate(bool instant)
    {
        var go = Hidden("Crate");
        var timer = go.AddComponent<CrateTimer>();
        timer.instantFirstReward = instant;
        timer.timerText = BootScene.Child(go, "Time").AddComponent<Text>();
        timer.tsiri = BootScene.Child(go, "Tsiri").transform;
        go.SetActive(true);
        return timer;
    }

    /// <summary>
    /// The ad component shares its object with the Button, which is where the tests read the button
    /// state back; the pop-up reference is private and set by name.
    /// </summary>
    static (PopUp_TimeIsUp, RewardedAdsForTimeExtend) TimeIsUp()
    {
        var go = Hidden("Time Is Up");
        var popUp = go.AddComponent<PopUp_TimeIsUp>();
        var video = BootScene.Child(go, "Video");
        video.AddComponent<Button>();
        var ads = video.AddComponent<RewardedAdsForTimeExtend>();
        BootScene.SetField(ads, "popUp_TimeIsUp", popUp);
        go.SetActive(true);
        return (popUp, ads);
    }

    /// <summary>
    /// earned becomes TotalMoneyEarned, which the tests expect to decide the offer: with 0 it never
    /// appears. The Offer holds the multiplier label and the countdown slider and starts inactive.
    /// </summary>
    void BuildGameOver(int earned)
    {
        var root = Hidden("Game Over");
        over = root.AddComponent<GameOver>();
        over.TotalMoneyEarned = earned;
        var total = BootScene.Child(root, "Total");
        total.AddComponent<Text>();
        over.totalEarningText = total.AddComponent<TextCounter>();
        var p = BootScene.Child(BootScene.Child(root, "Main"), "Panel");
        p.AddComponent<Animator>();
        BootScene.Child(BootScene.Child(p, "Mission Panel"), "Text").AddComponent<Text>();
        panel = p.AddComponent<GameoverMainPanelController>();
        var o = BootScene.Child(root, "Offer");
        o.SetActive(false);
        o.AddComponent<Button>();
        o.AddComponent<Animator>();
        BootScene.Child(o, "Label").AddComponent<Text>();
        var slider = BootScene.Child(o, "Slider").AddComponent<Slider>();
        offer = o.AddComponent<RewardedAdsForGameOver>();
        offer.gameOver = over;
        offer.totalEarningText = over.totalEarningText;
        BootScene.SetField(offer, "timeSlider", slider);
        over.rewardedOffer = o;
        root.SetActive(true);
    }

    /// <summary>
    /// Reports the current rewarded video as finished through AdVideoCallBack; every reward in
    /// these tests arrives through this call.
    /// </summary>
    static void Watched() => AdVideoCallBack.Instance.VideoFinished();

    string MissionText() => panel.transform.Find("Mission Panel/Text").GetComponent<Text>().text;

    /// <summary>
    /// instantFirstReward makes the gift available at once. Watching pays 500 money with a "Money:
    /// 500" pop-up and restarts a four-hour wait, shown truncated: 4:00:00 less about 0.1 s reads
    /// 3:59:59.
    /// </summary>
    [Fact]
    public void FreeGiftVideoPaysTheGiftAndRestartsTheCountdown()
    {
        Boot();
        var crate = Crate(true);
        var video = BootScene.Child(crate.gameObject, "Video");
        video.AddComponent<Button>();
        Frames(0.1f);
        Assert.Equal("END", crate.timerText.text);

        video.AddComponent<RewardedAdsForFreeGift>().WatchVideo();
        Watched();
        Frames(0.1f);

        Assert.Equal(500, GameProgress.instance.AllData.money);
        Assert.Equal("Money: 500", PopUpText());
        Assert.Equal("3:59:59", crate.timerText.text);
    }

    [Fact]
    public void DailyTrackVideoSelectsAndStartsTheDailyTrack()
    {
        Boot();
        var go = Hidden("Daily Track");
        go.AddComponent<Button>();
        var ads = go.AddComponent<RewardedAdsForDailyTrack>();
        var selector = go.AddComponent<TrackSelector>();
        selector.dailyTrackId = 3;
        BootScene.SetField(ads, "trackSelector", selector);
        go.SetActive(true);

        ads.WatchVideo();
        Watched();

        Assert.Equal(3, GameProgress.instance.AllData.SelectedTrackID);
        Assert.Equal("Race", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Runs without Boot, since the extension needs only its pop-up; the finished video sets 30
    /// seconds and hides the pop-up.
    /// </summary>
    [Fact]
    public void TimeExtensionVideoAddsSeconds()
    {
        var (popUp, ads) = TimeIsUp();
        ads.ShowRewardedAd();
        Watched();

        Assert.Equal(30f, popUp.remainingTime);
        Assert.False(popUp.gameObject.activeSelf);
    }

    /// <summary>
    /// The car costs two videos: the first leaves it Locked, the second marks it Purchased in
    /// memory and in the saved JSON.
    /// </summary>
    [Fact]
    public void CarUnlocksWithItsLastVideo()
    {
        Boot();
        var buy = new GameObject("Buy Car");
        buy.AddComponent<BuyCarButton>().CarPrice = new CarProperties { id = 9, currency = CurrencyInGame1.Video, requiredVideos = 2 };
        var video = BootScene.Child(buy, "Video");
        var button = video.AddComponent<Button>();
        button.interactable = false;
        var ads = video.AddComponent<RewardedAdsForCarModification>();
        ads.Init(RewardedVideoItem.Car, "Cars", "9");
        Assert.True(button.interactable);

        // Keeps the status object itself, so the asserts below see changes made to it in place.
        var car = GameProgress.instance.AllData.cars[GameProgress.instance.GetCarIndex(9)].IDAndStatusJson;
        ads.ShowRewardedAd();
        Watched();
        Assert.Equal(LockStatus.Locked, car.status);
        ads.ShowRewardedAd();
        Watched();
        Assert.Equal(LockStatus.Purchased, car.status);
        Assert.Equal(LockStatus.Purchased, SaveManager.GetAllJson().cars[GameProgress.instance.GetCarIndex(9)].IDAndStatusJson.status);
    }

    /// <summary>
    /// For example, with gameReward 2 the label reads "X3", the 100 earned adds 200 money, and the
    /// counter ends on Strings.Score(300).
    /// </summary>
    [Fact]
    public void GameOverVideoMultipliesTheEarnings()
    {
        Boot();
        BuildGameOver(100);
        panel.MissionCompleteAnimation();
        Assert.Equal("Mission Completed", MissionText());
        panel.AnimaitonFinished();
        int r = Adunion4Unity.gameReward;
        Assert.Equal("X" + (r + 1), offer.GetComponentInChildren<Text>().text);
        var slider = offer.GetComponentInChildren<Slider>();
        // The expected values fit a slider falling from 1 to 0 over about five seconds: about 0.5
        // after 2.5 s, near 0 after 5.1 s.
        Frames(2.5f);
        Assert.InRange(slider.value, 0.45f, 0.55f);
        Frames(2.6f);
        Assert.InRange(slider.value, 0f, 0.01f);

        offer.WatchVideo();
        Watched();
        Frames(1.1f);

        // Only the bonus reaches money and the save; the base 100 appears only in the counter.
        Assert.Equal(100 * r, GameProgress.instance.AllData.money);
        Assert.Equal(100 * r, SaveManager.GetAllJson().money);
        Assert.Equal(Strings.Score(100 * (r + 1)), over.totalEarningText.GetComponent<Text>().text);
    }

    [Fact]
    public void InterstitialAsksTheAdSdkForAGameOverAd()
    {
        new GameObject("Heyzap").AddComponent<HeyzapTest>().ShowTestAd();
        Assert.Equal("Game_Over", Adunion4Unity.Instance.lastInterstitialPlacement);
    }

    [Fact]
    public void WithoutVideoTheButtonWaitsAndTimeExtensionEndsTheRaceFailed()
    {
        Adunion4Unity.videoReady = false;
        var (popUp, ads) = TimeIsUp();
        var button = ads.GetComponent<Button>();
        Assert.False(button.interactable);

        bool? finished = null;
        // finished stays null if the event is never raised; Assert.False fails on a null bool?, so
        // it proves the event came with false.
        Action<bool, RaceFinishDetail> onGameOver = (ok, detail) => finished = ok;
        EventManager.OnGameOver += onGameOver;
        ads.ShowRewardedAd();
        // Removed at once because OnGameOver is static and would outlive this test.
        EventManager.OnGameOver -= onGameOver;
        Assert.False(finished);
        Assert.Null(Adunion4Unity.Instance.lastVideoPlacement);

        Adunion4Unity.videoReady = true;
        // Once a video is ready the button turns on within about a second with no further call.
        Frames(1.1f);
        Assert.True(button.interactable);
    }

    [Fact]
    public void CrateCountdownShowsHoursToEndAndSurvivesPauseAndQuit()
    {
        var crate = Crate(false);
        Frames(0.1f);
        Assert.Equal("3:59:59", crate.timerText.text);
        Assert.False(crate.tsiri.gameObject.activeSelf);
        // Leaves 3725 s, which is 1:02:05, less the 0.2 s of frames run so far, so the display
        // reads 1:02:04.
        UnbiasedTime.Instance.offset = TimeSpan.FromSeconds(4 * 3600 - 3725);
        Frames(0.1f);
        Assert.Equal("1:02:04", crate.timerText.text);
        UnbiasedTime.Instance.offset = TimeSpan.FromHours(4);
        Frames(0.1f);
        Assert.Equal("END", crate.timerText.text);
        Assert.True(crate.tsiri.gameObject.activeSelf);

        // Pausing stores the two-hour end time; clearing the field and resuming shows it is read
        // back as 1:59:59.
        crate.UnbiasedTimerEndTimestamp = UnbiasedTime.Instance.Now().AddHours(2);
        crate.SendMessage("OnApplicationPause", true);
        crate.UnbiasedTimerEndTimestamp = default;
        crate.SendMessage("OnApplicationPause", false);
        Frames(0.1f);
        Assert.Equal("1:59:59", crate.timerText.text);

        crate.UnbiasedTimerEndTimestamp = UnbiasedTime.Instance.Now().AddHours(3);
        // After PlayerLoop.Reset the new crate shows the three hours stored on quit.
        crate.SendMessage("OnApplicationQuit", null);
        PlayerLoop.Reset();
        crate = Crate(true);
        Frames(0.1f);
        Assert.Equal("2:59:59", crate.timerText.text);
    }

    [Fact]
    public void ModViewsCountDownToTheUnlockAndWithoutViewsTheButtonJustBuys()
    {
        Boot();
        var go = new GameObject("Buy");
        var button = go.AddComponent<Button>();
        var buy = go.AddComponent<PurchaseButtonManager>();
        var ads = go.AddComponent<RewardedAdsForCarModification>();
        var pilot = new PilotModification { IDAndSatatus = new IDAndStatusJson { id = 2 }, price = 7, currency = CurrencyInGame1.Video };
        buy.SelectedModification = pilot;
        Modification bought = null;
        Action<Modification> onPurchased = m => bought = m;
        EventManager.OnItemPurchased += onPurchased;
        ads.Init(RewardedVideoItem.PilotMod, "Pilots", "2");
        // Five watches bring GetRemainingRewardedCount from 4 down to 0; only the last unlocks the
        // mod and raises OnItemPurchased with the same object.
        for (int left = 4; left >= 0; left--)
        {
            ads.ShowRewardedAd();
            Watched();
            Assert.Equal(left, pilot.GetRemainingRewardedCount());
            Assert.Equal(left == 0 ? LockStatus.Purchased : LockStatus.Locked, pilot.IDAndSatatus.status);
        }
        Assert.Same(pilot, bought);

        var carMod = new CarModification { IDAndSatatus = new IDAndStatusJson { id = 3 }, price = 5, currency = CurrencyInGame1.Video };
        buy.SelectedModification = carMod;
        ads.Init(RewardedVideoItem.CarMod, "Mods", "3");
        ads.ShowRewardedAd();
        Watched();
        Assert.Equal(1, carMod.GetRemainingRewardedCount());

        // With no video ready, Init leaves the button off.
        Adunion4Unity.videoReady = false;
        ads.Init(RewardedVideoItem.CarMod, "Mods", "3");
        Assert.False(button.interactable);
        Adunion4Unity.videoReady = true;
        ads.ShowRewardedAd();
        Watched();
        EventManager.OnItemPurchased -= onPurchased;
        Assert.Equal(LockStatus.Purchased, carMod.IDAndSatatus.status);
        Assert.Same(carMod, bought);
        buy.SelectedModification = new CarModification { price = 100, currency = CurrencyInGame1.Money };
        ads.Init(RewardedVideoItem.CarMod, "Mods", "0");
        Frames(2f);
        Assert.True(button.interactable);
    }

    [Fact]
    public void GameOverOfferNeedsEarningsAndItsFifthAndTenthVideosUnlockCars()
    {
        Boot();
        BuildGameOver(0);
        panel.MissionFailedAnimation();
        Assert.Equal("Mission Failed", MissionText());
        panel.AnimaitonFinished();
        Frames(1f);
        // true includes inactive objects, since the offer may never be shown here.
        Assert.Equal("", offer.GetComponentInChildren<Text>(true).text);
        Assert.False(offer.GetComponent<Animator>().WasTriggered("fadeIn"));
        Assert.Null(Adunion4Unity.Instance.videoIcon);

        BuildGameOver(10);
        panel.AnimaitonFinished();
        var cars = GameProgress.instance.AllData.cars;
        // Each watch sets the next reward's icon: "car1_icon"+i before the fifth, such as
        // "car1_icon3", "car9_icon"+i between the fifth and tenth, such as "car9_icon7", and none
        // on the fifth and tenth, which unlock cars 1 and 9.
        for (int i = 1; i <= 10; i++)
        {
            offer.WatchVideo();
            Watched();
            Assert.Equal(i == 5 || i == 10 ? null : (i < 5 ? "car1_icon" : "car9_icon") + i, Adunion4Unity.Instance.videoIcon);
            Assert.Equal(i >= 5 ? LockStatus.Purchased : LockStatus.Locked, cars[GameProgress.instance.GetCarIndex(1)].IDAndStatusJson.status);
            Assert.Equal(i >= 10 ? LockStatus.Purchased : LockStatus.Locked, cars[GameProgress.instance.GetCarIndex(9)].IDAndStatusJson.status);
        }
    }
}

/*
 * Covers main-menu screens: the leaderboard, race mode buttons, the loading panel, UIContent slide
 * and fade, the garage camera with drag rotation, and modification price buttons. Helpers build
 * inactive objects, set private fields by name through Set, then activate them. Shows flattens
 * what a component displays into one comma-separated string, which most assertions compare whole.
 * Handlers on EventManager's static events are removed right after use so they do not reach later
 * tests.
 */
using System;
using System.Linq;
using TinyLocalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static LockStatus;

public class MenuTests : HostTest
{
    MainMenuCamera cam;
    RotateCamera touch;

    static T Add<T>(GameObject parent, string name) where T : Component => BootScene.Child(parent, name).AddComponent<T>();
    static GameObject Off(string name, params Type[] types) { var g = new GameObject(name, types); g.SetActive(false); return g; }
    /// <summary>
    /// Takes field names and values in alternating pairs: Set(x, "a", 1, "b", 2) sets a to 1 and b
    /// to 2.
    /// </summary>
    static void Set(object target, params object[] f) { for (int i = 0; i < f.Length; i += 2) BootScene.SetField(target, (string)f[i], f[i + 1]); }
    /// <summary>
    /// Lists every Text's text, then every Image's sprite name; an Image with no sprite adds an
    /// empty entry.
    /// </summary>
    static string Shows(Component c) => string.Join(", ", c.GetComponentsInChildren<Text>().Select(t => t.text).Concat(c.GetComponentsInChildren<Image>().Select(i => i.sprite?.name)));

    /// <summary>
    /// Builds a fresh board on each call, so each call reads the scores as they stand at that
    /// moment.
    /// </summary>
    static string Leaderboard()
    {
        var root = Off("Board");
        var board = root.AddComponent<LeaderboardManager>();
        for (int i = 0; i < 3; i++)
        {
            var row = Add<LeaderboardTrackInfo>(root, "Row");
            Set(row, "trackNameText", Add<Text>(row.gameObject, "Name"), "scoreText", Add<Text>(row.gameObject, "Score"));
        }
        var rank = Add<Text>(BootScene.Child(root, "Rank"), "Text");
        Set(board, "scoresPanel", root.transform, "totalScoreText", Add<Text>(root, "Total"), "worldRankingPanel", rank.transform.parent, "worldRankingText", rank);
        root.SetActive(true);
        Frames(0.1f);
        return Shows(board);
    }

    [Fact]
    public void LeaderboardRanksTrackBestsWithTotalAndWorldRankIfAny()
    {
        Social.deviceAccount = "me";
        Social.leaderboards["best_scores"] = new() { ["ace"] = 9000 };
        Boot();
        GameProgress.instance.AllData.tracks.ForEach(t => t.bestScore = t.id * 400);
        // Bests are id × 400, so id 3 gives 1,200 and id 1 gives 400; rows run highest first and
        // the total is 1,600, with no rank while the player has no leaderboard entry.
        Assert.Equal("London City Circuit, 1,200, New York American GP, 400, 1,600", Leaderboard());
        Social.leaderboards["best_scores"]["me"] = 1600;
        // With 1,600 behind ace's 9000 the player ranks 2.
        Assert.EndsWith("400, 2, 1,600", Leaderboard());
        Database.Instance.allTracks.RemoveAll(t => t.track.trackName == TrackName.American_GP);
        // Without American GP only London's 1,200 counts toward the total; the rank, taken from
        // the leaderboard, stays 2.
        Assert.Equal("London City Circuit, 1,200, 2, 1,200", Leaderboard());
    }

    static GameTypeButtonManager ModeButton(GameObject menu, RaceType type)
    {
        var button = BootScene.Child(menu, type.ToString());
        button.SetActive(false);
        var prize = BootScene.Child(button, "Prize Panel");
        Add<Text>(prize, "Header").gameObject.AddComponent<Localize>().key = "PRIZE";
        var manager = button.AddComponent<GameTypeButtonManager>();
        Set(manager, "raceType", type, "gameTypeNameText", Add<Text>(button, "Name"), "gameTypeInfoText", Add<Text>(button, "Info"),
            "gameTypeIcon", Add<Image>(button, "Icon"), "priceNameText", Add<Text>(prize, "Name"), "prizeIcon", Add<Image>(prize, "Icon"));
        button.SetActive(true);
        return manager;
    }

    [Fact]
    public void RaceModeButtonsShowModeAndRefillTrackLists()
    {
        Boot();
        var menu = new GameObject("Main Menu");
        var lists = Add<TrackListManager>(menu, "Track List");
        foreach (var world in Enum.GetValues<WorldName>())
        {
            var container = Add<WorldContainer>(lists.gameObject, world.ToString());
            container.worldName = world;
            Add<Text>(Add<TrackButton>(container.gameObject, "Track").gameObject, "Text");
        }
        var classic = ModeButton(menu, RaceType.CLASSIC);
        var free = ModeButton(menu, RaceType.FREE);
        // Shows goes depth first: prize header, prize name, mode name and info, then the prize
        // icon and mode icon sprites.
        Assert.Equal("PRIZE, Money, Classic, Finish the track before the time runs out., Money, Classic", Shows(classic));
        Assert.Equal("No Time Limit, Max Fun, Free Ride, Drive as long as you like., Free", Shows(free));
        lists.gameObject.SetActive(false);
        // The lists are refilled while inactive and read only after reactivation.
        classic.OpenTrackListPanel();
        lists.gameObject.SetActive(true);
        Assert.Equal("City Circuit, American GP", Shows(lists));
        free.OpenTrackListPanel();
        Assert.Equal("City Circuit", Shows(lists));
    }

    [Fact]
    public void LoadingPanelShowsSplashThenFadesAndUnloadsIt()
    {
        var root = Off("Loading");
        var panel = root.AddComponent<LoadingPanel>();
        var main = BootScene.Child(root, "MainLoading Panel");
        var splash = Add<Image>(main, "Splash");
        var black = Add<Image>(root, "BlackScreen");
        Set(panel, "gameTypeTipPanel", Add<Text>(root, "Tip").transform, "image", splash, "fadeAnimator", root.AddComponent<Animator>(), "loadingSlider", Add<Slider>(main, "S"));
        // The test sets BlackScreen's colour by hand at each stage, and the panel's steps follow
        // it.
        black.color = Color.clear;
        panel.ShowLoadingPanel(true);
        var shown = splash.sprite;
        // The trailing empty entry is the BlackScreen image, which has no sprite.
        Assert.Matches("^Splash_[12], $", Shows(panel));
        panel.ShowLoadingPanel(false);
        Frames(0.2f);
        Assert.True(main.activeSelf);
        black.color = Color.black;
        Frames(1.2f);
        Assert.True(!main.activeSelf && panel.fadeAnimator.GetBool("Fade") && root.activeSelf);
        Assert.NotSame(shown, Resources.Load<Sprite>("Textures/Splash Images/" + shown.name));
        black.color = Color.clear;
        Frames(0.1f);
        Assert.False(root.activeSelf || panel.fadeAnimator.enabled);
    }

    static UIContent Panel(AnimaitonType type, params Type[] types)
    {
        var panel = Off("Panel", types.Append(typeof(RectTransform)).ToArray());
        ((RectTransform)panel.transform).anchoredPosition = new Vector2(10, 20);
        var ui = panel.AddComponent<UIContent>();
        ui.comeAnimationType = ui.goAnimationType = type;
        panel.SetActive(true);
        return ui;
    }

    [Fact]
    public void PanelComesGoesFadesAndRecoloursInTime()
    {
        var ui = Panel(AnimaitonType.Up, typeof(Image));
        var image = ui.GetComponent<Image>();
        Func<string> state = () => $"{((RectTransform)ui.transform).anchoredPosition} {image.color} {ui.ActiveState}";
        ui.isColorChange = true;
        ui.Come(0.5f);
        Frames(0.25f);
        // Up starts 1000 above the rest position, at y 1020; halfway y is about 520 and alpha
        // about 0.5, while the state stays Gone until arrival.
        Assert.Matches(@"^\(10.00, [4-6]\d\d\.\d+\).*, 0.[4-6]\d+\) Gone", state());
        Frames(0.4f);
        Assert.Equal("(10.00, 20.00) RGBA(1.000, 1.000, 1.000, 1.000) Came", state());
        ui.Go(0.5f);
        Frames(0.65f);
        Assert.Equal("(10.00, -980.00) RGBA(1.000, 1.000, 1.000, 0.000) Gone", state());
        ui.ChangeColor(0.5f);
        Frames(0.8f);
        // ChangeColor takes red to about 0 and keeps green, blue and the faded alpha.
        Assert.Matches(@" RGBA\(0.00\d, 1.000, 1.000, 0.000\)", state());
        var grouped = Panel(AnimaitonType.Up, typeof(CanvasGroup), typeof(Image));
        grouped.isColorChange = true;
        grouped.ChangeColor(0.5f);
        Frames(0.8f);
        // With a CanvasGroup present the image's alpha ends at 1 while red still goes to 0.
        Assert.Matches(@"^RGBA\(0.00\d, 1.000, 1.000, 1.000\)", grouped.GetComponent<Image>().color.ToString());
    }

    [Fact]
    public void EachAnimationTypeComesFromItsOwnSide()
    {
        // Starting points in enum order, each 1000 from the rest position (10, 20); Come sets it
        // before any frame runs.
        var from = new[] { new Vector2(-990, 20), new Vector2(1010, 20), new Vector2(10, 1020), new Vector2(10, -980) };
        foreach (var type in Enum.GetValues<AnimaitonType>())
        {
            var ui = Panel(type);
            ui.Come(1f);
            Assert.Equal(from[(int)type], ((RectTransform)ui.transform).anchoredPosition);
        }
    }

    static Transform Mark(float x, float yaw) { var m = new GameObject("Mark").transform; m.position = new Vector3(x, 1, -5); m.eulerAngles = new Vector3(10, yaw, 0); return m; }

    /// <summary>
    /// MainMenuCamera and RotateCamera refer to each other through private fields; three seconds
    /// let the camera settle on the main menu mark.
    /// </summary>
    void Garage()
    {
        var pivot = Off("Pivot");
        cam = pivot.AddComponent<MainMenuCamera>();
        cam.mainCamera = Add<Camera>(pivot, "Main Camera").transform;
        (cam.carFocusPoint, cam.pilotFocusPoint) = (Mark(0, 0), Mark(3, 0));
        cam.stateCameraDict = new() { [MainMenuStates1.MainMenu] = Mark(1, 30) };
        cam.modCameraTransformDict = new() { [Mods.Color] = Mark(4, 90) };
        cam.modPilotCameraTransformDict = new() { [Mods_Pilot.Helmet] = Mark(5, 120) };
        var ui = Off("Touch", typeof(RectTransform));
        touch = ui.AddComponent<RotateCamera>();
        touch.cameraEmptyGO = pivot.transform;
        Set(touch, "mainMenuCamera", cam);
        Set(cam, "rotateCamera", touch);
        pivot.SetActive(true);
        ui.SetActive(true);
        Frames(3f);
    }

    /// <summary>
    /// With 0 seconds no frame runs, so the enabled state is read as the last call left it.
    /// </summary>
    bool Renders(float seconds = 0.1f) { Frames(seconds); return cam.mainCamera.GetComponent<Camera>().enabled; }

    /// <summary>
    /// Checks that the pivot sits on the focus point, the camera's local position equals the mark's
    /// world position, and the pivot's rotation equals the mark's.
    /// </summary>
    void At(Transform focus, Transform mark, bool render, bool rotates)
    {
        Assert.Equal((render, rotates), (Renders(3f), touch.isEnabled));
        Assert.True((focus.position - cam.transform.position).magnitude < .01f && (mark.position - cam.mainCamera.localPosition).magnitude < .01f, $"{cam.transform.position}");
        Assert.True(Quaternion.Euler(mark.eulerAngles) == cam.transform.rotation);
    }

    [Fact]
    public void GarageCameraFramesTargetsAndRendersWhereCarShows()
    {
        Garage();
        At(cam.carFocusPoint, cam.stateCameraDict[MainMenuStates1.MainMenu], true, true);
        cam.transform.rotation = Quaternion.Euler(0, 45, 0);
        Frames(1f);
        Assert.True(Quaternion.Euler(0, 45, 0) == cam.transform.rotation);
        cam.SetCameraTarget(Mods_Pilot.Helmet);
        At(cam.pilotFocusPoint, cam.modPilotCameraTransformDict[Mods_Pilot.Helmet], true, true);
        cam.SetCameraTarget(MainMenuStates1.DetailMod);
        Assert.False(Renders());
        EventManager.CarLoaded(null);
        // CarLoaded turns rendering on at once but it is off 0.1 s later; a basket addition and a
        // settings change keep it on.
        Assert.True(Renders(0));
        Assert.False(Renders());
        EventManager.ItemAddedIntoBasket(null, Unlocked);
        Assert.True(Renders());
        cam.SetCameraTarget(MainMenuStates1.DetailMod);
        EventManager.SettingsChanged();
        Assert.True(Renders());
    }

    [Fact]
    public void GarageCameraFallsBackToColourAndKeepsPoseIfUnlisted()
    {
        Garage();
        var color = cam.modCameraTransformDict[Mods.Color];
        // Camber has no mark, so the Color mark is used and touch rotation is off.
        cam.SetCameraTarget(Mods.Camber);
        At(cam.carFocusPoint, color, true, false);
        cam.SetCameraTarget(Mods.Suspension);
        cam.SetCameraTarget(MainMenuStates1.DetailMod);
        At(cam.carFocusPoint, color, false, false);
    }

    [Fact]
    public void DragTurnsPivotWithinTiltLimitsThenSlowsDown()
    {
        Garage();
        var drag = new PointerEventData(null) { delta = new Vector2(10, 20) };
        Func<float> turned = () => { float yaw = cam.transform.eulerAngles.y; Frames(1f); return cam.transform.eulerAngles.y - yaw; };
        touch.OnBeginDrag(drag);
        touch.OnDrag(drag);
        Assert.False(cam.IsDollyEnabled);
        float dragging = turned();
        Assert.InRange(dragging, 10f, 30f);
        Frames(3f);
        // 340 is -20° in the 0 to 360 range of eulerAngles, where the drag holds the pitch.
        Assert.InRange(cam.transform.eulerAngles.x, 339.9f, 341f);
        touch.OnEndDrag(drag);
        Frames(2f);
        // After the drag ends the pivot keeps turning, but at under a third of the drag speed.
        Assert.InRange(turned(), 0.01f, dragging / 3);
    }

    static ModButton ModButton(LockStatus status, int price)
    {
        var go = Off("Mod");
        go.transform.parent = new GameObject("Row").transform;
        var button = go.AddComponent<ModificationButton>();
        var panel = BootScene.Child(go, "Price");
        (button.toggle, button.pricePanel, button.priceText, button.currencyIcon) = (go.GetComponent<Toggle>(), panel.transform, Add<Text>(panel, "Text"), Add<Image>(panel, "Icon"));
        go.SetActive(true);
        // The price doubles as the id; prices under 10 are paid in videos, and price 7 gets one
        // view saved first.
        var mod = new CarModification { price = price, currency = price < 10 ? CurrencyInGame1.Video : 0, IDAndSatatus = new IDAndStatusJson { id = price, status = status } };
        if (price == 7) mod.SaveAsOneRewardedWatched();
        button.Init(mod);
        return button;
    }

    static string Price(ModButton b) => b.pricePanel.gameObject.activeSelf ? Shows(b) + (b.priceText.color == Color.red ? " red" : "") : "hidden";

    [Fact]
    public void ModButtonShowsPriceFillsBasketAndRechecksOnPurchase()
    {
        Boot();
        GameProgress.instance.AllData.money = 1000;
        var button = ModButton(Unlocked, 800);
        Assert.Equal("800, Coin", Price(button));
        var basket = "";
        Action<Modification, LockStatus> onBasket = (m, s) => basket = m.price + " " + s;
        EventManager.OnItemAddedIntoBasket += onBasket;
        button.toggle.isOn = true;
        EventManager.OnItemAddedIntoBasket -= onBasket;
        Assert.Equal("800 Unlocked", basket);
        GameProgress.instance.AllData.money = 500;
        EventManager.ItemPurchased(button.GetModification());
        // The purchase event makes the button recheck money: 800 now exceeds 500, so the price
        // turns red.
        Assert.Equal("800, Coin red", Price(button));
    }

    [Fact]
    public void LockStatusAndCurrencyDecidePricePanel()
    {
        Boot();
        GameProgress.instance.AllData.money = 100;
        var cases = new[] { (Locked, 50), (Locked, 800), (Purchased, 900), (Unlocked, 7), (Unlocked, 3) };
        // With 100 money, Locked at 50 and Purchased hide the price, Locked at 800 shows red, and
        // video mods show views done over needed, the saved view counting as 1 of 5.
        Assert.Equal("hidden|800, Coin red|hidden|1 / 5, Video|0 / 2, Video", string.Join("|", cases.Select(c => Price(ModButton(c.Item1, c.Item2)))));
    }
}

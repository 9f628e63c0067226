/*
 * Tests that drive the race scripts frame by frame and check what the player sees: input held
 * until the start, the wrong-way sign, recovery from water, mobile control rigs, road material
 * quality, river scrolling and the engine preview. Run moves the shared PlayerLoop forward in 1/32
 * s frames. Make fills in a component's fields while its object is inactive. Setting stores a
 * PlayerPrefs value and then broadcasts the settings change, which is how the rig and road tests
 * switch options on live objects.
 */
using System;
using System.Linq;
using EVP;
using UnityEngine;
using Xunit;
using static BootScene;
using static UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager;

public class RaceTests : HostTest
{
    /// <summary>
    /// The frame count is truncated, so 1.9 s gives 60 frames (60.8 rounded down) while 0.125 s
    /// gives exactly 4, and assertions land on frame boundaries.
    /// </summary>
    static void Run(float seconds)
    {
        for (int i = (int)(seconds * 32); i > 0; i--) PlayerLoop.Frame(1 / 32f);
    }

    // Inspector fields are set before Awake/OnEnable.
    static T Make<T>(string name, Action<T> inspector) where T : Component
    {
        var go = new GameObject(name);
        go.SetActive(false);
        var c = go.AddComponent<T>();
        inspector(c);
        go.SetActive(true);
        return c;
    }

    [Fact]
    public void CarWaitsForRaceIsWarnedAndRecoversFromWater()
    {
        // The test wires no references from the car to this UI; it builds the Canvas 2D / Main
        // Panel hierarchy and reads only the Wrong Way sign's alpha.
        var panel = Child(new GameObject("Canvas 2D"), "Main Panel");
        Child(panel, "Recover Car").AddComponent<RecoverCar>();
        var sign = Child(panel, "Wrong Way").AddComponent<CanvasGroup>();
        var car = new GameObject("Car");
        var start = car.transform.position = new Vector3(5, 0, 9);
        var controller = car.AddComponent<VehicleController>();
        var input = car.AddComponent<VehicleStandardInput>();
        input.target = controller;
        var body = car.AddComponent<Rigidbody>();
        car.AddComponent<VehicleLoadEvent>();
        var wrongWay = car.AddComponent<WrongWayScript>();
        var cam = new GameObject("Camera").AddComponent<VehicleCameraController>();
        var water = Make<WaterCollider>("Water", w => w.cameraController = cam.gameObject);
        int wet = 0, crashed = 0;
        EventManager.OnCarInWater += () => wet++;
        EventManager.OnCarCrashed += () => crashed++;

        // One frame before the race the standard input has already dropped its controller, and
        // RaceStarted hands the controller back.
        Run(1 / 32f);
        Assert.Null(input.target);
        EventManager.RaceStarted();
        Assert.Same(controller, input.target);

        // Checkpoint 2 and then 1 is going backwards, which raises the sign: fully shown 1.9 s (60
        // frames) later and faded to at most 0.05 another 0.5 s (16 frames) on.
        wrongWay.CheckForWrongWay(2);
        wrongWay.CheckForWrongWay(1);
        Run(1.9f);
        Assert.Equal(1f, sign.alpha);
        Run(0.5f);
        Assert.InRange(sign.alpha, 0f, 0.05f);

        // The car is moved, turned and set spinning, and time is halved, so the recovery below has
        // to restore each of these.
        car.transform.position = new Vector3(40, -3, 2);
        car.transform.rotation = Quaternion.Euler(0, 90, 0);
        body.velocity = body.angularVelocity = Vector3.one;
        Time.timeScale = 0.5f;
        water.SendMessage("OnTriggerEnter", Child(car, "Body").AddComponent<Collider>());
        // Entering the water switches the camera to LookAt and raises OnCarInWater at once, but
        // the crash event waits.
        Assert.Equal((VehicleCameraController.Mode.LookAt, 1, 0), (cam.mode, wet, crashed));
        // 1.4 s is 44 frames with no crash yet; four more frames, 48 in all, raise OnCarCrashed,
        // bring back SmoothFollow and reset the car to its start position with identity rotation
        // and no velocity.
        Run(1.4f);
        Assert.Equal(0, crashed);
        Run(0.125f);
        Assert.Equal((VehicleCameraController.Mode.SmoothFollow, 1, 1), (cam.mode, wet, crashed));
        Assert.Equal((start, Quaternion.identity, Vector3.zero, Vector3.zero), (car.transform.position, car.transform.rotation, body.velocity, body.angularVelocity));
    }

    [Fact]
    public void WrongWayOnlyGoingBackAndEachCheckpointRestartsIt()
    {
        var sign = new GameObject("Wrong Way").AddComponent<CanvasGroup>();
        var script = new GameObject("Car").AddComponent<WrongWayScript>();
        // Checkpoint 0, then 2, then 2 again never counts as going back, so the sign stays hidden.
        foreach (int checkpoint in new[] { 0, 2, 2 }) script.CheckForWrongWay(checkpoint);
        Assert.Equal(0f, sign.alpha);

        // The sign shows only 1.5 s after the second backward step, so that step restarted the
        // wait; counted from the first step, 3 s would be past the fade seen in the first test.
        script.CheckForWrongWay(1);
        Run(1.5f);
        script.CheckForWrongWay(0);
        Run(1.5f);
        Assert.Equal(1f, sign.alpha);
        // Moving forward to checkpoint 3 hides the sign at once, with no frame run.
        script.CheckForWrongWay(3);
        Assert.Equal(0f, sign.alpha);
    }

    static (float, float, float) Axes() => (GetAxis("Vertical"), GetAxis("Horizontal"), GetAxis("Jump"));

    static MobileControlManager Rigs() => Make<MobileControlManager>("Mobile Controls", m =>
    {
        m.tiltControl = new GameObject("Tilt");
        m.buttonControl = new GameObject("Buttons");
        m.steerControl = new GameObject("Steer");
    });

    static string Shown(MobileControlManager m) => string.Join(",", new[] { m.tiltControl, m.buttonControl, m.steerControl }.Where(g => g.activeSelf).Select(g => g.name));

    static void Setting(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        EventManager.SettingsChanged();
    }

    [Fact]
    public void MobileControlsEaseTheAxesAndShowTheSavedRig()
    {
        var pedals = new GameObject("Pedals").AddComponent<GasAndSteerControl>();
        // At 8 units per second a full axis takes 1/8 s, so 0.125 s (4 frames) reaches 1, -1 and
        // 1.
        pedals.responseSpeed = 8;
        void Press(float gas, float steer, float brake) { pedals.Gas(gas); pedals.Steer(steer); pedals.HandBrake(brake); }
        Press(1, -1, 1);
        Run(0.125f);
        Assert.Equal((1f, -1f, 1f), Axes());
        Press(0, 0, 0);
        // Two frames after release, gas and steer have eased by 8 × 2/32 = 0.5, while the
        // handbrake drops to 0 at once.
        Run(2 / 32f);
        Assert.Equal((0.5f, -0.5f, 0f), Axes());
        Run(0.125f);
        Assert.Equal((0f, 0f, 0f), Axes());

        // The value is saved before the manager exists, so its first enable already shows the tilt
        // rig for 1; a value of 2 shows steer.
        PlayerPrefs.SetInt("CarControl", 1);
        var rigs = Rigs();
        Assert.Equal("Tilt", Shown(rigs));
        Setting("CarControl", 2);
        Assert.Equal("Steer", Shown(rigs));
    }

    [Fact]
    public void RigFallsBackToButtonsAndCatchesUpOnEnable()
    {
        // With no CarControl saved, the buttons rig shows, and an unknown value such as 7 falls
        // back to it as well.
        var rigs = Rigs();
        Assert.Equal("Buttons", Shown(rigs));
        Setting("CarControl", 2);
        Setting("CarControl", 7);
        Assert.Equal("Buttons", Shown(rigs));

        // A disabled manager ignores the change, and when it is enabled again it catches up with
        // the saved value.
        rigs.enabled = false;
        Setting("CarControl", 1);
        Assert.Equal("Buttons", Shown(rigs));
        rigs.enabled = true;
        Assert.Equal("Tilt", Shown(rigs));
    }

    static Material Mat(string name) => new Material { name = name };
    static readonly Material High = Mat("High"), Low = Mat("Low"), Line = Mat("Line");

    static Transform Road(DeviceScore tier)
    {
        if (!GameSettingsManager.Instance) new GameObject("Settings").AddComponent<GameSettingsManager>();
        GameSettingsManager.Instance.DeviceTier = tier;
        return Make<RoadMaterialChanger>("Roads", r =>
        {
            // The mask covers layer 10 only, and only the Road child is put on it, so Kerb keeps
            // High; Line has no mapping and never changes.
            r.layer = 1 << 10;
            r.hiLowMatDict = new RoadMaterialChanger.HiLowMatDict { { High, Low } };
            foreach (var name in new[] { "Road", "Kerb" })
                Child(r.gameObject, name).AddComponent<MeshRenderer>().sharedMaterials = new[] { High, Line };
            r.transform.Find("Road").gameObject.layer = 10;
        }).transform;
    }

    static string Mats(Transform roads) => string.Join(",", roads.GetComponentsInChildren<MeshRenderer>().SelectMany(r => r.sharedMaterials).Select(m => m.name));

    [Fact]
    public void RoadQualityFollowsSettingAndRiverScrolls()
    {
        // On a high-tier device quality 0 turns Road's High into Low, and switching to 1 brings
        // High back.
        PlayerPrefs.SetInt("QualitySetting", 0);
        var roads = Road(DeviceScore.high);
        Assert.Equal("Low,Line,High,Line", Mats(roads));
        Setting("QualitySetting", 1);
        Assert.Equal("High,Line,High,Line", Mats(roads));

        var river = new GameObject("River").AddComponent<MeshRenderer>();
        river.sharedMaterial = High;
        river.gameObject.AddComponent<RiverAnimate>();
        // 64 frames shift the texture by 0.1 along x, which is 0.05 per second, and leave y
        // unchanged.
        Run(2f);
        Assert.Equal(new Vector2(0.1f, 0f), river.material.mainTextureOffset);
    }

    [Fact]
    public void RoadsBelowMidTierStayLow()
    {
        // A low tier keeps Low even at quality 1; the mid-tier road is built while 1 is saved,
        // starts High and follows the switch back to 0.
        var low = Road(DeviceScore.low);
        Setting("QualitySetting", 1);
        Assert.Equal("Low,Line,High,Line", Mats(low));
        var mid = Road(DeviceScore.mid);
        Assert.Equal("High,Line,High,Line", Mats(mid));
        Setting("QualitySetting", 0);
        Assert.Equal("Low,Line,High,Line", Mats(mid));
    }

    [Fact]
    public void EnginePreviewSmoothsAndRestartsFromRest()
    {
        var engine = new GameObject("Engine Preview").AddComponent<EnginePreviewer>();
        engine.simpleEngineModel = true;
        engine.targetRpm = 3000;
        engine.loadSmooth = 0.01f;
        float Field(string name) => (float)GetField(engine, name);

        // With a target of 3000, the values 300 after one frame and 570 after two fit each frame
        // closing a tenth of the remaining gap (300 + 0.1 × 2700).
        Run(2 / 32f);
        Assert.Contains("Stop Engine", GUILayout.shown);
        Assert.Equal(570f, Field("currentRpm"), 3);
        Assert.Equal(0.2651f, Field("currentload"), 4);

        SetField(engine, "isPlaying", false);
        Run(1 / 32f);
        Assert.Contains("Start Engine", GUILayout.shown);
        // Setting the flag again restarts the engine from rest, so one frame gives 300 again
        // instead of going on from 570.
        SetField(engine, "isPlaying", true);
        Run(1 / 32f);
        Assert.Equal(300f, Field("currentRpm"), 3);

        var volume = new VolumeConverter();
        // 20·log10(0.5) ≈ -6.0206 dB; a zero amplitude gives the -144 dB floor, and the inverse
        // maps the value back to 0.5.
        Assert.Equal(-6.0206f, volume.LinearToDecibel(0.5f), 3);
        Assert.Equal(-144f, volume.LinearToDecibel(0f));
        Assert.Equal(0.5f, volume.DecibelToLinear(-6.0206f), 4);
    }
}

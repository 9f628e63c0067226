// Does Unity's part: builds the boot scene from the game's classes, runs frames and plays a few taps.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class BootScene
{
    /// <summary>
    /// Seconds given to each frame: 1/30 ≈ 0.0333, so a 10 s budget in RunUntilMainMenu allows
    /// about 300 frames.
    /// </summary>
    public const float FrameTime = 1f / 30f;

    /// <summary>
    /// The boot scene's root, as the scene file would hold it: the managers with their inspector
    /// data, and the popup panel.
    /// </summary>
    public static GameObject Build()
    {
        // Every manager sits on this one object. AddComponent on an active object runs Awake at
        // once, so each static instance is set as its component is added, before any Start runs.
        var root = new GameObject("Managers");
        var database = root.AddComponent<Database>();
        // Tracks are added with ids 1, 2 and 3 in list order. A fresh save unlocks only the first
        // one listed (id 1) and selects it.
        AddTrack(database, 1, TrackName.American_GP, WorldName.NewYork, RaceType.CLASSIC);
        AddTrack(database, 2, TrackName.City_Circuit, WorldName.London, RaceType.CLASSIC);
        // This has the same name and world as id 2, but the FREE race type makes it a separate
        // entry with its own id.
        AddTrack(database, 3, TrackName.City_Circuit, WorldName.London, RaceType.FREE);
        // Car ids need not follow on from each other. A fresh save gets cars 0, 1 and 9, with car
        // 0 unlocked and selected.
        foreach (int id in new[] { 0, 1, 9 })
            database.allCars.Add(new CarProperties { id = id });

        var constants = root.AddComponent<GameConstants>();
        // The _name and info values are localization keys. Each race type the menu shows needs an
        // entry here.
        constants.raceTypeDict[RaceType.CLASSIC] = new GameConstants.RaceTypeInfo { _name = "CLASSIC", info = "CLASSIC_INFO", icon = new Sprite { name = "Classic" }, endGameReward = RewardTypes.Money };
        constants.raceTypeDict[RaceType.FREE] = new GameConstants.RaceTypeInfo { _name = "FREE", info = "FREE_INFO", icon = new Sprite { name = "Free" }, endGameReward = RewardTypes.Money };
        // PopUpRewardMessage looks up this entry's _name for its header, so a money reward popup
        // needs it.
        constants.rewardTypeDict[RewardTypes.Money] = new GameConstants.RewardTypeInfo { _name = "MONEY", bigImage = new Sprite { name = "Money" } };
        constants.currencyIconDict[CurrencyInGame1.Money] = new Sprite { name = "Coin" };
        constants.currencyIconDict[CurrencyInGame1.Video] = new Sprite { name = "Video" };

        var audio = root.AddComponent<AudioManager>();
        // Main reads back the clip left on this source to see the last sound played.
        audio.audioSource = root.AddComponent<AudioSource>();
        audio.buttonSFX = new AudioClip { name = "Button" };
        audio.claimButtonSFX = new AudioClip { name = "Claim" };

        var popUps = root.AddComponent<PopUpManager>();
        // The panel is a child and not the root, so hiding it leaves PopUpManager enabled and
        // listening for popups.
        popUps.panel = Child(root, "PopUp");
        popUps.headerText = Child(popUps.panel, "Header").AddComponent<Text>();
        popUps.messageText = Child(popUps.panel, "Message").AddComponent<Text>();
        popUps.saveChoicePanel = Child(popUps.panel, "Save Choice");
        // It stays hidden until ShowPopUp activates it.
        popUps.panel.SetActive(false);

        root.AddComponent<GameSettingsManager>();
        root.AddComponent<GameProgress>();
        root.AddComponent<GameManager>();
        root.AddComponent<GooglePlayServices>();
        return root;
    }

    /// <summary>
    /// Returns a new active object under parent. It is active in the hierarchy only while every
    /// ancestor is active.
    /// </summary>
    public static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    /// <summary>
    /// Runs frames until the main menu scene is open or the time is up; true if it opened.
    /// </summary>
    public static bool RunUntilMainMenu(float seconds)
    {
        // The scene name is checked before each frame, so the loop stops on the first check after
        // the switch. With no switch it runs until t reaches seconds.
        for (float t = 0; t < seconds && SceneManager.GetActiveScene().name != "MainMenu"; t += FrameTime)
            PlayerLoop.Frame(FrameTime);
        // The name is checked again here, so a switch on the very last frame still counts as
        // opened.
        return SceneManager.GetActiveScene().name == "MainMenu";
    }

    /// <summary>
    /// The inspector's part: serialized private fields are set as the scene file would.
    /// </summary>
    public static void SetField(object target, string name, object value)
    {
        // The field must be declared on the runtime type or be public; a private field of a base
        // class is not found. A missing name gives null from GetField, and SetValue then throws
        // NullReferenceException.
        target.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).SetValue(target, value);
    }

    public static object GetField(object target, string name)
    {
        return target.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(target);
    }

    /// <summary>
    /// Tracks are appended in call order, and that order decides which track a fresh save unlocks.
    /// jsonProperties already exists from Track's initializer, so only its id is set.
    /// </summary>
    static void AddTrack(Database database, int id, TrackName name, WorldName world, RaceType raceType)
    {
        var track = ScriptableObject.CreateInstance<Track_SO>();
        track.track = new Track { trackName = name, worldName = world, raceType = raceType };
        track.track.jsonProperties.id = id;
        database.allTracks.Add(track);
    }
}

public static class Program
{
    public static void Main()
    {
        Console.WriteLine("Boot scene: no account on the device.");
        // The root is not kept; later code reaches the managers through their static instances.
        BootScene.Build();
        bool opened = BootScene.RunUntilMainMenu(10f);
        // Time.time sums the frame times, so it shows how long start-up took. The tracks count is
        // the number of entries that were loaded or newly created.
        Console.WriteLine($"After {Time.time:F1} s: scene '{SceneManager.GetActiveScene().name}' (opened: {opened}), money {GameProgress.instance.AllData.money}, tracks {GameProgress.instance.AllData.tracks.Count}");

        Console.WriteLine("Tap: watch a video for cash; the ad network reports it finished.");
        RewardedAdsForCash.Instance.WatchVideo();
        AdVideoCallBack.Instance.VideoFinished();
        // Prints the popup texts and the last clip assigned, to show what the reward flow left
        // behind.
        Console.WriteLine($"  money {GameProgress.instance.AllData.money}, popup '{PopUpManager.Instance.headerText.text}: {PopUpManager.Instance.messageText.text}', sound '{AudioManager.instance.audioSource.clip.name}'");

        Console.WriteLine("Tap: the Classic race-mode button opens its track list.");
        var menu = new GameObject("Main Menu");
        var lists = BootScene.Child(menu, "Track List").AddComponent<TrackListManager>();
        foreach (WorldName world in Enum.GetValues(typeof(WorldName)))
        {
            var container = BootScene.Child(lists.gameObject, world.ToString()).AddComponent<WorldContainer>();
            container.worldName = world;
            // Creates "Track i" with a "Text" child that holds the Text. It then climbs back to
            // "Track i" through transform.parent and adds the TrackButton there, so
            // GetComponentInChildren on the button finds the Text.
            for (int i = 0; i < 2; i++)
                BootScene.Child(BootScene.Child(container.gameObject, "Track " + i), "Text").AddComponent<Text>().transform.parent.gameObject.AddComponent<TrackButton>();
        }
        var modeButton = BootScene.Child(menu, "Classic");
        var manager = AddModeButton(modeButton);
        // The list is inactive while the mode button opens it and is reactivated afterwards.
        // GetComponentsInChildren skips inactive objects, so the loop below finds no buttons
        // unless the list is active.
        lists.gameObject.SetActive(false);
        manager.OpenTrackListPanel();
        lists.gameObject.SetActive(true);
        // Each button's parent is its WorldContainer, so every line shows the world name next to
        // the track text.
        foreach (var button in lists.GetComponentsInChildren<TrackButton>())
            Console.WriteLine($"  {button.transform.parent.name}: {button.GetComponentInChildren<Text>().text}");

        Console.WriteLine("Tap: leaderboard while not signed in.");
        GooglePlayServices.Instance.ShowLeaderBoard();
        // Prints "none" when shownUI is still null.
        Console.WriteLine($"  platform UI shown: {Social.shownUI ?? "none"}");
    }

    static GameTypeButtonManager AddModeButton(GameObject button)
    {
        var prize = BootScene.Child(button, "Prize Panel");
        // The button is made inactive before AddComponent, so the manager's Awake and OnEnable
        // wait for the reactivation below, after all its private fields are set.
        button.SetActive(false);
        var manager = button.AddComponent<GameTypeButtonManager>();
        // Each name must match one of the manager's fields exactly, or SetField throws.
        BootScene.SetField(manager, "gameTypeNameText", BootScene.Child(button, "Name").AddComponent<Text>());
        BootScene.SetField(manager, "gameTypeInfoText", BootScene.Child(button, "Info").AddComponent<Text>());
        BootScene.SetField(manager, "gameTypeIcon", BootScene.Child(button, "Icon").AddComponent<Image>());
        BootScene.SetField(manager, "priceNameText", BootScene.Child(prize, "Name").AddComponent<Text>());
        BootScene.SetField(manager, "prizeIcon", BootScene.Child(prize, "Icon").AddComponent<Image>());
        button.SetActive(true);
        // Reads the texts back after activation, so they hold whatever the manager's Awake and
        // OnEnable left in them.
        Console.WriteLine($"  button shows '{((Text)BootScene.GetField(manager, "gameTypeNameText")).text}', prize '{((Text)BootScene.GetField(manager, "priceNameText")).text}'");
        return manager;
    }
}

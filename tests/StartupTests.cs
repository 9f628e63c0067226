/*
 * Tests that build BootScene, run frames and check which scene opens, what the local save holds
 * and what lands in the cloud slot AutoSave. Sign-in is faked through Social.deviceAccount. The
 * cloud slot holds AllCloudSaveData turned into bytes and LZMA-compressed, so WriteCloud and Cloud
 * apply the same two steps in opposite order. PlayerLoop.Reset between boots restarts the game,
 * and the asserts show local progress and the cloud slot carrying over.
 */
using System;
using SevenZip.Compression.LZMA;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartupTests : HostTest
{
    static void SignIn()
    {
        Social.deviceAccount = "player-1";
        // The authentication callback is ignored; only the signed-in state matters to the boot.
        Social.localUser.Authenticate(success => { });
    }

    static AllCloudSaveData Cloud()
    {
        var save = AllCloudSaveData.FromBytes(SevenZipHelper.Decompress(SavedGames.Read("AutoSave")));
        Assert.NotNull(save.AllData);
        return save;
    }

    static void WriteCloud(string version, int money, DateTime savedAt)
    {
        // Selections, a best score and the save time are set so the test can see each one carried
        // into the local save.
        var data = new AllData { version = version, money = money, SelectedCarID = 9, SelectedTrackID = 2, SelectedPilotID = 4, MLoadedTime = savedAt };
        data.tracks.Add(new TrackSaveData { id = 2, status = LockStatus.Unlocked, bestScore = 800 });
        var save = new AllCloudSaveData { AllData = data, AllCareerData = new AllCareerData(), freeRewardsInt = new[] { 1, 0 } };
        SavedGames.Write("AutoSave", SevenZipHelper.Compress(save.ToBytes()));
    }

    static AllData Local()
    {
        return SaveManager.GetAllJson();
    }

    [Fact]
    public void WithoutAccountTheLocalSaveIsWrittenAndTheMenuOpensAfterFiveSeconds()
    {
        BootScene.Build();
        // Without an account nothing is loaded at 4.5 s, and the main menu opens within the next
        // second, about five seconds in all.
        Frames(4.5f);
        Assert.Equal("", SceneManager.GetActiveScene().name);

        Assert.True(BootScene.RunUntilMainMenu(1f));
        Assert.Equal(3, Local().tracks.Count);
        Assert.Equal(3, Local().cars.Count);
        Assert.NotNull(SaveManager.GetAllCareerDataJson());
        DateTime.Parse(SaveManager.GetLastSaveTime());
        Assert.Equal(1, PlayerPrefs.GetInt("FirstRun"));
        Assert.Null(SavedGames.Read("AutoSave"));
    }

    [Fact]
    public void SignedInPlayerWithoutCloudSaveSeedsTheCloudWithTheLocalProgress()
    {
        Social.deviceAccount = "player-1";
        BootScene.Build();
        // When signed in, the menu is up within one second and the cloud is seeded with the
        // default local progress.
        Frames(1f);

        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Equal("player-1", GooglePlayServices.Instance.playerId);
        Assert.Equal(3, Cloud().AllData.tracks.Count);
        Assert.Equal("1.0.0", Cloud().AllData.version);

        // The seeded save is read back on the next start; the local progress is not lost to it.
        GameProgress.instance.MoneyChange(1750, CurrencyInGame1.Money, CurrencySource.FreeRewards);
        PlayerLoop.Reset();
        BootScene.Build();
        Frames(1f);
        // Either outcome is accepted on the second start, but money earned after seeding must
        // remain in the local save.
        Assert.True(SceneManager.GetActiveScene().name == "MainMenu" || PopUpManager.Instance.saveChoicePanel.activeSelf);
        Assert.Equal(1750, Local().money);
    }

    [Fact]
    public void CloudSaveDecidesFirstRunThenAskOnConflictOrChoice()
    {
        SignIn();
        // A same-version cloud save from now is taken without asking: FirstRun stays 0, money,
        // selections and best score come from the cloud, and the cloud is left as it was.
        WriteCloud("1.0.0", 4200, DateTime.Now);
        BootScene.Build();
        Frames(1f);

        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Equal(0, PlayerPrefs.GetInt("FirstRun"));
        AllData local = Local();
        Assert.Equal(4200, local.money);
        Assert.Equal(new[] { 9, 2, 4 }, new[] { local.SelectedCarID, local.SelectedTrackID, local.SelectedPilotID });
        Assert.Equal(800, local.tracks.Find(t => t.id == 2).bestScore);
        Assert.Equal(4200, Cloud().AllData.money);

        // A save from a newer version of the game: the player is told to update, no menu.
        PlayerLoop.Reset();
        WriteCloud("1.1.0", 10, DateTime.Now);
        BootScene.Build();
        Frames(6f);
        Assert.Equal("", SceneManager.GetActiveScene().name);
        Assert.Equal("Oops!: Your cloud save comes from a newer version. Please update your game.", PopUpText());

        // Same player, other minute: both times are offered; the cloud one is taken on request.
        PlayerLoop.Reset();
        // With the saves an hour apart, the choice panel lists both times, and CloudButton copies
        // the cloud money 77 into the local save before opening the menu.
        DateTime earlier = DateTime.Now.AddHours(-1);
        WriteCloud("1.0.0", 77, earlier);
        BootScene.Build();
        Frames(1f);
        Assert.Equal("", SceneManager.GetActiveScene().name);
        Assert.True(PopUpManager.Instance.saveChoicePanel.activeSelf);
        Assert.Contains(earlier.ToString(), PopUpManager.Instance.messageText.text);
        Assert.Contains(SaveManager.GetLastSaveTime(), PopUpManager.Instance.messageText.text);
        PopUpManager.Instance.CloudButton();
        Assert.Equal(77, Local().money);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);

        // ...or the local one is written over the cloud.
        PlayerLoop.Reset();
        WriteCloud("1.0.0", 5, earlier);
        BootScene.Build();
        Frames(1f);
        // LocalButton writes the local 77 over the cloud's 5.
        PopUpManager.Instance.LocalButton();
        Assert.Equal(77, Cloud().AllData.money);
        Assert.Equal(77, Local().money);
    }

    [Fact]
    public void PlatformScreensOpenOnlyWhenSignedInAndScreenshotIsAFifthPerSide()
    {
        Boot();
        GooglePlayServices.Instance.ShowLeaderBoard();
        GooglePlayServices.Instance.ShowAchievements();
        Assert.Null(Social.shownUI);

        SignIn();
        GooglePlayServices.Instance.ShowLeaderBoard();
        Assert.Equal("leaderboard", Social.shownUI);
        GooglePlayServices.Instance.ShowAchievements();
        Assert.Equal("achievements", Social.shownUI);

        Screen.width = 1280;
        Screen.height = 720;
        GooglePlayServices.Instance.CaptureScreenshot();
        var image = (Texture2D)BootScene.GetField(GooglePlayServices.Instance, "mScreenImage");
        // 1280 × 720 divided by 5 on each side gives the 256 × 144 capture.
        Assert.Equal(new[] { 256, 144 }, new[] { image.width, image.height });
    }
}

/*
 * Links saved progress to the platform's Social user and a cloud save slot. Awake starts
 * WaitForAuth, which polls until local jobs are flagged done and the user is authenticated, then
 * reads the AutoSave slot and hands the bytes to ProcessCloudData. On timeout it saves locally and
 * opens the main menu instead. ProcessCloudData seeds the cloud from local data, copies cloud into
 * local, stops on a newer cloud version, asks the player to pick a save, or just opens the menu.
 * cloudProgress is the state shared by the load, merge and LZMA-compressed save paths.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SocialPlatforms;
using System.Collections.Generic;
using System;
using UnityEngine.SceneManagement;
using SevenZip.Compression.LZMA;
using TinyLocalization;
using System.Linq;

public class GooglePlayServices : MonoBehaviour {

    /// <summary>
    /// Working copy of the cloud save. It is replaced by a local snapshot before every write and by
    /// decoded cloud bytes on load, and MergeWithCloud reads it.
    /// </summary>
    private AllCloudSaveData cloudProgress;
    private bool mSaving;
    /// <summary>
    /// Gate for WaitForAuth. This class never sets it to true, so loading from the cloud depends on
    /// other code setting it within the timeout.
    /// </summary>
    public bool isLocalJobsAreDone = false;
    bool isServerSideJobsAreDone;
    /// <summary>
    /// Set in Awake and cleared by the first LoadMainMenu, so GameManager.FirstStart runs once
    /// until something sets it again.
    /// </summary>
    public bool isFirstStart = false;
    public string playerId = string.Empty;

    public static GooglePlayServices Instance { get { return instance; } }
    public AllCloudSaveData CloudProgress { get { return cloudProgress; } }

    /// <summary>
    /// The same slot name is written by AutoSave and read by WaitForAuth.
    /// </summary>
    private string mAutoSaveName = "AutoSave";
    Texture2D mScreenImage;
    bool savedGameStatusFailureFlag = false;

    static GooglePlayServices instance;

    void Awake()
    {

        // Only the first instance becomes the static Instance. A later one still runs its own
        // Awake and its own auth wait.
        if (instance == null)
            instance = this;

        isFirstStart = true;
        cloudProgress = new AllCloudSaveData();

        // Gives authentication and local setup five seconds before falling back to the
        // unauthenticated path.
        this.StartCoroutine(WaitForAuth(5.0f));
    }
	// Use this for initialization
	void Start () {
        // playerId stays empty when authentication fails, and CheckIfPlayerIdsSame compares
        // against it.
        Social.localUser.Authenticate(success =>
        {
            if (success)
                playerId = Social.localUser.id;
        });
    }

    public void ShowLeaderBoard() {
        // Unlike ShowAchievements, the leaderboard opens only for an authenticated user.
        if (isAuth())
            Social.ShowLeaderboardUI();

    }

    // Displays game achievements UI
    public void ShowAchievements() {

        Social.ShowAchievementsUI();

    }

    public void AutoSave() {

        SaveToCloud(mAutoSaveName);

    }

    IEnumerator WaitForAuth(float waitTimeUntilTimeout)
    {

        float startTime = Time.time;
        float waitFactor = 0.0f;

        // waitFactor is elapsed time over the timeout. With 5 seconds, the loop gives up once
        // about 4.95 seconds have passed.
        while (waitFactor < 0.99f)
        {
            // Wait for authentication
            TDebug.Log("isLocalJobsAreDone :" + isLocalJobsAreDone.ToString());
            TDebug.Log("isAuth() :" + isAuth().ToString());
            float elapsedTime = Time.time - startTime;
            waitFactor = elapsedTime / waitTimeUntilTimeout;
            if (!isLocalJobsAreDone || !isAuth())
            {
                // Both conditions are rechecked once per physics step.
                yield return new WaitForFixedUpdate();
            }
            else
            {
                Debug.Log("LoadFromCloud(mAutoSaveName); " + mAutoSaveName);
                LoadFromCloud(mAutoSaveName);
                yield break;
            }
        }
        // Reached only on timeout. Local data is saved and the menu opens without any cloud data.
        OpenWithUNAuthenticatedUser();
        yield return null;
    }

    /// <summary>
    /// Unconditionally and immediately writes the local data to the cloud.
    /// </summary>
    public void OverrideLocalToCloud() {
        // Replacing cloudProgress with the local snapshot first makes the merge copy local data
        // onto itself, then save it to both stores and open the menu.
        CreateCloudProgressFromLocalProgress();
        MergeWithCloud();

    }

    /// <summary>
    /// Unconditionally and immediately writes the Cloud data to the local.
    /// </summary>
    public void OverrideCloudToLocal() {
        // Uses whatever cloudProgress holds, which is the decoded cloud save when ProcessCloudData
        // calls it.
        MergeWithCloud();
    }

    private void OpenWithUNAuthenticatedUser() {
        GameProgress.instance.SaveAllData();
        GameProgress.instance.SaveAllCareerData();
        GameProgress.instance.SaveAllToCloud();
        LoadMainMenu();
    }

    public void ShowSavedGameTestUI() {

    }

    public void RevealAchievement() {

    }

    public void GoldSourceSinkEvent(int _value) {

    }

    public static bool isAuth() {
        return Social.localUser.authenticated;
    }

    public void MergeWithCloud() {

        // Cars, pilots and tracks are merged first, then career data. Season stars are
        // recalculated only after the career data is in place.
        GameProgress.instance.MergeSavedCarsWithNewMods(cloudProgress.AllData);
        GameProgress.instance.MergeSavedPilotsWithNewMods(cloudProgress.AllData);
        GameProgress.instance.MergeSavedTracksWithNewTracks(cloudProgress.AllData);

        GameProgress.instance.MergeSavedCareerDataWithNewData(cloudProgress.AllCareerData);
        GameProgress.instance.CalculateSeasonStars();

        GameProgress.instance.SetMoney(cloudProgress.AllData);

        GameProgress.instance.SetAds(cloudProgress.AllData.IsAdsRemoved);

        GameProgress.instance.AllData.mPlayingTime = cloudProgress.AllData.mPlayingTime;
        GameProgress.instance.AllData.MLoadedTime = cloudProgress.AllData.MLoadedTime;
        foreach (var x in cloudProgress.freeRewardsInt)
            Debug.Log("Cloud Arrayinin elemanı: " + x);

        GameProgress.instance.SetFreeRewardValues(cloudProgress.freeRewardsInt);

        // Selected ids and mod choices are applied after the merges above, so they index the
        // merged car and pilot lists.
        SetSelectedIdsFromCloud(cloudProgress.AllData);

        // Local data is written, then pushed to the cloud as well, and then the menu opens.
        GameProgress.instance.SaveAllData();
        GameProgress.instance.SaveAllCareerData();
        GameProgress.instance.SaveAllToCloud();
        LoadMainMenu();
    }


    public void SetSelectedIdsFromCloud(AllData cloudAllData)
    {
        GameProgress.instance.AllData.SelectedCarID = cloudAllData.SelectedCarID;
        Debug.Log("cloudAllData.SelectedPilotID :" + cloudAllData.SelectedPilotID);
        GameProgress.instance.AllData.SelectedTrackID = cloudAllData.SelectedTrackID;
        Debug.Log("cloudAllData.SelectedTrackID :" + cloudAllData.SelectedTrackID);
        GameProgress.instance.AllData.SelectedPilotID = cloudAllData.SelectedPilotID;
        Debug.Log("cloudAllData.SelectedPilotID :" + cloudAllData.SelectedPilotID);
        // Cars are walked by local position, but only up to the cloud count. Each cloud car is
        // then matched to a local car by id, so position only limits how many cars are copied.
        for (int i = 0; i < GameProgress.instance.AllData.cars.Count; i++)
        {
            var item = GameProgress.instance.AllData.cars[i];

            if (i <= cloudAllData.cars.Count() - 1)
            {
                var cloud_item = cloudAllData.cars[i];
                var cloud_item_id = cloud_item.IDAndStatusJson.id;
                var carIndex = GameProgress.instance.GetCarIndex(cloud_item_id);
                // Mods are copied by key position in the cloud car's dictionary, up to the smaller
                // of the two mod counts. The matched local car must already hold each of those
                // keys.
                for (int j = 0; j < item.mods.Keys.Count; j++)
                {
                    if (j <= cloud_item.mods.Count() - 1)
                    {
                        GameProgress.instance.AllData.cars[carIndex].mods[cloud_item.mods.Keys.ElementAt(j)].selectedModId
                        = cloud_item.mods[cloud_item.mods.Keys.ElementAt(j)].selectedModId;

                    }
                }
            }

        }

        // Pilots are paired purely by list position and looked up by the local pilot's mod keys.
        // The cloud list therefore needs at least as many pilots, each holding those keys.
        for (int i = 0; i < GameProgress.instance.AllData.pilots.Count; i++)
        {
            var Pilot_item = GameProgress.instance.AllData.pilots[i];
            var Pilot_Cloud_item = cloudAllData.pilots[i];
            for (int j = 0; j < Pilot_item.mods.Keys.Count; j++)
            {
                GameProgress.instance.AllData.pilots[i].mods[Pilot_item.mods.Keys.ElementAt(j)].selectedModId
                                    = Pilot_Cloud_item.mods[Pilot_item.mods.Keys.ElementAt(j)].selectedModId;
            }

        }
    }

    private void LoadFromCloud(string fileName)
    {
        ProcessCloudData(SavedGames.Read(fileName));
    }

    /// <summary>
    /// Only the first call after Awake reaches GameManager.FirstStart; later calls do nothing.
    /// </summary>
    void LoadMainMenu()
    {
        if (isFirstStart)
        {
            isFirstStart = false;
            GameManager.Instance.FirstStart();
        }


    }

    void CreateCloudProgressFromLocalProgress() {
        Debug.Log("No data saved to the cloud yet... CrateCloudProgressFromLocalProgress...");

        cloudProgress.AllData = SaveManager.GetAllJson();
        // The last save time is parsed from SaveManager's string. The snapshot's language is
        // always reset to en.
        cloudProgress.AllData.MLoadedTime = DateTime.Parse(SaveManager.GetLastSaveTime());
        cloudProgress.AllData.mPlayingTime = SaveManager.GetTotalPlayTime();
        cloudProgress.AllCareerData = SaveManager.GetAllCareerDataJson();
        cloudProgress.freeRewardsInt = SaveManager.GetFreeRewardArray();
        cloudProgress.SelectedLanguage = "en";

    }

    private void ProcessCloudData(byte[] cloudData) {


        // With no cloud data, the cloud is seeded from local progress, the first run ends and the
        // game starts.
        if (cloudData == null || cloudData.Length == 0) {
            CreateCloudProgressFromLocalProgress();
            GameProgress.instance.SaveAllToCloud();
            // FirstRun is cleared here too, so a later load will not take the branch where the
            // cloud overwrites local data.
            PlayerPrefs.SetInt("FirstRun", 0);
            Debug.Log("Here_a");
            LoadMainMenu();
            return;
        }

        byte[] decompressedData = SevenZipHelper.Decompress(cloudData);
        Debug.Log("decompressedData.length" + decompressedData.Length);

        cloudProgress = AllCloudSaveData.FromBytes(decompressedData);

        // On a run flagged FirstRun, the cloud save replaces local data outright, with no version
        // or time check.
        if (PlayerPrefs.GetInt("FirstRun") == 1) {
            Debug.Log("Here_b");
            PlayerPrefs.SetInt("FirstRun", 0);
            OverrideCloudToLocal();
            return;
        }

        // if PC version is bigger than mobile version, warn the player, mobile update required
        if (Tools.IsFirstVersionBiggerThanSecondVersion(cloudProgress.AllData.version, GameProgress.instance.AllData.version, '.')) {
            EventManager.ShowPopUp(PopUpType.ConflictMessage, new PopUpVersionConflict(LocalizationManager.Instance.GetLocalizedText("UPDATE_YOUR_GAME"), LocalizationManager.Instance.GetLocalizedText("OOPS")));
            // Returning here skips LoadMainMenu.
            return;
        }

        // Both times are cut to the minute. For example, 14:05:59 local and 14:05:02 cloud count
        // as equal, so no choice popup appears.
        DateTime localTime = new DateTime(DateTime.Parse(SaveManager.GetLastSaveTime()).Year,
                                            DateTime.Parse(SaveManager.GetLastSaveTime()).Month,
                                                DateTime.Parse(SaveManager.GetLastSaveTime()).Day,
                                                        DateTime.Parse(SaveManager.GetLastSaveTime()).Hour,
                                                                DateTime.Parse(SaveManager.GetLastSaveTime()).Minute,0);

        DateTime cloudTime = new DateTime(cloudProgress.AllData.MLoadedTime.Year,
                                            cloudProgress.AllData.MLoadedTime.Month,
                                                cloudProgress.AllData.MLoadedTime.Day,
                                                    cloudProgress.AllData.MLoadedTime.Hour,
                                                        cloudProgress.AllData.MLoadedTime.Minute, 0);

        // The player is asked to choose only when the player id check passes and the minute stamps
        // differ. Otherwise the menu opens and local data is left as is.
        if (CheckIfPlayerIdsSame() && DateTime.Compare(localTime, cloudTime) != 0) {
            Debug.Log("No data saved to the cloud yet...");
            EventManager.ShowPopUp(PopUpType.SelectSaveData, new PopUpSelectSaveDataMessage(SaveManager.GetLastSaveTime(), cloudProgress.AllData.MLoadedTime.ToString()));

        }
        else
        {
            Debug.Log("Merging with existing game progress.");
            LoadMainMenu();

        }
    }




    private bool CheckIfPlayerIdsSame() {
        // With no stored id the check passes, so the current user is treated as the same player.
        if (SaveManager.HasPlayerId()) {
            if (SaveManager.GetPlayerId() != playerId)
                return false;
            else
                return true;
        }

        return true;

    }
    // Captures a screenshot for attachment to the game state
    public void CaptureScreenshot() {
        // The kept image is a fifth per side, so 1920x1080 becomes 384x216.
        mScreenImage = new Texture2D(Screen.width, Screen.height);
        mScreenImage.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);

        // Scale the screenshot down to a more reasonable size, keeping every fifth pixel
        Texture2D fullImage = mScreenImage;
        // Integer division drops up to four trailing pixels per axis. Sampling at x*5 and y*5
        // always stays inside the full image.
        mScreenImage = new Texture2D(fullImage.width / 5, fullImage.height / 5);
        for (int y = 0; y < mScreenImage.height; y++)
            for (int x = 0; x < mScreenImage.width; x++)
                mScreenImage.SetPixel(x, y, fullImage.GetPixel(x * 5, y * 5));
        mScreenImage.Apply();

        Debug.Log("Captured screen: " + mScreenImage);
    }

    private void SaveToCloud(string filename) {
        // Nothing is written when the user is not authenticated, so AutoSave does nothing offline.
        if (!isAuth())
            return;
        CreateCloudProgressFromLocalProgress();
        // The bytes are compressed here and decompressed in ProcessCloudData before
        // AllCloudSaveData.FromBytes.
        SavedGames.Write(filename, SevenZipHelper.Compress(cloudProgress.ToBytes()));
    }

    public void SavedGameOpened() {

    }
    public void SavedGameWritten() {

    }
    public void SavedGameLoaded() {

    }
    public void SavedGameSelected() {

    }

    private void AllMetadatasAreFetched() {

    }

}

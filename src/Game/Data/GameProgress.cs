/*
 * Keeps the player's progress in memory between loads and saves. Start pulls AllData, career data
 * and the free-reward array from SaveManager; when no AllData exists, it builds one from the
 * Database lists, marks FirstRun and writes both saves. Money changes and SaveAllData write
 * AllData back through SaveManager, adding the real time elapsed to the play time. The Merge
 * methods fold saved data into the current data by id. CalculateSeasonStars refreshes season
 * totals and must run after a career merge to include the merged races.
 */
using System.Collections.Generic;
using System.Linq;
using TinyLocalization;
using UnityEngine;

/// <summary>
/// Holds the player's progress. Start loads the local save (a first run creates one from the
/// Database) and tells GooglePlayServices the local jobs are done.
/// </summary>
public class GameProgress : MonoBehaviour
{
    public static GameProgress instance;

    public string gameVersion = "1.0.0";
    public AllData AllData;
    public AllCareerData AllCareerData;
    public int[] freeRewards;

    /// <summary>
    /// Real time of the last save. It starts at 0, so the first SaveAllData adds all the time since
    /// start-up.
    /// </summary>
    float playTimeMark;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        // Start runs after the Awake of every manager, so Database.Instance is already set when
        // CreateAllData reads it.
        AllData = SaveManager.GetAllJson();
        AllCareerData = SaveManager.GetAllCareerDataJson();
        freeRewards = SaveManager.GetFreeRewardArray();
        // AllData is null only when nothing was stored. Career data comes back empty rather than
        // null.
        if (AllData == null)
        {
            CreateAllData();
            PlayerPrefs.SetInt("FirstRun", 1);
            SaveAllData();
            SaveAllCareerData();
        }
        // The version is set after any first-run save. A loaded save therefore keeps its older
        // stored version until the next SaveAllData writes this one.
        AllData.version = gameVersion;
        GooglePlayServices.Instance.isLocalJobsAreDone = true;
    }

    /// <summary>
    /// One entry per Database track and car; the first of each is unlocked.
    /// </summary>
    void CreateAllData()
    {
        AllData = new AllData { version = gameVersion };
        foreach (var trackSO in Database.Instance.allTracks)
            AllData.tracks.Add(new TrackSaveData { id = trackSO.track.jsonProperties.id, status = AllData.tracks.Count == 0 ? LockStatus.Unlocked : LockStatus.Locked });
        foreach (var car in Database.Instance.allCars)
            AllData.cars.Add(new CarSaveData { IDAndStatusJson = new IDAndStatusJson { id = car.id, status = AllData.cars.Count == 0 ? LockStatus.Unlocked : LockStatus.Locked } });
        // A selection stays 0 when its Database list is empty.
        if (AllData.tracks.Count > 0) AllData.SelectedTrackID = AllData.tracks[0].id;
        if (AllData.cars.Count > 0) AllData.SelectedCarID = AllData.cars[0].IDAndStatusJson.id;
    }

    public void MoneyChange(int amount, CurrencyInGame1 currency, CurrencySource source)
    {
        // Only money has a stored balance; other currencies change nothing and are not saved.
        if (currency == CurrencyInGame1.Money)
        {
            // Negative amounts spend money, and each change is saved at once.
            AllData.money += amount;
            SaveAllData();
        }
    }

    /// <summary>
    /// Only money has a balance; other currencies always suffice.
    /// </summary>
    public bool IsMoneySufficient(int price, CurrencyInGame1 currency, bool showPopUp)
    {
        // For example, a price of 300 with 200 money is not enough, while any price in Video is
        // always enough.
        bool sufficient = currency != CurrencyInGame1.Money || AllData.money >= price;
        if (!sufficient && showPopUp)
            EventManager.ShowPopUp(PopUpType.InfoMessage, new PopUpInfoMessage(LocalizationManager.Instance.GetLocalizedText("NOT_ENOUGH_MONEY"), LocalizationManager.Instance.GetLocalizedText("OOPS")));
        return sufficient;
    }

    public void BuyCar(int id)
    {
        // The id must be in cars; otherwise GetCarIndex gives -1 and the indexer throws. AllData
        // is not saved here, so BuyCarButton saves it afterwards.
        AllData.cars[GetCarIndex(id)].IDAndStatusJson.status = LockStatus.Purchased;
        PlayerPrefs.SetInt("Car" + id, 1);
    }

    /// <summary>
    /// Like SetAds, this changes memory only; nothing is stored until SaveAllData runs.
    /// </summary>
    public void SetMoney(AllData savedData)
    {
        AllData.money = savedData.money;
    }

    public void SetAds(bool isAdsRemoved)
    {
        AllData.IsAdsRemoved = isAdsRemoved;
    }

    public void SetFreeRewardValues(int[] values)
    {
        freeRewards = values;
        // The array is stored as comma-separated numbers at once, unlike AllData changes, which
        // wait for SaveAllData.
        SaveManager.SaveFreeRewardArray(values);
    }

    public int GetCarIndex(int id)
    {
        // Returns -1 when no car has that id.
        return AllData.cars.FindIndex(x => x.IDAndStatusJson.id == id);
    }

    public void SaveAllData()
    {
        // Adds the real time since the last save. For example, saves at 100 s and then 160 s add
        // 60 s.
        AllData.mPlayingTime += Time.realtimeSinceStartup - playTimeMark;
        playTimeMark = Time.realtimeSinceStartup;
        SaveManager.SaveAllJson(AllData);
    }

    public void SaveAllCareerData()
    {
        SaveManager.SaveAllCareerDataJson(AllCareerData);
    }

    public void SaveAllToCloud()
    {
        GooglePlayServices.Instance.AutoSave();
    }

    /// <summary>
    /// Saved cars (and pilots) take their status and mods onto the current one with the same id;
    /// current ones and mods the save lacks are kept, saved ones the list lacks are added.
    /// </summary>
    public void MergeSavedCarsWithNewMods(AllData savedData)
    {
        MergeSavedItems(AllData.cars, savedData.cars);
    }

    public void MergeSavedPilotsWithNewMods(AllData savedData)
    {
        MergeSavedItems(AllData.pilots, savedData.pilots);
    }

    static void MergeSavedItems<T>(List<T> currentItems, List<T> savedItems) where T : CarSaveData
    {
        foreach (var saved in savedItems)
        {
            var current = currentItems.Find(x => x.IDAndStatusJson.id == saved.IDAndStatusJson.id);
            // A missing item is added as the saved object itself, not as a copy.
            if (current == null) { currentItems.Add(saved); continue; }
            current.IDAndStatusJson.status = saved.IDAndStatusJson.status;
            // For each mod key the saved choice wins; keys that only the current item has are
            // kept.
            foreach (var mod in saved.mods) current.mods[mod.Key] = mod.Value;
        }
    }

    public void MergeSavedTracksWithNewTracks(AllData savedData)
    {
        // Unlike cars, a matching track is replaced whole, with its status and bestScore.
        foreach (var saved in savedData.tracks)
        {
            int i = AllData.tracks.FindIndex(x => x.id == saved.id);
            if (i < 0) AllData.tracks.Add(saved);
            else AllData.tracks[i] = saved;
        }
    }

    public void MergeSavedCareerDataWithNewData(AllCareerData savedData)
    {
        foreach (var savedSeason in savedData.seasons)
        {
            var season = AllCareerData.seasons.Find(x => x.id == savedSeason.id);
            // A new season is added whole. A known season is merged race by race, with saved races
            // replacing current ones that have the same id.
            if (season == null) { AllCareerData.seasons.Add(savedSeason); continue; }
            foreach (var savedRace in savedSeason.races)
            {
                int i = season.races.FindIndex(x => x.id == savedRace.id);
                if (i < 0) season.races.Add(savedRace);
                else season.races[i] = savedRace;
            }
        }
    }

    /// <summary>
    /// Each season's stars are the sum of its races' stars.
    /// </summary>
    public void CalculateSeasonStars()
    {
        // A season with no races gets 0 stars. For example, races with 3, 2 and 0 stars give 5.
        foreach (var season in AllCareerData.seasons)
            season.stars = season.races.Sum(x => x.stars);
    }
}

using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// The player's saved progress: money, cars, pilots, tracks, selections and play time.
/// </summary>
[Serializable]
public class AllData
{
    public string version;
    public int money;
    public List<CarSaveData> cars = new List<CarSaveData>();
    public List<PilotSaveData> pilots = new List<PilotSaveData>();
    public List<TrackSaveData> tracks = new List<TrackSaveData>();
    public int SelectedCarID;
    public int SelectedTrackID;
    public int SelectedPilotID;
    public float mPlayingTime;
    public DateTime MLoadedTime;
    public bool IsAdsRemoved;
}

[Serializable]
public class IDAndStatusJson
{
    public int id;
    public LockStatus status;
}

[Serializable]
public class ModSaveData
{
    public int selectedModId;
}

/// <summary>
/// A car's (or pilot's) status and its selected mods, keyed by the mod enum's name.
/// </summary>
[Serializable]
public class CarSaveData
{
    public IDAndStatusJson IDAndStatusJson = new IDAndStatusJson();
    public Dictionary<string, ModSaveData> mods = new Dictionary<string, ModSaveData>();
}

[Serializable]
public class PilotSaveData : CarSaveData
{
}

[Serializable]
public class TrackSaveData
{
    public int id;
    public LockStatus status;
    public int bestScore;
}

/// <summary>
/// Career mode: seasons of races, each race with the stars earned.
/// </summary>
[Serializable]
public class AllCareerData
{
    public List<SeasonSaveData> seasons = new List<SeasonSaveData>();
}

[Serializable]
public class SeasonSaveData
{
    public int id;
    public int stars;
    public List<RaceSaveData> races = new List<RaceSaveData>();
}

[Serializable]
public class RaceSaveData
{
    public int id;
    public int stars;
}

/// <summary>
/// Everything kept in the cloud save, as UTF-8 JSON.
/// </summary>
[Serializable]
public class AllCloudSaveData
{
    public AllData AllData;
    public AllCareerData AllCareerData;
    public int[] freeRewardsInt;
    public string SelectedLanguage;

    public static AllCloudSaveData FromBytes(byte[] data)
    {
        return JsonUtility.FromJson<AllCloudSaveData>(Encoding.UTF8.GetString(data));
    }

    public byte[] ToBytes()
    {
        return Encoding.UTF8.GetBytes(JsonUtility.ToJson(this));
    }
}

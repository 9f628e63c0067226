using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Local saves in PlayerPrefs. Progress is JSON; the save time is a round-trip ("o") string.
/// </summary>
public static class SaveManager
{
    const string AllDataKey = "AllData", CareerKey = "AllCareerData", LastSaveTimeKey = "LastSaveTime",
        PlayTimeKey = "TotalPlayTime", FreeRewardsKey = "FreeRewards", PlayerIdKey = "PlayerId";

    /// <summary>
    /// Null when nothing was saved yet.
    /// </summary>
    public static AllData GetAllJson()
    {
        if (!PlayerPrefs.HasKey(AllDataKey))
            return null;
        return JsonUtility.FromJson<AllData>(PlayerPrefs.GetString(AllDataKey));
    }

    /// <summary>
    /// Also stamps the save time and the play time, and the player id when signed in.
    /// </summary>
    public static void SaveAllJson(AllData allData)
    {
        PlayerPrefs.SetString(AllDataKey, JsonUtility.ToJson(allData));
        PlayerPrefs.SetString(LastSaveTimeKey, DateTime.Now.ToString("o", CultureInfo.InvariantCulture));
        PlayerPrefs.SetFloat(PlayTimeKey, allData.mPlayingTime);
        if (GooglePlayServices.isAuth())
            PlayerPrefs.SetString(PlayerIdKey, GooglePlayServices.Instance.playerId);
    }

    public static AllCareerData GetAllCareerDataJson()
    {
        if (!PlayerPrefs.HasKey(CareerKey))
            return new AllCareerData();
        return JsonUtility.FromJson<AllCareerData>(PlayerPrefs.GetString(CareerKey));
    }

    public static void SaveAllCareerDataJson(AllCareerData careerData)
    {
        PlayerPrefs.SetString(CareerKey, JsonUtility.ToJson(careerData));
    }

    public static string GetLastSaveTime()
    {
        return PlayerPrefs.GetString(LastSaveTimeKey);
    }

    public static float GetTotalPlayTime()
    {
        return PlayerPrefs.GetFloat(PlayTimeKey);
    }

    /// <summary>
    /// Stored as comma-separated numbers; empty when none were stored.
    /// </summary>
    public static int[] GetFreeRewardArray()
    {
        string s = PlayerPrefs.GetString(FreeRewardsKey);
        return s == string.Empty ? new int[0] : s.Split(',').Select(int.Parse).ToArray();
    }

    public static void SaveFreeRewardArray(int[] values)
    {
        PlayerPrefs.SetString(FreeRewardsKey, string.Join(",", values));
    }

    public static bool HasPlayerId()
    {
        return PlayerPrefs.HasKey(PlayerIdKey);
    }

    public static string GetPlayerId()
    {
        return PlayerPrefs.GetString(PlayerIdKey);
    }

    /// <summary>
    /// 0 buttons, 1 tilt, 2 steering wheel.
    /// </summary>
    public static int GetCarControlSetting()
    {
        return PlayerPrefs.GetInt("CarControl", 0);
    }

    /// <summary>
    /// 0 low road materials, 1 high.
    /// </summary>
    public static int GetQualitySettingSetting()
    {
        return PlayerPrefs.GetInt("QualitySetting", 1);
    }
}

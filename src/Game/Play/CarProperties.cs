using System;
using UnityEngine;

/// <summary>
/// A car's price. Video-priced cars unlock after requiredVideos watched videos, counted in
/// PlayerPrefs.
/// </summary>
[Serializable]
public class CarProperties
{
    public int id;
    public CurrencyInGame1 currency;
    public int requiredVideos;

    public int GetRemainingRewardedCount()
    {
        if (currency != CurrencyInGame1.Video)
            return 0;
        return Math.Max(0, requiredVideos - PlayerPrefs.GetInt("CarVideos" + id, 0));
    }

    public void SaveAsOneRewardedWatched()
    {
        PlayerPrefs.SetInt("CarVideos" + id, PlayerPrefs.GetInt("CarVideos" + id, 0) + 1);
    }
}

/*
 * Base for a buyable car or pilot item: subclasses give the PlayerPrefs key under which watched
 * rewarded videos are counted, and the save slot that records the item as selected. A video-priced
 * item counts watched videos up to a fixed target. Its price colour depends on whether a video is
 * ready rather than on money.
 */
using System;
using UnityEngine;

/// <summary>
/// One buyable item of a car or pilot. Video-priced items need 5 videos at price 7, else 2;
/// watched counts are kept in PlayerPrefs under SaveKey.
/// </summary>
[Serializable]
public abstract class Modification
{
    public IDAndStatusJson IDAndSatatus;
    public int price;
    public CurrencyInGame1 currency;

    protected abstract string SaveKey { get; }
    public abstract void ApplyMod();
    public abstract void SaveAsSelected();

    public int GetVideoNum()
    {
        return PlayerPrefs.GetInt(SaveKey, 0);
    }

    public int GetRemainingRewardedCount()
    {
        if (currency != CurrencyInGame1.Video)
            return 0;
        // The price field picks the target here: 7 means five videos, anything else two. For
        // example, price 7 with 3 watched leaves 2, and price 2 with 4 watched gives 0 rather than
        // -2.
        return Math.Max(0, (price == 7 ? 5 : 2) - GetVideoNum());
    }

    public void SaveAsOneRewardedWatched()
    {
        PlayerPrefs.SetInt(SaveKey, GetVideoNum() + 1);
    }

    /// <summary>
    /// White when the item can be paid now (a video is ready, or the money suffices), else gray.
    /// </summary>
    public Color GetCurrencyColor()
    {
        bool canPay = currency == CurrencyInGame1.Video
            ? Adunion4Unity.Instance.IsVideoReady()
            : GameProgress.instance.IsMoneySufficient(price, currency, false);
        return canPay ? Color.white : new Color(0.5f, 0.5f, 0.5f, 1f);
    }
}

[Serializable]
public class CarModification : Modification
{
    public Mods mod;

    protected override string SaveKey
    {
        // The key includes the car currently selected in GameManager, so counts are kept
        // separately per car, mod slot and item id.
        get { return "Videos_Car" + GameManager.Instance.CurrentCarId + "_" + mod + "_" + IDAndSatatus.id; }
    }

    public override void ApplyMod()
    {
        Debug.Log("Apply " + mod + " " + IDAndSatatus.id + " on car " + GameManager.Instance.CurrentCarId);
    }

    public override void SaveAsSelected()
    {
        GameProgress.instance.AllData.cars[GameProgress.instance.GetCarIndex(GameManager.Instance.CurrentCarId)].mods[mod.ToString()] = new ModSaveData { selectedModId = IDAndSatatus.id };
    }
}

[Serializable]
public class PilotModification : Modification
{
    public Mods_Pilot mod;

    protected override string SaveKey
    {
        get { return "Videos_Pilot" + GameManager.Instance.CurrentPilotId + "_" + mod + "_" + IDAndSatatus.id; }
    }

    public override void ApplyMod()
    {
        Debug.Log("Apply " + mod + " " + IDAndSatatus.id + " on pilot " + GameManager.Instance.CurrentPilotId);
    }

    public override void SaveAsSelected()
    {
        GameProgress.instance.AllData.pilots.Find(p => p.IDAndStatusJson.id == GameManager.Instance.CurrentPilotId).mods[mod.ToString()] = new ModSaveData { selectedModId = IDAndSatatus.id };
    }
}

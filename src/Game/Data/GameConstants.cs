/*
 * Keeps one static instance, set in Awake and kept across scenes, holding lookup tables from enums
 * to display data. PopUpRewardMessage reads rewardTypeDict by reward type, so every reward type
 * that is shown needs an entry.
 */
using System;
using AdvancedInspector;
using UnityEngine;

/// <summary>
/// Inspector data for race types, rewards and currency icons. Names are localization keys.
/// </summary>
public class GameConstants : MonoBehaviour
{
    public static GameConstants instance;

    [Serializable] public class RaceTypeInfo { public string _name; public string info; public Sprite icon; public RewardTypes endGameReward; }
    [Serializable] public class RewardTypeInfo { public string _name; public Sprite bigImage; }
    [Serializable] public class RaceTypeDict : UDictionary<RaceType, RaceTypeInfo> { }
    [Serializable] public class RewardTypeDict : UDictionary<RewardTypes, RewardTypeInfo> { }
    [Serializable] public class CurrencyIconDict : UDictionary<CurrencyInGame1, Sprite> { }

    public RaceTypeDict raceTypeDict = new RaceTypeDict();
    public RewardTypeDict rewardTypeDict = new RewardTypeDict();
    public CurrencyIconDict currencyIconDict = new CurrencyIconDict();

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }
}

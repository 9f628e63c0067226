/// <summary>
/// Plain enums whose values count up from 0 in declaration order, so a default LockStatus is
/// Locked. Enum names serve as strings elsewhere: AdsManager passes an AdsTag's name as the ad
/// placement, and CarSaveData keys its mods by the mod enum's name.
/// </summary>
public enum AdsTag { Game_Over, TimeExtend, Daily_Track_Entrance, Free_Rewards_Gift, Free_Rewards_Money, ItemUnlock }
public enum AdsType { Rewarded }
public enum PopUpType { InfoMessage, RewardMessage, ConflictMessage, SelectSaveData }
public enum CurrencyInGame1 { Money, Video }
public enum CurrencySource { FreeRewards, GameOverRewarded }
public enum RewardTypes { Money }
public enum LockStatus { Locked, Unlocked, UnlockedAndNotSeen, NotEnoughCurrency, Purchased }
public enum RaceType { CLASSIC, FREE }
public enum RaceFinishDetail { NONE }
public enum DeviceScore { low, mid, high }
public enum MainMenuStates1 { MainMenu, CarModification, PilotModification, DetailMod }
public enum Mods { Color, HeadlightColor, Caliper_Color, Camber, Suspension }
public enum Mods_Pilot { Helmet }
public enum RewardedVideoItem { Car, PilotMod, CarMod }
public enum WorldName { London, NewYork }
public enum TrackName { American_GP, City_Circuit }
public enum InAppType { Coins, NoAds }
public enum NonConsumable { NoAds }
public enum AnimaitonType { Left, Right, Up, Down }

/*
 * Static events let code raise a game event without knowing its listeners. Each raiser method
 * forwards its arguments to every subscribed handler, and does nothing when none is subscribed,
 * because invoking a null delegate throws. Since the events are static, a handler stays attached
 * until it removes itself; PopUpManager, for example, subscribes in OnEnable and unsubscribes in
 * OnDisable.
 */
using System;
using EVP;

/// <summary>
/// Game-wide events. Each raiser invokes its event when anyone listens.
/// </summary>
public static class EventManager
{
    public static event Action OnRaceStarted;
    public static event Action<bool, RaceFinishDetail> OnGameOver;
    public static event Action OnSettingsChanged;
    public static event Action<VehicleController> OnCarLoaded;
    public static event Action<Modification, LockStatus> OnItemAddedIntoBasket;
    public static event Action<Modification> OnItemPurchased;
    public static event Action OnRewardClaimButtonClicked;
    public static event Action OnCarInWater;
    public static event Action OnCarCrashed;
    public static event Action<PopUpType, PopUpBase> OnShowPopUp;

    public static void RaceStarted() { if (OnRaceStarted != null) OnRaceStarted(); }
    public static void GameOver(bool isGameFinishedSuccessfully, RaceFinishDetail raceFinishDetail) { if (OnGameOver != null) OnGameOver(isGameFinishedSuccessfully, raceFinishDetail); }
    public static void SettingsChanged() { if (OnSettingsChanged != null) OnSettingsChanged(); }
    public static void CarLoaded(VehicleController vehicle) { if (OnCarLoaded != null) OnCarLoaded(vehicle); }
    public static void ItemAddedIntoBasket(Modification modification, LockStatus lockStatus) { if (OnItemAddedIntoBasket != null) OnItemAddedIntoBasket(modification, lockStatus); }
    public static void ItemPurchased(Modification modification) { if (OnItemPurchased != null) OnItemPurchased(modification); }
    public static void RewardClaimButtonClicked() { if (OnRewardClaimButtonClicked != null) OnRewardClaimButtonClicked(); }
    public static void CarInWater() { if (OnCarInWater != null) OnCarInWater(); }
    public static void CarCrashed() { if (OnCarCrashed != null) OnCarCrashed(); }
    /// <summary>
    /// Every popup goes through here. When no PopUpManager is enabled, nothing receives the popup
    /// and it is not shown.
    /// </summary>
    public static void ShowPopUp(PopUpType popUpType, PopUpBase popUp) { if (OnShowPopUp != null) OnShowPopUp(popUpType, popUp); }
}

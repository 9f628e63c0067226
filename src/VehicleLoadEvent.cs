/*
 * Announces the vehicle to EventManager on Start and clears VehicleStandardInput's target. When
 * the race starts, that target is set to this VehicleController. The subscriptions follow enable
 * and disable, so a disabled vehicle receives no race events.
 */
using UnityEngine;
using EVP;

public class VehicleLoadEvent : MonoBehaviour
{

    void Start()
    {
        EventManager.CarLoaded(GetComponent<VehicleController>());
        GetComponent<VehicleStandardInput>().target = null;
    }

    private void OnEnable()
    {
        EventManager.OnRaceStarted += EventManager_OnRaceStarted;
        EventManager.OnGameOver += HandleGameOverAction;
    }

    private void OnDisable()
    {
        EventManager.OnRaceStarted -= EventManager_OnRaceStarted;
        EventManager.OnGameOver -= HandleGameOverAction;
    }

	void EventManager_OnRaceStarted ()
	{
		GetComponent<VehicleStandardInput>().target = GetComponent<VehicleController>();
	}
    
    void HandleGameOverAction(bool isGameFinishedSuccessfully, RaceFinishDetail raceFinishDetail = RaceFinishDetail.NONE)
    {
        
    }
}

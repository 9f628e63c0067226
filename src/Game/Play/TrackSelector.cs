using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts the daily track: selects it and loads the race scene.
/// </summary>
public class TrackSelector : MonoBehaviour
{
    public int dailyTrackId;
    public string raceSceneName = "Race";

    public void SelectTrackFromDailyRewardVideoButton()
    {
        GameProgress.instance.AllData.SelectedTrackID = dailyTrackId;
        SceneManager.LoadScene(raceSceneName);
        EventManager.RaceStarted();
    }
}

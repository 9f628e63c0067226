using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Opens the main menu once start-up is done and tells which car and pilot are selected.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance { get; private set; }

    public int CurrentCarId { get { return GameProgress.instance.AllData.SelectedCarID; } }
    public int CurrentPilotId { get { return GameProgress.instance.AllData.SelectedPilotID; } }

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void FirstStart()
    {
        SceneManager.LoadScene("MainMenu");
    }
}

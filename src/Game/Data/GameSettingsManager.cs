using UnityEngine;

/// <summary>
/// The device's performance tier (inspector data).
/// </summary>
public class GameSettingsManager : MonoBehaviour
{
    public static GameSettingsManager Instance { get; private set; }

    public DeviceScore DeviceTier = DeviceScore.high;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }
}

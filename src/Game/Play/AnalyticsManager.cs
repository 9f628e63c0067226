/*
 * The instance is made on first use: when none exists, the getter creates a GameObject carrying
 * one and keeps it. LogAds writes the type, tag and detail, separated by spaces, to the Unity log.
 */
using UnityEngine;

/// <summary>
/// Writes each ad event to the log.
/// </summary>
public class AnalyticsManager : MonoBehaviour
{
    private static AnalyticsManager _instance;
    public static AnalyticsManager Instance
    {
        get
        {
            if (_instance == null)
                _instance = new GameObject("AnalyticsManager").AddComponent<AnalyticsManager>();
            return _instance;
        }
    }

    public void LogAds(AdsType type, AdsTag tag, string detail)
    {
        Debug.Log("Analytics " + type + " " + tag + " " + detail);
    }
}

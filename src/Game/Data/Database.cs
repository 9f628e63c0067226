using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every track and car in the game (inspector data).
/// </summary>
public class Database : MonoBehaviour
{
    public static Database Instance { get; private set; }

    public List<Track_SO> allTracks = new List<Track_SO>();
    public List<CarProperties> allCars = new List<CarProperties>();

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }
}

using UnityEngine;

/// <summary>
/// Fills each WorldContainer below it with the Database tracks of one race type in that world.
/// </summary>
public class TrackListManager : MonoBehaviour
{
    public void Init(RaceType raceType, int trackIndex)
    {
        foreach (WorldContainer world in GetComponentsInChildren<WorldContainer>(true))
        {
            world.Init();
            foreach (Track_SO track_SO in Database.Instance.allTracks)
            {
                if (track_SO.track.raceType == raceType && track_SO.track.worldName == world.worldName)
                    world.AddTrack(track_SO.track.jsonProperties.id);
            }
        }
    }
}

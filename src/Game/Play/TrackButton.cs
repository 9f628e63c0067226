using TinyLocalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One track in a world's list; shows the track's localized name (key: its TrackName).
/// </summary>
public class TrackButton : MonoBehaviour
{
    private int id;

    public void Init(int id)
    {
        this.id = id;
        gameObject.SetActive(true);
        Track track = Database.Instance.allTracks.Find(t => t.track.jsonProperties.id == id).track;
        GetComponentInChildren<Text>(true).text = LocalizationManager.Instance.GetLocalizedText(track.trackName.ToString());
    }
}

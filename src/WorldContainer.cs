/*
 * Fills a world's child track buttons in order. Init collects the buttons, including inactive
 * ones, hides them and rewinds the index. Each AddTrack then initializes the next button with a
 * track id.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldContainer : MonoBehaviour
{

    public WorldName worldName;
    private TrackButton[] trackButtons;	
    int index=0;

    public void Init() { 
    
        trackButtons=GetComponentsInChildren<TrackButton>(true);
        index=0;
        foreach (TrackButton trackButton in trackButtons)
        {
            trackButton.gameObject.SetActive(false);
        }
    }

    public void AddTrack(int id) {
        // Init must have run first. Ids beyond the button count are skipped, but the index still
        // advances.
        if (trackButtons.Length > index)
        {
            trackButtons[index].Init(id);
        }
        index++;	
    }

}

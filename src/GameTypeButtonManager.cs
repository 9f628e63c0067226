/*
 * Fills a menu card for the serialized race type each time it is enabled. The localized name, info
 * text and icon come from GameConstants.raceTypeDict. The FREE type gets fixed texts and hides the
 * prize icon. Every other type shows the name and large image of its endGameReward from
 * rewardTypeDict. Awake caches components found from the root, so the button can open the track
 * list for this race type.
 */
using System.Collections.Generic;
using TinyLocalization;
using UnityEngine;
using UnityEngine.UI;

public class GameTypeButtonManager : MonoBehaviour {

    [SerializeField] RaceType raceType;

    [Header("Buton Panel")]
    [SerializeField] private Text gameTypeNameText;
    [SerializeField] private Text gameTypeInfoText;
    [SerializeField] private Image gameTypeIcon;

    [Header("Prize Panel")]
    [SerializeField] private Text priceNameText;
    [SerializeField] private Image prizeIcon;

    TrackListManager trackListmanager;
    StateMachine_MainMenu stateMachine_MainMenu;

    private int trackIndex = -1;

    void Awake() {
        stateMachine_MainMenu = transform.root.GetComponent<StateMachine_MainMenu>();
        // Passing true finds the TrackListManager even while its object is inactive.
        trackListmanager = transform.root.GetComponentInChildren<TrackListManager>(true);
    }

    public void OnEnable() {
        SetGameTypeInfo();
    }

    void SetGameTypeInfo() {

        //giving specs of the game type to the buttons
        gameTypeNameText.text = LocalizationManager.Instance.GetLocalizedText(GameConstants.instance.raceTypeDict[raceType]._name);
        gameTypeInfoText.text = LocalizationManager.Instance.GetLocalizedText(GameConstants.instance.raceTypeDict[raceType].info);
        gameTypeIcon.sprite = GameConstants.instance.raceTypeDict[raceType].icon;

        //giving specs of the rewars to the buttons
        if (raceType == RaceType.FREE) {
            priceNameText.text = LocalizationManager.Instance.GetLocalizedText("MAX_FUN");
            // The header is found by path under this object, so renaming Prize Panel or Header
            // breaks the FREE case.
            Text priceInfoText = transform.Find("Prize Panel/Header").GetComponent<Text>();
            // Its Localize component is switched off before the text is replaced, and it is not
            // switched back on here.
            priceInfoText.GetComponent<Localize>().enabled = false;
            priceInfoText.text = LocalizationManager.Instance.GetLocalizedText("NO_TIME_LIMIT");
            prizeIcon.transform.gameObject.SetActive(false);
        }
        else {
            priceNameText.text = LocalizationManager.Instance.GetLocalizedText(GameConstants.instance.rewardTypeDict[GameConstants.instance.raceTypeDict[raceType].endGameReward]._name);
            prizeIcon.sprite = GameConstants.instance.rewardTypeDict[GameConstants.instance.raceTypeDict[raceType].endGameReward].bigImage;
        }

        
    }

    public void OpenTrackListPanel() {
        // Passes this card's race type and -1 to TrackListManager.Init.
        trackListmanager.Init(raceType, -1);
    }

    private LockStatus GetStatus() {
        return GameProgress.instance.AllData.tracks[trackIndex].status;
    }

    private List<Track_SO> tracksDatabase {
        get { return Database.Instance.allTracks; }
    }
}

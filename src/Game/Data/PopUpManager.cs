using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows every popup raised through EventManager.ShowPopUp on its panel. The panel must be a child,
/// since a disabled manager stops listening. The save-choice buttons are shown only for SelectSaveData.
/// </summary>
public class PopUpManager : MonoBehaviour
{
    public static PopUpManager Instance { get; private set; }

    public Text headerText;
    public Text messageText;
    public GameObject panel;
    public GameObject saveChoicePanel;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void OnEnable()
    {
        EventManager.OnShowPopUp += ShowPopUp;
    }

    void OnDisable()
    {
        EventManager.OnShowPopUp -= ShowPopUp;
    }

    void ShowPopUp(PopUpType popUpType, PopUpBase popUp)
    {
        headerText.text = popUp.header;
        messageText.text = popUp.message;
        saveChoicePanel.SetActive(popUpType == PopUpType.SelectSaveData);
        panel.SetActive(true);
    }

    public void LocalButton()
    {
        Close();
        GooglePlayServices.Instance.OverrideLocalToCloud();
    }

    public void CloudButton()
    {
        Close();
        GooglePlayServices.Instance.OverrideCloudToLocal();
    }

    public void Close()
    {
        panel.SetActive(false);
    }
}

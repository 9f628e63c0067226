/*
 * Shows exactly one mobile control rig, tilt, steering or buttons, chosen by the saved control
 * setting, and re-applies the choice whenever settings change.
 */
using UnityEngine;

using UnityEngine.Events;


public class MobileControlManager : MonoBehaviour {

    public GameObject tiltControl, buttonControl, steerControl;

    

    /// <summary>
    /// Applies the current setting at once on enable, not just on the next settings event.
    /// </summary>
    private void OnEnable()
    {
        EventManager.OnSettingsChanged += SetSelectedMobileRig;

        SetSelectedMobileRig();
    }

    private void OnDisable()
    {
        EventManager.OnSettingsChanged -= SetSelectedMobileRig;
    }



    private void Start () {
	}

    private void SetSelectedMobileRig()
    {

        // All rigs are hidden first so that only the chosen one stays active. A setting of 1
        // selects tilt, 2 selects steering, and any other value selects buttons.
        HideAllRigs();
        switch (SaveManager.GetCarControlSetting())
        {
            case 1:
                tiltControl.SetActive(true);
                break;
            case 2:
                steerControl.SetActive(true);
                break;
            default:
                buttonControl.SetActive(true);
                break;
        }
	}

    void HideAllRigs()
    {
        tiltControl.SetActive(false);
        buttonControl.SetActive(false);
        steerControl.SetActive(false);
    }
}

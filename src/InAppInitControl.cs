/*
 * On start, shows an INIT_STORE info popup when the InAppManager on the parent transform reports
 * that it is not initialized; otherwise it does nothing.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;

public class InAppInitControl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

        if (!transform.parent.GetComponent<InAppManager>().IsInitialized())
        {
            ShowInitPopUpWindow();
        }


    }

    void ShowInitPopUpWindow() {

        EventManager.ShowPopUp(PopUpType.InfoMessage, new PopUpInfoMessage(TinyLocalization.LocalizationManager.Instance.GetLocalizedText("INIT_STORE"), string.Empty));


    }
}

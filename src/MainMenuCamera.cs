/*
 * Drives the main-menu camera rig: this object is a pivot that is rotated and repositioned toward
 * a focus point, while the child camera is moved in local space to per-mod, per-pilot-mod or
 * per-menu-state target transforms. The SetCameraTarget overloads only record targets and raise
 * flags; LateUpdate then eases toward them each frame until they are within tolerance. Update
 * keeps the camera's enabled state in line with shouldCameraRender, which the targets and event
 * handlers set. The same calls also switch the touch rotator on or off depending on the mod or
 * state.
 */
using AdvancedInspector;
using EVP;
using UnityEngine;
using UnityEngine.UI;



public class MainMenuCamera : MonoBehaviour {

    public Transform carFocusPoint;
    public Transform pilotFocusPoint;

    /// <summary>
    /// Serializable dictionary subclasses let these maps be filled in the inspector, one camera
    /// target transform per key.
    /// </summary>
    [System.Serializable]
    public class ModCameraTransformDict: UDictionary<Mods, Transform>{   }

    [System.Serializable]
    public class ModPilotCameraTransformDict: UDictionary<Mods_Pilot, Transform>{ }
    
    [System.Serializable]
    public class StateCameraDict: UDictionary<MainMenuStates1, Transform>{ }
    public ModCameraTransformDict modCameraTransformDict;
    public ModPilotCameraTransformDict modPilotCameraTransformDict;
    public StateCameraDict stateCameraDict;
	/// <summary>
	/// Targets read by LateUpdate: newPos is the camera's local position, newFocusPos the pivot's
	/// world position, and newRot Euler angles taken from the target's world rotation.
	/// </summary>
	Vector3 newPos, newFocusPos, newRot;
    public Transform mainCamera;
	bool manualRotationFlag;
	bool isCameraRotating;
    [SerializeField]
	bool isDollyEnabled;
	bool doCarAnimation;
	public bool isCarRotatingManually;
    /// <summary>
    /// Distance comparisons use squared distances, so this tolerance of 0.01 is checked against
    /// 0.0001. The rotation comparison takes it in degrees.
    /// </summary>
    float errorVector = 0.01f;
    /// <summary>
    /// Easing speed: with t = Time.deltaTime * 5, at 60 fps each frame closes about 8% of the
    /// remaining gap.
    /// </summary>
    float lerpTime = 5f;

    [SerializeField]
    public bool isFocusChange = false;
    /// <summary>
    /// Applied to the camera component by DealWithCameraRender on every Update.
    /// </summary>
    bool shouldCameraRender = false;

    private Camera _mCamera;

    [SerializeField]
    private RotateCamera rotateCamera;

    public bool IsDollyEnabled{
        get{
            return isDollyEnabled;
        }
        set{
            isDollyEnabled = value;
        }
    }

    [Inspect]
    [Help(HelpType.Error, "Kamerayı ayarlamak için önce Rotate Camera'nin rotation değerlerini ayarla.\n" +
    "Transform değerini kopyala ve alttaki prefablerin gereklisine yapıştır.\n" +
    "Sonra, Main Camera'nın position değerlerini ayarla. Prefab üzerindeki position'lara (advanced inspectorda \n" +
    "position üzerine sağ tıklayıp kopyalayabilirsin) yapıştır.")]
    void Awake(){
        _mCamera = mainCamera.GetComponent<Camera>();
    }

    private void Start()
    {
        // Start runs after Awake, so _mCamera is already cached when this sets shouldCameraRender.
        SetCameraTarget(MainMenuStates1.MainMenu); //set camera to MainMenuCamera initially
    }

    /// <summary>
    /// Subscriptions are paired with the removals in OnDisable so a disabled rig receives no
    /// events.
    /// </summary>
    void OnEnable()
    {
        EventManager.OnCarLoaded += CarLoaded;
        EventManager.OnItemAddedIntoBasket += EventManager_OnItemAddedIntoBasket;
        EventManager.OnSettingsChanged += EventManager_OnSettingsChanged;
    }

    void OnDisable()
    {
        EventManager.OnCarLoaded -= CarLoaded;
        EventManager.OnItemAddedIntoBasket -= EventManager_OnItemAddedIntoBasket;
        EventManager.OnSettingsChanged -= EventManager_OnSettingsChanged;
    }

    void Update()
    {
        DealWithCameraRender();
    }

	/// <summary>
	/// Both easings stop on a tolerance check rather than at t = 1, because a Lerp with a fixed
	/// fraction approaches the target without reaching it.
	/// </summary>
	void LateUpdate () 
    {
		if(isCameraRotating && isDollyEnabled)
        {
            // The rotation check runs only after the position check passes, so rotating ends only
            // when position and angle are both within tolerance.
            if((mainCamera.localPosition - newPos).sqrMagnitude <= errorVector * errorVector)
            {
                if(Quaternion.Angle(transform.rotation, Quaternion.Euler(newRot)) <= errorVector)
                {
                    isCameraRotating = false;
                }
            }

            if(isCameraRotating)
            {
			    transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(newRot), Time.deltaTime * lerpTime); //instead of toggling animation-> false
			    mainCamera.localPosition = Vector3.Lerp(mainCamera.localPosition, newPos, Time.deltaTime * lerpTime); //move camera
            }
		}

		if(isFocusChange)
        {
			// The flag is cleared here, but the Lerp below still runs once more on that frame.
			if((transform.position - newFocusPos).sqrMagnitude <= errorVector * errorVector)
			    isFocusChange = false;

			transform.position = Vector3.Lerp(transform.position, newFocusPos, Time.deltaTime * lerpTime); //instead of toggling animation-> false
        }
	}

    /// <summary>
    /// Only writes enabled when it differs from shouldCameraRender. A direct change such as the one
    /// in CarLoaded therefore holds only while the flag agrees.
    /// </summary>
    void DealWithCameraRender()
    {
        if(shouldCameraRender)
        {
            if (!_mCamera.enabled)
            {
                _mCamera.enabled = true;
            }
        }
        else
        {
            if (_mCamera.enabled)
            {
                _mCamera.enabled = false;
            }
        }
        
    }

    void SetCameraFocus(Transform focusPos)
    {
        // A focus point at the position already targeted does not restart the move. newFocusPos
        // starts at the zero vector.
        if(focusPos.position != newFocusPos)
        {
            isFocusChange = true;

            newFocusPos = focusPos.position;
        }
    }

	/// <summary>
	/// A mod with no entry falls back to the Mods.Color target, so that key must exist in the
	/// dictionary.
	/// </summary>
	public void SetCameraTarget(Mods selectedMod){

        Debug.Log("SelectedMOd " + selectedMod);

        SetCameraFocus(carFocusPoint);

		Transform target = null;

        if(modCameraTransformDict.ContainsKey(selectedMod))
            target = modCameraTransformDict[selectedMod];
        else
            target = modCameraTransformDict[Mods.Color];

        MoveCameraToTarget(target);
        EnableTouchRotator(selectedMod);

        shouldCameraRender = true;
    }

    /// <summary>
    /// Pilot mods leave the touch rotator as it was and fall back to the Mods_Pilot.Helmet target.
    /// </summary>
    public void SetCameraTarget(Mods_Pilot selectedMod)
    {
        SetCameraFocus(pilotFocusPoint);

        Transform target = null;

        if(modPilotCameraTransformDict.ContainsKey(selectedMod))
            target = modPilotCameraTransformDict[selectedMod];
        else
            target = modPilotCameraTransformDict[Mods_Pilot.Helmet];

        MoveCameraToTarget(target);

        shouldCameraRender = true;
    }

	public void SetCameraTarget( MainMenuStates1 selectedState){

        // Only these three states render the camera; every other state turns it off on the next
        // Update.
        if (selectedState == MainMenuStates1.MainMenu || selectedState == MainMenuStates1.CarModification || selectedState == MainMenuStates1.PilotModification)
            shouldCameraRender = true;
        else
            shouldCameraRender = false;

        SetCameraFocus(carFocusPoint);

		Transform target = null;

        // An unmapped state still changes focus and render state, but the camera keeps its
        // previous target and rotator setting.
        if(stateCameraDict.ContainsKey(selectedState))
            target = stateCameraDict[selectedState];
        else
            return;

        MoveCameraToTarget(target);
        EnableTouchRotator(selectedState);
    }

    /// <summary>
    /// Also forces isDollyEnabled on, so LateUpdate moves the camera even if IsDollyEnabled was set
    /// false earlier.
    /// </summary>
    void MoveCameraToTarget(Transform target)
    {
        newPos = target.localPosition;
        newRot = target.eulerAngles;
		isCameraRotating = true;
		isDollyEnabled = true;
    }

    /// <summary>
    /// Rotation by touch is allowed in the four states listed and turned off in every other state.
    /// </summary>
    void EnableTouchRotator(MainMenuStates1 selectedState)
    {

        switch (selectedState)
        {
            case MainMenuStates1.MainMenu:
            case MainMenuStates1.CarModification:
            case MainMenuStates1.PilotModification:
            case MainMenuStates1.DetailMod:
                if(!rotateCamera.isEnabled)
                    rotateCamera.isEnabled = true;
                break;
            default:
                if(rotateCamera.isEnabled)
                    rotateCamera.isEnabled = false;
                break;
        }

    }

    /// <summary>
    /// These four mods turn touch rotation off, while any other mod turns it on.
    /// </summary>
    private void EnableTouchRotator(Mods selectedMod)
    {
        switch (selectedMod)
        {
            case Mods.HeadlightColor:
            case Mods.Caliper_Color:
            case Mods.Camber:
            case Mods.Suspension:
                if(rotateCamera.isEnabled)
                    rotateCamera.isEnabled = false;
                break;
            default:
                if(!rotateCamera.isEnabled)
                    rotateCamera.isEnabled = true;
                break;
        }
    }

    /// <summary>
    /// Turns the camera on directly, outside DealWithCameraRender, when a car finishes loading.
    /// </summary>
    private void CarLoaded(EVP.VehicleController vehicleController)
    {
        _mCamera.enabled = true;

        doCarAnimation = true;
    }

    private void EventManager_OnItemAddedIntoBasket(Modification selectedModification, LockStatus lockStatus)
    {
        shouldCameraRender = true;

        // A null selectedModification makes GetType throw; the catch logs it, and
        // shouldCameraRender has already been set above.
        try
        {
            // Only a suspension item is handled like a car load here.
            if(selectedModification.GetType() == typeof(CarModification) && ( (CarModification)selectedModification ).mod == Mods.Suspension)
                CarLoaded(null);
        }
        catch
        {

            Debug.Log("Selected Modification null");
        }
    }

    private void EventManager_OnSettingsChanged()
    {
        shouldCameraRender = true;
    }
}

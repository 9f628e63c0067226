/*
 * Lets the player turn the menu camera by dragging over a UI Image. The drag callbacks turn
 * pointer movement into yaw and pitch deltas and disable the camera dolly. Update slerps the
 * camera pivot toward the new angles and clamps pitch. After the drag ends it lets the motion ease
 * out, and it stops once the rotation no longer changes. While rotating, it tells MainMenuCamera
 * that the car is being rotated by hand.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// The Image gives this object a graphic that pointer raycasts can hit, so the drag handlers
/// receive events.
/// </summary>
[RequireComponent(typeof(Image))]
public class RotateCamera : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    [SerializeField]
    private bool _isEnabled;
    public bool isEnabled
    {
        get { return _isEnabled; }
        set { _isEnabled = value; }
    }

    RectTransform m_DraggingPlane;
    public Transform cameraEmptyGO;
    bool isDragging = false;
    float xDelta;
    float yDelta;
    [SerializeField]
    private float rotationRate = 1.0f;//apply sense.

    [SerializeField]
    private float endRotationRate = 1f;//apply sense.

    [SerializeField]
    MainMenuCamera mainMenuCamera;

    float newRotX, newRotY;
    /// <summary>
    /// Pitch limits in degrees, applied through ClampAngle, so the pivot tilts between -20 and 10.
    /// </summary>
    float minClamp = -20f;
    float maxClamp = 10f;
    bool isRotating;

    Vector3 globalMousePos;
    Vector3 oldRotation;

    public void OnBeginDrag(PointerEventData eventData)
    {
        m_DraggingPlane = transform as RectTransform;
        SetDraggedPosition(eventData);
        isDragging = true;
        isRotating = true;
        mainMenuCamera.IsDollyEnabled = false;
    }

    public void OnDrag(PointerEventData data)
    {
        SetDraggedPosition(data);
    }

    private void OnEnable()
    {
        // The deltas are zeroed so no leftover spin plays after re-enabling, and the target angles
        // start from the pivot's current rotation.
        isDragging = true;
        xDelta = 0f;
        yDelta = 0f;

        newRotX = cameraEmptyGO.rotation.eulerAngles.x;
        newRotY = cameraEmptyGO.rotation.eulerAngles.y;
    }

    private void SetDraggedPosition(PointerEventData data)
    {
        if (data.pointerEnter != null && data.pointerEnter.transform as RectTransform != null)
            m_DraggingPlane = data.pointerEnter.transform as RectTransform;

        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(m_DraggingPlane, data.position, data.pressEventCamera, out globalMousePos))
        {

            // Horizontal pointer movement becomes yaw at twice the pixel delta, and vertical
            // movement becomes negated pitch at four times. For example, a delta of (10, 5) gives
            // an xDelta of 20 and a yDelta of -20.
            xDelta = data.delta.x * 2f;
            yDelta = -data.delta.y * 4f;
        }
    }
    void Update()
    {

        if (isRotating && _isEnabled == true)
        {
            // Yaw per frame is capped at 80 degrees and keeps its sign; for example, -120 becomes
            // -80.
            if (Mathf.Abs(xDelta) > 80f)
            {
                xDelta = 80f * Mathf.Sign(xDelta);
            }

            if (isDragging == false)
            {
                // After release, the deltas decay toward 0 at a speed set by endRotationRate,
                // which gives an ease-out spin.
                if (xDelta != 0 || yDelta != 0)
                {
                    xDelta = Mathf.Lerp(xDelta, 0f, Time.deltaTime * endRotationRate);
                    yDelta = Mathf.Lerp(yDelta, 0f, Time.deltaTime * endRotationRate);
                }
            }
            yDelta = Mathf.Clamp(yDelta, -30f, 30f);
            // Pitch is added to the current X angle and clamped, while yaw accumulates without
            // limits.
            newRotX = ClampAngle(cameraEmptyGO.rotation.eulerAngles.x + yDelta, minClamp, maxClamp);
            newRotY = cameraEmptyGO.rotation.eulerAngles.y + xDelta;


            // Slerp covers only a fraction of the gap each frame, so the pivot trails its target.
            cameraEmptyGO.rotation = Quaternion.Slerp(cameraEmptyGO.rotation, Quaternion.Euler(newRotX, newRotY, 0f), Time.deltaTime * rotationRate);

            // A frame that leaves the angles unchanged means the rotation has settled, so rotation
            // stops until the next drag sets isRotating again.
            if (oldRotation == cameraEmptyGO.rotation.eulerAngles)
            {
                isRotating = false;
            }
            else
            {
                oldRotation = cameraEmptyGO.rotation.eulerAngles;
            }

            mainMenuCamera.isCarRotatingManually = true;
        }
        else
        {
            mainMenuCamera.isCarRotatingManually = false;
        }
    }
    /// <summary>
    /// Maps Euler angles to a signed range before clamping, then back. For example, 350 becomes
    /// -10, stays inside -20..10, and returns as 350, while 30 clamps to 10. Angles from 90 to 270
    /// skip the shift and clamp straight to max.
    /// </summary>
    private float ClampAngle(float angle, float min, float max)
    {
        if ((angle < 90 || angle > 270))
        {       // if value is in range
            if (angle > 180) angle -= 360;  // set values of 180-360 to be from -180 to -1
        }     
        angle = Mathf.Clamp(angle, min, max);   // clamp value
        if (angle < 0) angle += 360;            // set angles lower than 0 to be 360 - x

        return angle;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        isDragging = false;
    }

}

/*
 * Eases the Vertical and Horizontal axes of CrossPlatformInputManager toward targets set by Gas
 * and Steer, and sets the Jump axis straight to the HandBrake value. Each setter stores a target
 * and raises a flag. Update clears that flag once the axis reaches zero.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class GasAndSteerControl : MonoBehaviour
{

    private bool gas;
    private bool steer;
    private bool handBrake;
    public float responseSpeed = 5.0f;

    private float gasToValue;
    private float steerToValue;
    private float handBrakeToValue;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        if (gas) {

            float value = CrossPlatformInputManager.GetAxis("Vertical");
            // MoveTowards steps by at most responseSpeed per second. At 5 and 60 frames per second
            // that is about 0.083 a frame, so going from 0 to 1 takes about 12 frames.
            float t = Mathf.MoveTowards(value, gasToValue, responseSpeed * Time.deltaTime);

            CrossPlatformInputManager.SetAxis("Vertical", t);

            // Tracking stops only when the axis lands exactly on zero, so a nonzero target keeps
            // being reapplied every frame.
            if(t==0f)
                gas = false;

        }

        if (steer)
        {

            float value = CrossPlatformInputManager.GetAxis("Horizontal");
            float t = Mathf.MoveTowards(value, steerToValue, responseSpeed * Time.deltaTime);

            CrossPlatformInputManager.SetAxis("Horizontal", t);

            if (t == 0f)
                steer = false;

        }

        if (handBrake) {

            // The hand brake value is applied in one step, without ramping.
            CrossPlatformInputManager.SetAxis("Jump", handBrakeToValue);

            if (handBrakeToValue == 0f)
                handBrake = false;

        }

    }

    public void Gas(float value) {
        gasToValue = value;
        gas = true;
    }

    public void Steer(float value) {
        steerToValue = value;
        steer = true;
    }
    public void HandBrake(float value) {
        handBrakeToValue = value;
        handBrake = true;
    }
}

/*
 * Remembers the car's position and rotation when the car-loaded event fires. ResetCar puts the car
 * back there and clears its rigidbody's linear and angular velocity. That event must arrive before
 * ResetCar is called, since car is unset until then.
 */
using EVP;
using UnityEngine;

/// <summary>
/// Puts the loaded car back where it was loaded, at rest.
/// </summary>
public class RecoverCar : MonoBehaviour
{
    private VehicleController car;
    private Vector3 startPosition;
    private Quaternion startRotation;

    void OnEnable()
    {
        EventManager.OnCarLoaded += CarLoaded;
    }

    void OnDisable()
    {
        EventManager.OnCarLoaded -= CarLoaded;
    }

    void CarLoaded(VehicleController vehicleController)
    {
        car = vehicleController;
        startPosition = car.transform.position;
        startRotation = car.transform.rotation;
    }

    public void ResetCar()
    {
        car.transform.position = startPosition;
        car.transform.rotation = startRotation;
        Rigidbody body = car.GetComponent<Rigidbody>();
        body.velocity = Vector3.zero;
        body.angularVelocity = Vector3.zero;
    }
}

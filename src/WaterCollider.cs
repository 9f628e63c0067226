/*
 * Trigger volume for water. Anything with a rigidbody that enters switches the camera to LookAt
 * and raises CarInWater. After 1.5 s of real time it raises CarCrashed, restores SmoothFollow and
 * resets the car through the RecoverCar that Awake finds by scene path.
 */
using EVP;
using UnityEngine;

public class WaterCollider : MonoBehaviour
{
    private RecoverCar recoverCar;

    public GameObject cameraController;

    private VehicleCameraController vcc;

    private void Awake()
    {
        vcc = cameraController.GetComponent<VehicleCameraController>();
        // Found by full hierarchy path; if that object is absent, GetComponent is called on null
        // and Awake throws.
        recoverCar = GameObject.Find("Canvas 2D/Main Panel/Recover Car").GetComponent<RecoverCar>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.attachedRigidbody)
        {
            StartCoroutine(WaitForResetCar(other));
        }
    }

    private System.Collections.IEnumerator WaitForResetCar(Collider other)
    {
        vcc.mode = VehicleCameraController.Mode.LookAt;

        EventManager.CarInWater();

        // Real time is unaffected by Time.timeScale, so the delay holds even while the game is
        // paused or slowed.
        yield return new WaitForSecondsRealtime(1.5f);

        EventManager.CarCrashed();
        vcc.mode = VehicleCameraController.Mode.SmoothFollow;
        recoverCar.ResetCar();
    }
    private void Update()
    {

    }

}

// Stand-in for the EVP vehicle physics plug-in: its components with the fields the game sets; no physics.
using UnityEngine;

namespace EVP
{
    public class VehicleController : MonoBehaviour { }

    public class VehicleStandardInput : MonoBehaviour
    {
        public VehicleController target;
    }

    public class VehicleCameraController : MonoBehaviour
    {
        public enum Mode { SmoothFollow, LookAt }
        public Mode mode;
    }
}

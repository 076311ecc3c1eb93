/*
 * Plain stand-in of the vehicle-physics package's camera: while enabled it keeps the camera at the
 * fixed position, looking at the target.
 */
using UnityEngine;

namespace EVP
{
    public class VehicleCameraController : MonoBehaviour
    {
        public Transform target;
        public Transform targetFixedPosition;

        void LateUpdate()
        {
            transform.position = targetFixedPosition.position;
            transform.LookAt(target);
        }
    }
}

using UnityEngine;

namespace ZenFulcrum.Track {
    /// <summary>
    /// The main camera outside play: eases toward the intro point, or the parking point once parked.
    /// </summary>
    public class StartUpCamera : MonoBehaviour {

        public Transform introPoint;

        public Transform parkingPoint;

        bool isParking;

        void Update() {
            Transform point = isParking ? parkingPoint : introPoint;
            transform.position = Vector3.Lerp(transform.position, point.position, Time.deltaTime * 3.5F);
            transform.rotation = Quaternion.RotateTowards(transform.rotation, point.rotation, (Time.deltaTime * 100));
        }

        public void ParkingCamera() {
            isParking = true;
        }
    }
}

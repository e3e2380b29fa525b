using UnityEngine;

namespace ZenFulcrum.Track {
    /// <summary>
    /// The main camera during play: eases toward the cart's current view point until a crash.
    /// </summary>
    public class SmoothFollow : MonoBehaviour {

        public static SmoothFollow _instance;

        public Transform[] views;

        int currentView;

        void Start() {
            _instance = this;
        }

        void Update() {
            transform.position = Vector3.Lerp(transform.position, views[currentView].position, Time.deltaTime * 3.5F);
            transform.rotation = Quaternion.RotateTowards(transform.rotation, views[currentView].rotation, (Time.deltaTime * 100));
        }

        public void SwitchCamera(int indx) {
            currentView = indx;
        }

        /// <summary>
        /// Stops following, so the camera holds where the crash happened.
        /// </summary>
        public void CrashCam() {
            enabled = false;
        }
    }
}

/*
 * Treats the loss of this object's ConfigurableJoint, which is removed when the joint breaks, as a
 * crash. On the first frame without a joint it plays clip 3 and calls LevelFailed. It then
 * disables and weights every TrackCart cached at Start and switches to the crash camera.
 */
using UnityEngine;
namespace ZenFulcrum.Track {
    public class CartJointCheck : MonoBehaviour {

        TrackCart[] allCarts;

        /// <summary>
        /// Makes the crash handling run once even though the joint stays missing on every later
        /// frame.
        /// </summary>
        bool gameIsRunning;

        // Use this for initialization
        void Start() {
            gameIsRunning = true;
            allCarts = FindObjectsOfType(typeof(TrackCart)) as TrackCart[];
        }

        // Update is called once per frame
        void Update() {
            if (gameObject.GetComponent<ConfigurableJoint>() == null&&gameIsRunning) {
                print("failed");
                gameIsRunning = false;
                AllSounds._instance.PlayClip(3);
                print("crashed");
                GameManager._instance.LevelFailed();
                foreach (var cart in allCarts) {
                    cart.enabled = false;
                    cart.gameObject.GetComponent<Rigidbody>().mass = 100;
                    // Runs once per cart inside the loop, so CrashCam is called as many times as
                    // there are carts.
                    GameObject.FindGameObjectWithTag("MainCamera").GetComponent<SmoothFollow>().CrashCam();
                }
            }
        }
    }

}

/*
 * Reacts to the names of the triggers the cart passes through. Each name test is independent, so
 * an object matches at most one branch, and adding a trigger means adding a name here. Start
 * caches objects tagged StationChars and every TrackCart, Characters and ConfigurableJoint.
 * Objects spawned later are missed. Tutorial triggers pause the game with timeScale 0 and show
 * hand hints. Stop triggers zero the brake target speed on the track under Cart1. Failure triggers
 * mark GameManager, and the remaining triggers switch cameras, joint limits or sounds.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ZenFulcrum.Track {
    public class CartTriggerCheck : MonoBehaviour {

        TrackCart[] allCarts;

        Characters[] allCharacters;

        GameObject[] allStationCharacters;

        ConfigurableJoint[] allJoints;

        // Use this for initialization
        void Start() {
            allStationCharacters = GameObject.FindGameObjectsWithTag("StationChars");
           allCarts = FindObjectsOfType(typeof(TrackCart)) as TrackCart[];
           allCharacters = FindObjectsOfType(typeof(Characters)) as Characters[];
           allJoints = FindObjectsOfType(typeof(ConfigurableJoint)) as ConfigurableJoint[];
        }

        void OnTriggerEnter(Collider other) {
            // "brakeTrigger" shows the brake help, while the separate name "breakTrigger" below
            // shows the switch help.
            if (other.gameObject.name == "brakeTrigger") {
                GameObject.Find("Verticle Slider").GetComponent<Slider>().enabled = true;
                print("apply breaks");
                GameManager._instance.firstBreakHelp = true;
                GameManager._instance.handStopAnimation.SetActive(true);
                // timeScale 0 freezes physics and every deltaTime-driven movement until other code
                // restores it. The slider is enabled first so the player can still act.
                Time.timeScale = 0;
                print(other.gameObject.name + " triggerd");
            }
            if (other.gameObject.name == "parkTrigger") {
                print("parked");
                GameManager._instance.CartParked();
                // Looks up the object named Cart1 and sets the brake target speed of its current
                // track to 0 to bring it to rest.
                GameObject.Find("Cart1").GetComponent<TrackCart>().CurrentTrack.brakes.targetSpeed = 0;
            }
            if (other.gameObject.name == "station1") {
                GameManager._instance.ReachedStation();
                GameObject.Find("Cart1").GetComponent<TrackCart>().CurrentTrack.brakes.targetSpeed = 0;

                // Each tagged object needs a Characters component, which then parents itself to
                // its cart and starts walking.
                foreach (var s in allStationCharacters) {
                    s.GetComponent<Characters>().ActivateStationCharacters();
                }
            }
            if (other.gameObject.name == "breakTrigger") {
                GameManager.gameIsActive = false;
                GameManager._instance.firstSwitchHelp = true;
                GameManager._instance.trackSwitchHandAnim.SetActive(true);
                Time.timeScale = 0;
            }
            if (other.gameObject.name == "trackCrossedTrigger") {
                GameManager._instance.isLevelFailed = true;
                // The failure flag is set first so it is already true when ReachedStation runs.
                GameManager._instance.ReachedStation();
            }
            if (other.gameObject.name == "levelFailedTrigger") {
                GameManager._instance.isLevelFailed = true;
                // Stops and weights the carts without calling LevelFailed here.
                foreach (var cart in allCarts) {
                    cart.enabled = false;
                    cart.gameObject.GetComponent<Rigidbody>().mass = 100;
                    cart.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
                }
            }
            if (other.gameObject.name == "AiBrakeTrigger") {
                GameManager.gameIsActive = false;
                GameManager._instance.AiCart.SetActive(true);
                // Moves the popup to the world origin, not to a local position.
                GameManager._instance.aiHelpPopUp.transform.position = new Vector3(0f, 0f, 0f);
                Time.timeScale = 0;
            }
            if (other.gameObject.name == "AiBrakeTrigger1") {
                GameManager._instance.AiCart.SetActive(true);
            }
            if (other.gameObject.name == "canSwitch") {
                GameObject.Find("Control").GetComponent<SpeedControl>().canSwitch = true;
            }
            if (other.gameObject.name == "cannotSwitch") {
                GameObject.Find("Control").GetComponent<SpeedControl>().canSwitch = false;
            }
            // Fails only near the top speed. For example, with cartMaxSpeed 60, speed 50 crashes
            // and 49.9 passes.
            if (other.gameObject.name == "speedCheck" && GameManager._instance.cartMainSpeed >= SpeedControl._instance.cartMaxSpeed - 10f) {
                print("crashed");
                GameManager._instance.LevelFailed();
                foreach (var chars in allCharacters) {
                    // Turns each passenger into a free, gravity-driven body. Unparenting lets it
                    // fall away from the cart while the die animation plays.
                    chars.gameObject.GetComponent<Rigidbody>().useGravity = true;
                    chars.gameObject.GetComponent<Rigidbody>().isKinematic = false;
                    chars.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                    chars.gameObject.GetComponent<Animator>().SetTrigger("die");
                    chars.gameObject.transform.parent = null;
                }
                foreach (var cart in allCarts) {
                    cart.enabled = false;
                    cart.gameObject.GetComponent<Rigidbody>().mass = 100;
                    // Called once per cart inside the loop.
                    GameObject.FindGameObjectWithTag("MainCamera").GetComponent<SmoothFollow>().CrashCam();
                }
            }
            if (other.gameObject.name == "cam0Trigger") {
                SmoothFollow._instance.SwitchCamera(0);
            }
            if (other.gameObject.name == "cam1Trigger") {
                SmoothFollow._instance.SwitchCamera(1);
            }
            if (other.gameObject.name == "cam2Trigger") {
                SmoothFollow._instance.SwitchCamera(2);
            }
            if (other.gameObject.name == "cam3Trigger") {
                SmoothFollow._instance.SwitchCamera(3);
            }
            if (other.gameObject.name == "cam4Trigger") {
                // cam4 and cam5 both defer to GameManager.ChangeCam instead of picking a numbered
                // view.
                GameManager._instance.ChangeCam();
            }
            if (other.gameObject.name == "cam5Trigger") {
                GameManager._instance.ChangeCam();
            }
            if(other.gameObject.name == "cartPhysicChanger") {
                foreach (var joints in allJoints) {
                    // Copies the trigger's integer into both break force and break torque of every
                    // joint cached at Start. This sets how hard the cart can be pushed before its
                    // joint breaks.
                    joints.GetComponent<ConfigurableJoint>().breakForce = other.gameObject.GetComponent<CartPhysicChanger>().breakTorque;
                    joints.GetComponent<ConfigurableJoint>().breakTorque = other.gameObject.GetComponent<CartPhysicChanger>().breakTorque;
                }
            }

            // These three sound names match the animation triggers in Characters, so a passenger's
            // pose change and its clip start from the same volume.
            if (other.gameObject.name == "exitedAnimOnUpwards") {
                Debug.Log("Upwards");
                AllSounds._instance.PlayClip(0);
            }
            if (other.gameObject.name == "exitedAnimDownUpwards") {
                Debug.Log("Downwards");
                AllSounds._instance.PlayClip(2);
            }
            if (other.gameObject.name == "idleNonLoopTrigger") {
                AllSounds._instance.PlayClip(1);
            }
        }
    }
}

using UnityEngine;
using UnityEngine.UI;

namespace ZenFulcrum.Track {
    /// <summary>
    /// The speed slider and the track switch button; each answers the hints that hold the ride.
    /// </summary>
    public class SpeedControl : MonoBehaviour {

        public static SpeedControl _instance;

        public float cartMaxSpeed;

        public bool canSwitch;

        Vector3 aiHelpPopUpPos;

        void Start() {
            _instance = this;
            aiHelpPopUpPos = GameManager._instance.aiHelpPopUp.transform.position;
        }

        /// <summary>
        /// Called by the "Verticle Slider" when it moves: its value of 0 to 1 sets the share of
        /// cartMaxSpeed that TrackMain's brakes aim for.
        /// </summary>
        public void ChangeSpeed() {
            GameObject.Find("TrackMain").GetComponent<Track>().brakes.targetSpeed = GameObject.Find("Verticle Slider").GetComponent<Slider>().value * cartMaxSpeed;
            if (GameManager._instance.firstAccelHelp) {
                GameManager._instance.firstAccelHelp = false;
                GameManager._instance.handAnimation.SetActive(false);
                GameManager.gameIsActive = true;
            }
            if (GameManager._instance.firstBreakHelp) {
                GameManager._instance.firstBreakHelp = false;
                GameManager._instance.handStopAnimation.SetActive(false);
                Time.timeScale = 1;
            }
            // AiBrakeTrigger shows the AI popup by moving it to the origin.
            if (GameManager._instance.aiHelpPopUp.transform.position == Vector3.zero) {
                GameManager._instance.aiHelpPopUp.transform.position = aiHelpPopUpPos;
                Time.timeScale = 1;
                GameManager.gameIsActive = true;
            }
        }

        public void SwitchTrack() {
            if (!canSwitch) {
                return;
            }
            print("track switched");
            if (GameManager._instance.firstSwitchHelp) {
                GameManager._instance.firstSwitchHelp = false;
                GameManager._instance.trackSwitchHandAnim.SetActive(false);
                Time.timeScale = 1;
                GameManager.gameIsActive = true;
            }
        }
    }
}

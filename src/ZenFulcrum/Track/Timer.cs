using UnityEngine;
using UnityEngine.UI;

namespace ZenFulcrum.Track {
    /// <summary>
    /// The level's time left, counted down in scaled time during play and shown as m:ss; at 0:00 the
    /// level fails.
    /// </summary>
    public class Timer : MonoBehaviour {

        public float Minutes;

        public float Seconds;

        bool isRunning;

        public void StartTime() {
            isRunning = true;
        }

        void Update() {
            if (!isRunning || !GameManager.gameIsActive) {
                return;
            }
            Seconds -= Time.deltaTime;
            if (Seconds < 0 && Minutes > 0) {
                Minutes--;
                Seconds += 60;
            }
            if (Seconds <= 0 && Minutes <= 0) {
                Seconds = 0;
                isRunning = false;
                GameManager._instance.LevelFailed();
            }
            GetComponent<Text>().text = Minutes + ":" + ((int)Seconds).ToString("00");
        }
    }
}

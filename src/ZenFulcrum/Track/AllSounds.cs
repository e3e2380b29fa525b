/*
 * Plays one of the ride's four clips by index at the object's position, only while the saved
 * soundKey is 0; Start publishes the instance in _instance for other scripts.
 */
using UnityEngine;

namespace ZenFulcrum.Track {
    /// <summary>
    /// The ride's sounds: 0 upwards, 1 idle, 2 downwards, 3 crash.
    /// </summary>
    public class AllSounds : MonoBehaviour {

        public static AllSounds _instance;

        public AudioClip[] clips;

        void Start() {
            _instance = this;
        }

        public void PlayClip(int indx) {
            if (PlayerPrefs.GetInt("soundKey") == 0) {
                AudioSource.PlayClipAtPoint(clips[indx], transform.position);
            }
        }
    }
}

// Stand-in for the track and cart physics extension (namespace ZenFulcrum.Track). No physics is
// here: a track keeps its brakes' target speed and a cart the track it is on.
using UnityEngine;

namespace ZenFulcrum.Track {
    public class Track : MonoBehaviour {
        public Brakes brakes = new Brakes();

        public class Brakes {
            public float targetSpeed;
        }
    }

    public class TrackCart : MonoBehaviour {
        public Track CurrentTrack;
    }
}

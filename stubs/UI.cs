// Stand-in for the Unity engine's UI components (namespace UnityEngine.UI): nothing is drawn, each
// keeps the value the game's scripts set.
using System;

namespace UnityEngine.UI {
    public class Text : Behaviour {
        public string text = "";
    }

    public class Image : Behaviour {
        public float alpha = 1;

        /// <summary>
        /// Keeps the target alpha at once; there is no fade to draw.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => this.alpha = alpha;
    }

    public class Slider : Behaviour {
        float current;
        public Action<float> onValueChanged;

        /// <summary>
        /// Held between 0 and 1; a change is handed to onValueChanged.
        /// </summary>
        public float value {
            get => current;
            set {
                current = Math.Clamp(value, 0f, 1f);
                onValueChanged?.Invoke(current);
            }
        }
    }
}

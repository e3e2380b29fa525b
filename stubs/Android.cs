// Stand-in for the Android bridge of the Unity engine. No device is here: an object records the
// calls made on it, and startActivity prints the intent it is given.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class AndroidJavaObject {
        public readonly string className;
        public readonly List<string> calls = new List<string>();

        public AndroidJavaObject(string className) {
            this.className = className;
        }

        public void Call(string methodName, params object[] args) {
            Call<AndroidJavaObject>(methodName, args);
            if (methodName == "startActivity") {
                var intent = (AndroidJavaObject)args[0];
                Debug.Log("start activity: " + intent.className + " " + string.Join(", ", intent.calls));
            }
        }

        /// <summary>
        /// Records the call; an object answer is this object, as the intent's builder calls return.
        /// </summary>
        public T Call<T>(string methodName, params object[] args) {
            calls.Add(methodName + "(" + string.Join(", ", args.Select(a => a is AndroidJavaObject o ? o.className : a)) + ")");
            return this is T self ? self : default;
        }

        /// <summary>
        /// A static field: its name for a string, else an object named after it.
        /// </summary>
        public T GetStatic<T>(string fieldName) => (T)(typeof(T) == typeof(string) ? (object)fieldName : new AndroidJavaObject(className + "." + fieldName));
    }

    public class AndroidJavaClass : AndroidJavaObject {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

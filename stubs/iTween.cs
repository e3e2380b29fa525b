// Small working replacement for the iTween tweening library: MoveTo moves the local x and RotateFrom
// turns from the given angles back to the object's own local rotation, over "time" after "delay"
// with the easing, frame by frame in scaled time. A new tween on an object takes over its running
// tween of the same kind.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour {
    public enum EaseType { easeOutExpo, easeOutElastic }

    string kind;
    float time, delay, elapsed, fromX, toX;
    Quaternion fromRotation, toRotation;
    EaseType easeType;

    public static Hashtable Hash(params object[] args) {
        var hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2) {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args) {
        var tween = Launch(target, "move", args);
        tween.fromX = target.transform.localPosition.x;
        tween.toX = Convert.ToSingle(args["x"]);
    }

    public static void RotateFrom(GameObject target, Hashtable args) {
        var tween = Launch(target, "rotate", args);
        tween.toRotation = target.transform.localRotation;
        tween.fromRotation = Quaternion.Euler(Convert.ToSingle(args["x"] ?? 0), Convert.ToSingle(args["y"] ?? 0), Convert.ToSingle(args["z"] ?? 0));
        target.transform.localRotation = tween.fromRotation;
    }

    static iTween Launch(GameObject target, string kind, Hashtable args) {
        var tween = target.components.OfType<iTween>().FirstOrDefault(t => t.kind == kind) ?? target.AddComponent<iTween>();
        tween.kind = kind;
        tween.time = Convert.ToSingle(args["time"] ?? 1);
        tween.delay = Convert.ToSingle(args["delay"] ?? 0);
        tween.easeType = Enum.Parse<EaseType>((args["easetype"] ?? EaseType.easeOutExpo).ToString());
        tween.elapsed = 0;
        return tween;
    }

    void Update() {
        elapsed += Time.deltaTime;
        if (elapsed < delay) {
            return;
        }
        float t = Math.Min((elapsed - delay) / time, 1);
        float eased = t == 1 ? 1 : easeType == EaseType.easeOutElastic
            ? MathF.Pow(2, -10 * t) * MathF.Sin((t * 10 - 0.75f) * 2 * MathF.PI / 3) + 1
            : 1 - MathF.Pow(2, -10 * t);
        if (kind == "move") {
            var position = transform.localPosition;
            position.x = fromX + (toX - fromX) * eased;
            transform.localPosition = position;
        } else {
            transform.localRotation = Quaternion.SlerpUnclamped(fromRotation, toRotation, eased);
        }
        if (t == 1) {
            Destroy(this);
        }
    }
}

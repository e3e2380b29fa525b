// The start: does the engine player's part on the stand-in engine of stubs/. It loads the game's
// scenes and hands typed touches and physics contacts to the scripts, one command a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Commands {
    /// <summary>
    /// The static constructor runs before Main, so Runtime.scenes is filled before the first load
    /// command names a scene.
    /// </summary>
    static Commands() {
        Scenes.Register();
    }

    /// <summary>
    /// The first argument names the first scene, LevelSelection by default.
    /// </summary>
    public static void Main(string[] args) {
        Run("load " + (args.Length > 0 ? args[0] : "LevelSelection"));
        string line;
        while ((line = Console.ReadLine()) != null) {
            Run(line);
        }
    }

    public static void Run(string line) {
        Console.WriteLine("> " + line);
        // Empty entries are dropped, so repeated spaces are ignored and a blank line gives no
        // words; a name holding a space can't be passed as an argument, which is why slide looks
        // up "Verticle Slider" itself.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string argument = words.ElementAtOrDefault(1);
        try {
            switch (words.FirstOrDefault()) {
                // A blank line: FirstOrDefault gives null and nothing runs.
                case null:
                    break;
                case "load":
                    Frame(() => Application.LoadLevel(argument));
                    break;
                case "send":
                    var receiver = Find(argument);
                    if (receiver) {
                        Frame(() => receiver.SendMessage(words[2], words.ElementAtOrDefault(3)));
                    }
                    break;
                case "click":
                    var tapped = Find(argument);
                    // A level tile's BoxCollider stays disabled until the level is unlocked, so
                    // clicking a locked tile does nothing.
                    if (tapped && tapped.GetComponent<BoxCollider>() is BoxCollider box && box.enabled) {
                        Frame(() => tapped.SendMessage("OnMouseDown"));
                    }
                    break;
                case "slide":
                    var slider = Find("Verticle Slider")?.GetComponent<Slider>();
                    if (slider && slider.enabled) {
                        // The Slider stub clamps to 0..1 and calls onValueChanged, which in a
                        // level scene runs SpeedControl.ChangeSpeed: "slide 0.5" sets the brakes'
                        // target to 0.5 × 60 = 30, and "slide 2" acts as 1.
                        Frame(() => slider.value = Number(argument));
                    }
                    break;
                case "enter":
                    var cart = GameObject.Find("Cart1");
                    // A name not found makes a new, untagged object; "enter station1" reuses the
                    // level's station1, whose tag matches its name.
                    var trigger = FindOrMake(argument);
                    var collider = trigger.GetComponent<Collider>() ?? trigger.AddComponent<BoxCollider>();
                    // The cart plus every object with a Rigidbody anywhere beneath it: in a level
                    // scene Cart1, rider1 and rider2, but not stationChar1 while it is a root
                    // object.
                    var riding = Runtime.objects.Where(o => o == cart || o.GetComponent<Rigidbody>() != null && RidesOn(o.transform, cart.transform)).ToArray();
                    Frame(() => Array.ForEach(riding, o => o.SendMessage("OnTriggerEnter", collider)));
                    break;
                case "hit":
                    var other = FindOrMake(argument);
                    Frame(() => GameObject.Find("Cart1").SendMessage("OnCollisionEnter", new Collision { gameObject = other }));
                    break;
                case "strain":
                    float force = Number(argument);
                    var joints = UnityEngine.Object.FindObjectsOfType(typeof(ConfigurableJoint)).OfType<ConfigurableJoint>();
                    // Every ConfigurableJoint whose breakForce is below the force is destroyed;
                    // the level cart's joint has 2000, so "strain 2500" breaks it and "strain
                    // 2000" does not.
                    Frame(() => joints.Where(j => j.breakForce < force).ToList().ForEach(UnityEngine.Object.Destroy));
                    break;
                case "wait":
                    // 30 steps of 1/30 s per second asked, rounded: "wait 2" runs 60 steps, "wait
                    // 0.01" none.
                    for (int frame = 0; frame < Math.Round(Number(argument) * 30); frame++) {
                        Runtime.Step(1f / 30);
                    }
                    break;
                case "show":
                    Show();
                    break;
                default:
                    Console.WriteLine("unknown command " + words[0]);
                    break;
            }
        } catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentNullException) {
            Console.WriteLine("cannot run: " + line);
        }
    }

    /// <summary>
    /// The frame in which the event happens, then the next one, where a newly loaded scene starts.
    /// </summary>
    static void Frame(Action events) {
        // Both steps are given 0 where wait gives 1/30 per frame.
        Runtime.Step(0, events);
        Runtime.Step(0);
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same on any machine locale.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    static GameObject Find(string name) {
        var found = GameObject.Find(name);
        if (!found) {
            Console.WriteLine("no object " + name);
        }
        return found;
    }

    static GameObject FindOrMake(string name) => GameObject.Find(name) ?? new GameObject(name);

    /// <summary>
    /// Walks up the parents: true when cart is any ancestor, such as view0 under Cart1; false for
    /// the cart itself and for root objects.
    /// </summary>
    static bool RidesOn(Transform transform, Transform cart) => transform.parent != null && (transform.parent == cart || RidesOn(transform.parent, cart));

    static void Show() {
        Console.WriteLine("scene " + Application.loadedLevelName);
        foreach (var shown in Runtime.objects.Where(o => o.activeInHierarchy)) {
            var text = shown.GetComponent<Text>();
            var image = shown.GetComponent<Image>();
            // Line breaks become spaces so each object keeps one output line; alpha is printed
            // only when it is not 1, so BgFadeObj shows "alpha 0" until it fades.
            Console.WriteLine("  " + shown.name + (text ? " \"" + text.text.Replace("\n", " ") + "\"" : "") + (image && image.alpha != 1 ? " alpha " + image.alpha : ""));
        }
        Console.WriteLine("saved: " + string.Join(", ", PlayerPrefs.saved.Select(p => p.Key + "=" + p.Value)));
    }
}

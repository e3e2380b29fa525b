// The game's scenes in build order, each with only the objects, names, tags and field values that
// the scripts look up or use: no art and no layout. The plain values are the scenes' data.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using ZenFulcrum.Track;

static class Scenes {
    public static void Register() {
        Add("Menu", () => Make("MainMenu").AddComponent<MainMenu>());
        Add("Store", () => { });
        Add("Loading", () => Make("Loading").AddComponent<Loading>());
        Add("LevelSelection", LevelSelectionScene);
        Add("CoasterSelection", CoasterSelectionScene);
        for (int level = 1; level <= 15; level++) {
            // The copy is needed because a for loop has one variable for all its iterations:
            // lambdas capturing level would all see 16 when they run, while each copy gives LevelN
            // its own n from 1 to 15.
            int number = level;
            Add("Level" + level, () => LevelScene(number));
        }
        Add("LevelComplete", LevelCompleteScene);
        Add("LevelFailed", LevelFailedScene);
    }

    /// <summary>
    /// Appends a name and builder pair; nothing is built until the builder is called.
    /// </summary>
    static void Add(string name, Action build) => Runtime.scenes.Add(new KeyValuePair<string, Action>(name, build));

    static GameObject Make(string name, GameObject parent = null, string tag = "Untagged", float x = 0, float y = 0, float z = 0) {
        var made = new GameObject(name) { tag = tag };
        made.transform.parent = parent?.transform;
        // The parent is set first, so x, y and z are relative to it: view0 at x -3 under Cart1
        // moves with the cart, and a null parent leaves a root object.
        made.transform.localPosition = new Vector3(x, y, z);
        return made;
    }

    static GameObject Hidden(string name, GameObject parent = null) {
        var hidden = Make(name, parent);
        // Deactivated after it is made, so GameManager's hand hints, the timer and AiCart start
        // out of sight, and the show command lists them only once a script activates them.
        hidden.SetActive(false);
        return hidden;
    }

    static Text Label(string name, string text = "") {
        var label = Make(name).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// The main camera, and the see-through image that fades in before a scene change.
    /// </summary>
    static GameObject CameraAndFade() {
        var fade = Make("BgFadeObj");
        // The UI stub's Image starts at alpha 1, so the fade is set to 0 here for BgFade.FadeOut
        // to raise to 1.
        fade.AddComponent<Image>().alpha = 0;
        fade.AddComponent<BgFade>();
        var camera = Make("Main Camera", tag: "MainCamera");
        camera.AddComponent<Camera>();
        // Returned for CoasterSelection's CameraObj; the other scenes ignore it.
        return camera;
    }

    static void LevelSelectionScene() {
        var selection = Make("LevelSelection").AddComponent<LevelSelection>();
        selection.allLevels = Make("allLevels");
        selection.levels = new GameObject[15];
        selection.levelsL = new GameObject[15];
        for (int i = 0; i < 15; i++) {
            selection.levels[i] = Make("level" + (i + 1), selection.allLevels);
            var tile = selection.levels[i].AddComponent<LoadCurrentLevel>();
            // One-based, like the Level1 to Level15 scene names.
            tile.currentLevel = i + 1;
            tile.enabled = false;
            // Script and collider both start disabled, so a locked tile ignores the click command
            // until LevelSelection.CheckLocks enables them.
            selection.levels[i].AddComponent<BoxCollider>().enabled = false;
            selection.levelsL[i] = Make("levelLock" + (i + 1), selection.levels[i]);
        }
        selection.posses = new float[] { 0, -900, -1800, -2700, -3600 };
        selection.totalCoinsTxt = Label("coinsText");
        CameraAndFade();
        // Buying all levels sets unlockLevels to levels.Length, 15 here.
        Make("InAppPurchaseManager").AddComponent<InAppPurchaseManager>();
    }

    static void CoasterSelectionScene() {
        var camera = CameraAndFade();
        var selection = Make("CoasterSelection").AddComponent<CoasterSlection>();
        selection.allCoasters = Make("allCoasters");
        selection.totalCoinsTxt = Label("coinsText");
        selection.allCarts = new GameObject[6];
        selection.allCoasterLocks = new GameObject[6];
        selection.allCost = new[] { 0, 1000, 2000, 3000, 4000, 5000 };
        var spots = new GameObject[6];
        for (int i = 0; i < 6; i++) {
            selection.allCarts[i] = Make("cartModel" + (i + 1), selection.allCoasters);
            var tile = Make("cartTile" + (i + 1), selection.allCoasters).AddComponent<LoadCurrentCart>();
            // The chained assignment gives both fields i + 1, from 1 to 6.
            tile.currentCart = tile.cartIndx = i + 1;
            // One object is both the tile's lockImg and allCoasterLocks[i], made as a child of the
            // tile.
            tile.lockImg = selection.allCoasterLocks[i] = Make("cartLock" + (i + 1), tile.gameObject);
            // Root objects 10 apart along x at y 3, z -8: cartSpot1 at x 0 up to cartSpot6 at x
            // 50.
            spots[i] = Make("cartSpot" + (i + 1), x: i * 10, y: 3, z: -8);
        }
        selection.Char1MovePos = spots[0];
        selection.Char2MovePos = spots[1];
        selection.Char3MovePos = spots[2];
        selection.Char4MovePos = spots[3];
        selection.Char5MovePos = spots[4];
        selection.Char6MovePos = spots[5];
        selection.CameraObj = camera;
        selection.posses = new float[] { 0, -30 };
        selection.continueBtn = Make("continueBtn");
        // continueBtn alone carries an Image; show prints its alpha whenever it is not 1.
        selection.continueBtn.AddComponent<Image>();
        selection.buyBtn = Make("buyBtn");
        selection.shareBtn = Make("shareBtn");
        selection.watchVideoBtn = Make("watchVideoBtn");
        selection.watchVideoBtn2 = Make("watchVideoBtn2");
        selection.watchVideoBtn3 = Make("watchVideoBtn3");
        selection.watchVideoBtn4 = Make("watchVideoBtn4");
        selection.watchVideoBtn5 = Make("watchVideoBtn5");
        selection.watchVideoBtn6 = Make("watchVideoBtn6");
        // The show command prints this line break as a space.
        selection.viewsText = Label("viewsText", "Watch 5\nvideos to unlock");
        Make("InAppPurchaseManager").AddComponent<InAppPurchaseManager>();
    }

    static void LevelScene(int level) {
        // SpeedControl.ChangeSpeed finds this object by the name TrackMain.
        var track = Make("TrackMain").AddComponent<Track>();
        // The enter and hit commands and the passenger's currentCart all look for the name Cart1.
        var cart = Make("Cart1");
        cart.AddComponent<TrackCart>().CurrentTrack = track;
        cart.AddComponent<Rigidbody>();
        var joint = cart.AddComponent<ConfigurableJoint>();
        // With both limits at 2000, the strain command destroys this joint only for a force above
        // 2000.
        joint.breakForce = joint.breakTorque = 2000;
        cart.AddComponent<CartTriggerCheck>();
        cart.AddComponent<CartCollisionCheck>();
        cart.AddComponent<CartJointCheck>();
        // Six children cartModel1 to cartModel6 fill allCoasters indexes 0 to 5.
        cart.AddComponent<CurrentCoasterCart>().allCoasters = Enumerable.Range(1, 6).Select(i => Make("cartModel" + i, cart)).ToArray();

        var camera = Make("Main Camera", tag: "MainCamera", y: 20, z: -30);
        camera.AddComponent<Camera>();
        // Four views under the cart at x -3, -1, 1 and 3 (i * 2 - 3), 3 up and 6 behind, so they
        // move with it; SwitchCamera picks among indexes 0 to 3.
        camera.AddComponent<SmoothFollow>().views = Enumerable.Range(0, 4).Select(i => Make("view" + i, cart, x: i * 2 - 3, y: 3, z: -6).transform).ToArray();
        var startUp = camera.AddComponent<StartUpCamera>();
        startUp.introPoint = Make("introPoint", y: 10, z: -20).transform;
        startUp.parkingPoint = Make("parkingPoint", x: 10, y: 5, z: 10).transform;
        Make("driverCam", cart, "driverCam", y: 1).AddComponent<Camera>().enabled = false;

        var manager = Make("GameManager").AddComponent<GameManager>();
        manager.currentLevel = level;
        manager.handAnimation = Hidden("handAnimation");
        manager.handStopAnimation = Hidden("handStopAnimation");
        manager.trackSwitchHandAnim = Hidden("trackSwitchHandAnim");
        manager.pausePage = Make("pausePage");
        // Placed off the origin on purpose: SpeedControl records this position at Start and takes
        // the origin to mean the popup is shown, so starting at zero would make any slider move
        // count as closing it.
        manager.aiHelpPopUp = Make("aiHelpPopUp", y: -1000);
        manager.HUD = Make("HUD");
        manager.timer = Hidden("timer", manager.HUD);
        manager.timer.AddComponent<Text>();
        // Minutes 2 with Seconds 0: the first running frame of 1/30 s takes Seconds below 0,
        // borrows a minute and shows 1:59.
        manager.timer.AddComponent<Timer>().Minutes = 2;
        manager.AiCart = Hidden("AiCart");

        var control = Make("Control").AddComponent<SpeedControl>();
        // A slider value of 0.5 then gives the brakes a target speed of 30.
        control.cartMaxSpeed = 60;
        // The value passed is ignored: ChangeSpeed reads this slider again by its name.
        Make("Verticle Slider", manager.HUD).AddComponent<Slider>().onValueChanged = value => control.ChangeSpeed();
        // The order gives the indexes AllSounds uses; a path that doesn't load as an AudioClip
        // leaves null at its index.
        Make("AllSounds").AddComponent<AllSounds>().clips = new[] { "upwardsSound", "idleSound", "downwardsSound", "crashSound" }.Select(path => Resources.Load(path) as AudioClip).ToArray();

        Rider("rider1", cart, x: -0.5f);
        Rider("rider2", cart, x: 0.5f);
        var seat = Make("seat3", cart, z: -1);
        // The passenger starts beside the cart as a root object, with seat3 given both by name and
        // by transform.
        var passenger = Rider("stationChar1", null, x: 4, z: -1);
        passenger.gameObject.tag = "StationChars";
        passenger.isStationCharacter = true;
        passenger.currentCart = "Cart1";
        passenger.currentTargetPos = seat.name;
        passenger.target = seat.transform;
        // The tag matches the name, so "enter station1" or "enter stop1" hands the scripts a
        // trigger with that tag.
        Make("station1", tag: "station1");
        Make("stop1", tag: "stop1");
        Make("cartPhysicChanger").AddComponent<CartPhysicChanger>().breakTorque = 800;
    }

    /// <summary>
    /// A character held in place on its seat until a crash throws it off.
    /// </summary>
    static Characters Rider(string name, GameObject cart, float x, float z = 0) {
        var rider = Make(name, cart, x: x, y: 1, z: z);
        rider.AddComponent<Animator>();
        var body = rider.AddComponent<Rigidbody>();
        body.useGravity = false;
        body.isKinematic = true;
        var character = rider.AddComponent<Characters>();
        character.speed = 2;
        // Matches the y of 1 given to Make above.
        character.currentYpos = 1;
        return character;
    }

    static void LevelCompleteScene() {
        var complete = Make("LevelComplete").AddComponent<LevelComplete>();
        complete.totalCoinsTxt = Label("coinsText");
        complete.levelScoreTxt = Label("levelScoreText");
        complete.totalScoreTxt = Label("totalScoreText");
        complete.homeBtn = Make("homeBtn");
        complete.shareBtn = Make("shareBtn");
        complete.continueBtn = Make("continueBtn");
        complete.mgBtn = Make("mgBtn");
        CameraAndFade();
    }

    /// <summary>
    /// Unlike LevelComplete, this scene has a retryBtn but no levelScoreText, shareBtn or
    /// continueBtn.
    /// </summary>
    static void LevelFailedScene() {
        var failed = Make("LevelFailed").AddComponent<LevelFailed>();
        failed.totalCoinsTxt = Label("coinsText");
        failed.totalScoreTxt = Label("totalScoreText");
        failed.homeBtn = Make("homeBtn");
        failed.retryBtn = Make("retryBtn");
        failed.mgBtn = Make("mgBtn");
        CameraAndFade();
    }
}

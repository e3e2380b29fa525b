/*
 * Runs the coaster selection screen. Start forces coaster1 unlocked, hides the video buttons and
 * shows the cart for continueIndx, which defaults to 1. Each frame, Update glides the camera to
 * the matching CharNMovePos and slides allCoasters toward posses[indx]. Unlock state is stored in
 * PlayerPrefs as the keys "coaster1" to "coaster6" with the value "unlock", and coins are stored
 * in the int "totalMoney". The static currentCoaster, set by CheckCurrentIndx, carries the choice
 * into later scenes, where CurrentCoasterCart reads it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
public class CoasterSlection : MonoBehaviour {

    public GameObject allCoasters;
    /// <summary>
    /// One-based coaster number. It is static, so it outlives scene loads.
    /// </summary>
    public static int currentCoaster;
    public Text totalCoinsTxt;
    public static CoasterSlection _instance;
    public GameObject[] allCarts;
    public GameObject continueBtn;
    public GameObject buyBtn;
    public GameObject shareBtn;
    /// <summary>
    /// allCost[i] is the price of coaster i+1. allCarts and allCoasterLocks use the same offset.
    /// </summary>
    public int[] allCost;
    public GameObject[] allCoasterLocks;
    public GameObject watchVideoBtn;
    public GameObject watchVideoBtn2;
    public GameObject watchVideoBtn3;
    public GameObject watchVideoBtn4;
    public GameObject watchVideoBtn5;
    public GameObject watchVideoBtn6;

    public GameObject Char1MovePos;
    public GameObject Char2MovePos;
    public GameObject Char3MovePos;
    public GameObject Char4MovePos;
    public GameObject Char5MovePos;
    public GameObject Char6MovePos;
    public GameObject CameraObj;
    AudioClip btnSound;
    /// <summary>
    /// Page index into posses. nextLevels and preLevels keep it at 0 or 1.
    /// </summary>
    int indx;
    public float[] posses;
    /// <summary>
    /// One-based number of the coaster being viewed.
    /// </summary>
    public int continueIndx;
    public Text viewsText;
    /// <summary>
    /// Rewarded videos still needed before Reward unlocks coaster3.
    /// </summary>
    public int videoViews = 5;
    // Use this for initialization
    void Start() {
        btnSound = Resources.Load("buttonSound") as AudioClip;
        _instance = this;
        totalCoinsTxt.text = PlayerPrefs.GetInt("totalMoney").ToString();
        MainMenu.currentSceneLoaded = "CoasterSelection";
        // Runs on every Start, so coaster1 can never stay locked.
        PlayerPrefs.SetString("coaster1", "unlock");
        _instance.buyBtn.SetActive(false);
        watchVideoBtn.SetActive(false);
        watchVideoBtn2.SetActive(false);
        watchVideoBtn3.SetActive(false);
        watchVideoBtn4.SetActive(false);
        watchVideoBtn5.SetActive(false);
        watchVideoBtn6.SetActive(false);
       
        // A zero value from the inspector is treated as the first coaster.
        if (continueIndx == 0) {
            continueIndx = 1;
        }

        _instance.CheckCurrentIndx(continueIndx);
    }

    /// <summary>
    /// Marks coasters 2 to 6 locked. The checks in this class only compare against "unlock", so any
    /// other value counts as locked.
    /// </summary>
    void LockAllCosasters() {
        PlayerPrefs.SetString("coaster2", "lock");
        PlayerPrefs.SetString("coaster3", "lock");
        PlayerPrefs.SetString("coaster4", "lock");
        PlayerPrefs.SetString("coaster5", "lock");
        PlayerPrefs.SetString("coaster6", "lock");
    }

    void UnlockCoasters() {
        PlayerPrefs.SetString("coaster1", "unlock");
        PlayerPrefs.SetString("coaster2", "unlock");
        PlayerPrefs.SetString("coaster3", "unlock");
        PlayerPrefs.SetString("coaster4", "unlock");
        PlayerPrefs.SetString("coaster5", "unlock");
        PlayerPrefs.SetString("coaster6", "unlock");
    }

    public void UnlockAllCoastersOnPurchase() {
        UnlockCoasters();
        // Reloading the scene makes every component run Start again after the new unlock values
        // are saved.
        Application.LoadLevel(Application.loadedLevel);
    }

    // Update is called once per frame
    void Update() {
        // The lerp factor is deltaTime*3.5; at 60 fps that is about 0.058, so about 5.8% of the
        // remaining distance is covered per frame. Rotation turns at up to 100 degrees per second.
        // A continueIndx outside 1 to 6 leaves the camera where it is.
        if (continueIndx == 1) {
            CameraObj.transform.position = Vector3.Lerp(CameraObj.transform.position, Char1MovePos.transform.position, Time.deltaTime * 3.5F);
            CameraObj.transform.rotation = Quaternion.RotateTowards(CameraObj.transform.rotation, Char1MovePos.transform.rotation, (Time.deltaTime * 100));
        }
        if (continueIndx == 2) {
            CameraObj.transform.position = Vector3.Lerp(CameraObj.transform.position, Char2MovePos.transform.position, Time.deltaTime * 3.5F);
            CameraObj.transform.rotation = Quaternion.RotateTowards(CameraObj.transform.rotation, Char2MovePos.transform.rotation, (Time.deltaTime * 100));
        }
        if (continueIndx == 3) {
            CameraObj.transform.position = Vector3.Lerp(CameraObj.transform.position, Char3MovePos.transform.position, Time.deltaTime * 3.5F);
            CameraObj.transform.rotation = Quaternion.RotateTowards(CameraObj.transform.rotation, Char3MovePos.transform.rotation, (Time.deltaTime * 100));
        }
        if (continueIndx == 4) {
            CameraObj.transform.position = Vector3.Lerp(CameraObj.transform.position, Char4MovePos.transform.position, Time.deltaTime * 3.5F);
            CameraObj.transform.rotation = Quaternion.RotateTowards(CameraObj.transform.rotation, Char4MovePos.transform.rotation, (Time.deltaTime * 100));
        }
        if (continueIndx == 5) {
            CameraObj.transform.position = Vector3.Lerp(CameraObj.transform.position, Char5MovePos.transform.position, Time.deltaTime * 3.5F);
            CameraObj.transform.rotation = Quaternion.RotateTowards(CameraObj.transform.rotation, Char5MovePos.transform.rotation, (Time.deltaTime * 100));
        }
        if (continueIndx == 6) {
            CameraObj.transform.position = Vector3.Lerp(CameraObj.transform.position, Char6MovePos.transform.position, Time.deltaTime * 3.5F);
            CameraObj.transform.rotation = Quaternion.RotateTowards(CameraObj.transform.rotation, Char6MovePos.transform.rotation, (Time.deltaTime * 100));
        }
        // Only X is animated. At 60 fps the factor is about 0.167, so a page slide settles within
        // a few dozen frames.
        allCoasters.transform.localPosition = Vector3.Lerp(allCoasters.transform.localPosition, new Vector3(posses[indx], allCoasters.transform.localPosition.y, allCoasters.transform.localPosition.z), Time.deltaTime * 10F);
    }

    public void nextLevels() {
        // Increments and then caps at 1, so posses needs at least two entries.
        indx++;
        if (indx >= 1) {
            indx = 1;
        }
    }

    public void preLevels() {
        indx--;
        if (indx <= 0) {
            indx = 0;
        }
    }

    void LoadOnBack() {
        Application.LoadLevel("LevelSelection");
    }

    void OnContinue() {
        // Builds the target scene name for the Loading scene; for example, selectedLevel 3 gives
        // "Level3".
        Loading.nextlevel = "Level" + LevelSelection.selectedLevel;
        Application.LoadLevel("Loading");
    }

    public void LoadLevelSeletion() {
        if (PlayerPrefs.GetInt("soundKey") == 0) {
            AudioSource.PlayClipAtPoint(btnSound, Camera.main.transform.position);
        }
        GameObject.Find("BgFadeObj").GetComponent<BgFade>().FadeOut();
        // Waits 0.3 s so the fade can play first. Invoke finds the method by its string name, so
        // renaming LoadOnBack stops the load without a compile error.
        Invoke("LoadOnBack", .3f);
    }

    public void ContinueGame() {
        print("indx " + continueIndx);
        print(PlayerPrefs.GetString("coaster" + continueIndx));
        // Only an unlocked coaster proceeds. For a locked one, the press does nothing.
        if (PlayerPrefs.GetString("coaster" + continueIndx) == "unlock") {
            if (PlayerPrefs.GetInt("soundKey") == 0) {
                AudioSource.PlayClipAtPoint(btnSound, Camera.main.transform.position);
            }
            GameObject.Find("BgFadeObj").GetComponent<BgFade>().FadeOut();
            Invoke("OnContinue", .3f);
        }
    }
   public void BuyCoaster() {
        // Needs the coaster to be still locked and enough coins. For example, continueIndx 3
        // checks and charges allCost[2]. The unlock is saved and the cart refreshed before the
        // coins are deducted and the display and lock icon updated.
        if (PlayerPrefs.GetString("coaster" + continueIndx) != "unlock" && PlayerPrefs.GetInt("totalMoney") >= allCost[continueIndx - 1]) {
            print("buy now" + continueIndx);
            PlayerPrefs.SetString("coaster" + continueIndx, "unlock");
            _instance.CheckCurrentIndx(continueIndx);
            // Fades the continue button to full opacity over 0.2 s. The last argument makes the
            // fade ignore timeScale.
            continueBtn.GetComponent<Image>().CrossFadeAlpha(1f, .2f, true);
            PlayerPrefs.SetInt("totalMoney", PlayerPrefs.GetInt("totalMoney") - allCost[continueIndx - 1]);
            totalCoinsTxt.text = PlayerPrefs.GetInt("totalMoney").ToString();
            allCoasterLocks[continueIndx - 1].SetActive(false);
        }
    }
    void LoadOnStore() {
        Application.LoadLevel("Store");
    }

    void LoadOnHome() {
        Application.LoadLevel("Menu");
    }
    public void LoadStore() {
        if (PlayerPrefs.GetInt("soundKey") == 0) {
            AudioSource.PlayClipAtPoint(btnSound, Camera.main.transform.position);
        }
        GameObject.Find("BgFadeObj").GetComponent<BgFade>().FadeOut();
        Invoke("LoadOnStore", .3f);
    }
    public void GoToHome() {
        if (PlayerPrefs.GetInt("soundKey") == 0) {
            AudioSource.PlayClipAtPoint(btnSound, Camera.main.transform.position);
        }
        GameObject.Find("BgFadeObj").GetComponent<BgFade>().FadeOut();
        Invoke("LoadOnHome", .3f);
    }
    public void MoreGames() {
        if (PlayerPrefs.GetInt("soundKey") == 0) {
            AudioSource.PlayClipAtPoint(btnSound, Camera.main.transform.position);
        }
        print("more games call here");
        // Hands the market URI to the platform, which opens the store search.
        Application.OpenURL("market://search?q=pub:Sample Studio");
    }

    /// <summary>
    /// Each case hides all carts, shows allCarts[currentIndx-1] and records currentCoaster. Values
    /// outside 1 to 6 match no case and change nothing, and allCarts needs at least currentIndx
    /// entries.
    /// </summary>
    public void CheckCurrentIndx(int currentIndx) {
        switch (currentIndx) {
            case 1:
                print("this is cart 1");
                for (int i = 0; i < allCarts.Length; i++) {
                    allCarts[i].SetActive(false);
                }
                allCarts[currentIndx - 1].SetActive(true);
                currentCoaster = 1;
                break;
            case 2:
                print("this is cart 1");
                for (int i = 0; i < allCarts.Length; i++) {
                    allCarts[i].SetActive(false);
                }
                allCarts[currentIndx - 1].SetActive(true);
                currentCoaster = 2;
                break;
            case 3:
                for (int i = 0; i < allCarts.Length; i++) {
                    allCarts[i].SetActive(false);
                }
                allCarts[currentIndx - 1].SetActive(true);
                currentCoaster = 3;
                break;
            case 4:
                for (int i = 0; i < allCarts.Length; i++) {
                    allCarts[i].SetActive(false);
                }
                allCarts[currentIndx - 1].SetActive(true);
                currentCoaster = 4;
                break;
            case 5:
                for (int i = 0; i < allCarts.Length; i++) {
                    allCarts[i].SetActive(false);
                }
                allCarts[currentIndx - 1].SetActive(true);
                currentCoaster = 5;
                break;
            case 6:
                for (int i = 0; i < allCarts.Length; i++) {
                    allCarts[i].SetActive(false);
                }
                allCarts[currentIndx - 1].SetActive(true);
                currentCoaster = 6;
                break;
        }

    }

    public void ShareNow() {
        print("share now");
    }

    public void UnlockAllCoasters() {
        print("unlock here");
        // Starts the purchase for the fifth entry of InAppPurchaseManager.allSkus.
        GoogleIAB.purchaseProduct(InAppPurchaseManager.allSkus[4]);
    }


    public void WatchVideo() {
        // Shows the ad only when the rewardedVideo placement is ready; otherwise it shows a
        // waiting toast.
        if (Advertisement.IsReady("rewardedVideo")) {
            Advertisement.Show("rewardedVideo", new ShowOptions {
                resultCallback = result => {
                    Debug.Log("UnityAdsss=" + result);
                    // Compares the result's name, so skipped or failed views grant nothing.
                    if (result.ToString() == "Finished") {
                        Reward();
                    }
                }
            });
        }
        else {
            gameConfigs.mee.jarToast("Video is getting ready, please wait");
        }
    }

    public void CoinsVideo() {
        if (Advertisement.IsReady("rewardedVideo")) {
            Advertisement.Show("rewardedVideo", new ShowOptions {
                resultCallback = result => {
                    Debug.Log("UnityAdsss=" + result);
                    if (result.ToString() == "Finished") {
                        gameConfigs.mee.jarToast("Congratulations! 500 Coins added");
                        // Adds 500 coins to the saved total, then refreshes the label from
                        // PlayerPrefs.
                        PlayerPrefs.SetInt("totalMoney", PlayerPrefs.GetInt("totalMoney") + 500);
                        totalCoinsTxt.text = PlayerPrefs.GetInt("totalMoney").ToString();
                    }
                }
            });
        }
        else {
            gameConfigs.mee.jarToast("Video is getting ready, please wait");
        }

    }

    public void Reward() {
        // Counts down while more than one view remains. The call made when videoViews is 1 unlocks
        // instead. With the default of 5, the first four finished videos bring it down to 1, and
        // the fifth one unlocks.
        if (videoViews > 1) {
            videoViews--;
        }
       else {
            AfterWatchingVideos();
        }

        viewsText.text = "Watch " + videoViews + "\nvideos to unlock";
    }

    public void AfterWatchingVideos() {
        // Always unlocks coaster3, whatever continueIndx is.
        PlayerPrefs.SetString("coaster3", "unlock");
        watchVideoBtn.SetActive(false);
        Application.LoadLevel(Application.loadedLevel);
    }
   /// <summary>
   /// Unlocks any index. Only 2 to 6 have a button to hide, and the scene is then reloaded.
   /// </summary>
   public void AfterWatchingVideosforCoaster(int CurrentIndex) {
        PlayerPrefs.SetString("coaster" + CurrentIndex, "unlock");
        if (CurrentIndex == 2) {
            watchVideoBtn2.SetActive(false);
        }
        if (CurrentIndex == 3) {
            watchVideoBtn3.SetActive(false);
        }
        if (CurrentIndex == 4) {
            watchVideoBtn4.SetActive(false);
        }
        if (CurrentIndex == 5) {
            watchVideoBtn5.SetActive(false);
        }
        if (CurrentIndex == 6) {
            watchVideoBtn6.SetActive(false);
        }
        Application.LoadLevel(Application.loadedLevel);
    }
}

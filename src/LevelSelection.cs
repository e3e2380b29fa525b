/*
 * Runs the level-selection screen. The saved unlockLevels count decides which level tiles are
 * playable and which page of tiles the strip starts on, and the next and previous buttons move
 * that page index. Update keeps tweening the strip toward the x position stored for the current
 * page, while the other buttons play a click and then change scene or start a purchase.
 */
using UnityEngine;
using UnityEngine.UI;
using Prime31;

public class LevelSelection : MonoBehaviour
{
	public static int selectedLevel;
	public GameObject[] levels;
	public GameObject[] levelsL;
	public GameObject allLevels;
	public Text totalCoinsTxt;
	private AudioClip btnSound;
	public static LevelSelection _instance;
	private int indx;
	public float[] posses;

	void Start ()
	{
		// Maps the unlock count to a page index: below 4 gives 0, 4 to 6 gives 1, 7 to 9 gives 2,
		// 10 to 12 gives 3, and 13 or more gives 4. For example, 8 unlocked starts on page 2.
		// posses needs an entry for each index from 0 to 4.
		if (PlayerPrefs.GetInt ("unlockLevels") < 4) {
			indx = 0;
		}
		if (PlayerPrefs.GetInt ("unlockLevels") >= 4 && PlayerPrefs.GetInt ("unlockLevels") < 7) {
			indx = 1;
		}
		if (PlayerPrefs.GetInt ("unlockLevels") >= 7 && PlayerPrefs.GetInt ("unlockLevels") < 10) {
			indx = 2;
		}
		if (PlayerPrefs.GetInt ("unlockLevels") >= 10 && PlayerPrefs.GetInt ("unlockLevels") < 13) {
			indx = 3;
		}
		if (PlayerPrefs.GetInt ("unlockLevels") >= 13) {
			indx = 4;
		}
		_instance = this;
		btnSound = Resources.Load ("buttonSound")as AudioClip;
		totalCoinsTxt.text = PlayerPrefs.GetInt ("totalMoney").ToString ();
		print ("time " + Time.timeScale);
		// A fresh save reads 0, and raising it to 1 before CheckLocks keeps the first tile open.
		// The page index was computed earlier, but 0 and 1 both map to page 0.
		if (PlayerPrefs.GetInt ("unlockLevels") == 0) {
			PlayerPrefs.SetInt ("unlockLevels", 1);
		}
		CheckLocks ();
		MainMenu.currentSceneLoaded = "LevelSelection";
	}

	public void CheckLocks ()
	{
		// Stops at the last tile, since the saved count can exceed the number of tiles.
		for (int i = 0; i < PlayerPrefs.GetInt ("unlockLevels") && i < levels.Length; i++) {
			// levelsL is indexed in parallel with levels. Hiding the lock overlay and enabling the
			// tile's LoadCurrentLevel and collider makes that tile clickable.
			levelsL [i].SetActive (false);
			levels [i].GetComponent<LoadCurrentLevel> ().enabled = true;
			levels [i].GetComponent<BoxCollider> ().enabled = true;
		}
	}

	public void SelectCurrentLevel ()
	{
	}

	void Update ()
	{
		// The tween is issued every frame with the current page's x, so an index change from
		// nextLevels or preLevels takes effect on the next frame.
		iTween.MoveTo (allLevels.gameObject, iTween.Hash ("x", posses [indx], "time", 0.8, "islocal", true, "delay", 0, "easetype", "easeOutExpo"));
	}

	public void nextLevels ()
	{
		indx++;
		// Clamps the page index to 4, the highest page Start can choose.
		if (indx >= 4) {
			indx = 4;
		}
	}

	public void preLevels ()
	{
		print ("pre");
		indx--;
		if (indx <= 0) {
			indx = 0;
		}
	}

	void LoadOnBack ()
	{
		Application.LoadLevel ("Menu");
	}

	void LoadOnStore ()
	{
		Application.LoadLevel ("Store");
	}

	public void LoadMenu ()
	{
		if (PlayerPrefs.GetInt ("soundKey") == 0) {
			AudioSource.PlayClipAtPoint (btnSound, Camera.main.transform.position);
		}
		GameObject.Find ("BgFadeObj").GetComponent<BgFade> ().FadeOut ();
		Invoke ("LoadOnBack", 0.3f);
	}

	public void LoadStore ()
	{
		if (PlayerPrefs.GetInt ("soundKey") == 0) {
			AudioSource.PlayClipAtPoint (btnSound, Camera.main.transform.position);
		}
		GameObject.Find ("BgFadeObj").GetComponent<BgFade> ().FadeOut ();
		Invoke ("LoadOnStore", 0.3f);
	}

	public void MoreGames ()
	{
		if (PlayerPrefs.GetInt ("soundKey") == 0) {
			AudioSource.PlayClipAtPoint (btnSound, Camera.main.transform.position);
		}
		Application.OpenURL ("market://search?q=pub:Example Studio");
	}

	public void UnlockAllLevels ()
	{
		// Starts the purchase for the SKU at index 5 of InAppPurchaseManager.allSkus.
		GoogleIAB.purchaseProduct (InAppPurchaseManager.allSkus [5]);
	}
}

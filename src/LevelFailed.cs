/*
 * Drives the level-failed screen. On load it animates the three buttons in, shows the saved coin
 * and score totals, records the scene name in MainMenu.currentSceneLoaded and schedules an ad
 * action. Each public button handler plays the click clip when soundKey is 0. Most of them also
 * fade the background and load the next scene through Invoke after 0.3 s, so the fade runs before
 * the scene changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelFailed : MonoBehaviour
{
	public Text totalCoinsTxt, totalScoreTxt;
	public GameObject homeBtn, retryBtn, mgBtn;
	private AudioClip btnSound;

	void Start ()
	{

		btnSound = Resources.Load ("buttonSound")as AudioClip;
		// Each button swings in from -90 degrees on local x. Delays of 0.1, 0.3 and 0.6 s stagger
		// home, more-games and retry.
		iTween.RotateFrom (homeBtn.gameObject, iTween.Hash ("x", -90, "y", 0, "islocal", true, "time", 1.5f, "delay", 0.1f, "easetype", iTween.EaseType.easeOutElastic));
		iTween.RotateFrom (retryBtn.gameObject, iTween.Hash ("x", -90, "y", 0, "islocal", true, "time", 1.5f, "delay", 0.6f, "easetype", iTween.EaseType.easeOutElastic));
		iTween.RotateFrom (mgBtn.gameObject, iTween.Hash ("x", -90, "y", 0, "islocal", true, "time", 1.5f, "delay", 0.3f, "easetype", iTween.EaseType.easeOutElastic));
		totalCoinsTxt.text = PlayerPrefs.GetInt ("totalMoney").ToString ();
		totalScoreTxt.text = PlayerPrefs.GetInt ("totalScore").ToString ();
		MainMenu.currentSceneLoaded = "LevelFailed";

		// The ad action waits 0.75 s, after the buttons have started animating. ShowAd skips it
		// when gameConfigs.mee is null or destroyed.
		Invoke ("ShowAd", 0.75f);

	}

	void ShowAd ()
	{
		if (gameConfigs.mee) {
			gameConfigs.mee.runActions (gameConfigs.LEVELFAIL_page, 2);
		}
	}

	void Update ()
	{
	}

	void OnRetry ()
	{
		// selectedLevel is only advanced when a level is completed, so retry rebuilds the same
		// level name through the Loading scene; for example, level 4 gives Level4.
		Loading.nextlevel = "Level" + LevelSelection.selectedLevel;
		Application.LoadLevel ("Loading");
	}

	void OnHome ()
	{ 
		Application.LoadLevel ("Menu");
	}

	public void RetryGame ()
	{
		if (PlayerPrefs.GetInt ("soundKey") == 0) {
			AudioSource.PlayClipAtPoint (btnSound, Camera.main.transform.position);
		}
		GameObject.Find ("BgFadeObj").GetComponent<BgFade> ().FadeOut ();
		Invoke ("OnRetry", 0.3f);
	}

	public void GoToHome ()
	{
		if (PlayerPrefs.GetInt ("soundKey") == 0) {
			AudioSource.PlayClipAtPoint (btnSound, Camera.main.transform.position);
		}
		GameObject.Find ("BgFadeObj").GetComponent<BgFade> ().FadeOut ();
		Invoke ("OnHome", 0.3f);
	}

	public void MoreGames ()
	{
		if (PlayerPrefs.GetInt ("soundKey") == 0) {
			AudioSource.PlayClipAtPoint (btnSound, Camera.main.transform.position);
		}
		Application.OpenURL ("market://search?q=pub:Example Studio");
		print ("more games call here");
	}


	void LoadOnStore ()
	{
		if (PlayerPrefs.GetInt ("soundKey") == 0) {
			AudioSource.PlayClipAtPoint (btnSound, Camera.main.transform.position);
		}
		Application.LoadLevel ("Store");
	}

	public void LoadStore ()
	{
		if (PlayerPrefs.GetInt ("soundKey") == 0) {
			AudioSource.PlayClipAtPoint (btnSound, Camera.main.transform.position);
		}
		GameObject.Find ("BgFadeObj").GetComponent<BgFade> ().FadeOut ();
		Invoke ("LoadOnStore", 0.3f);
	}
}

/*
 * Drives the level-complete screen. It animates the four buttons in, shows total coins, the static
 * GameManager.levelScore and the total score, records the scene name, and submits the saved total
 * score to the leaderboard named by GSConfig.LeaderBoardID. An ad and an achievement check follow
 * after short Invoke delays. Button handlers play the click clip when soundKey is 0 and load
 * scenes after 0.3 s, while ShareNow sends an Android text-share intent instead.
 */
using UnityEngine;

namespace ZenFulcrum.Track
{
	using System;
	using UnityEngine.UI;
	using UnityEngine.Advertisements;

	public class LevelComplete : MonoBehaviour
	{
		public Text totalCoinsTxt, levelScoreTxt, totalScoreTxt;
		public GameObject homeBtn, shareBtn, continueBtn, mgBtn;
		private AudioClip btnSound;
		#region Native Share for android
		/// <summary>
		/// ShareNow places subject and body in the share intent's extras.
		/// </summary>
		private static String subject = "Rollercoaster Simulator Rush";
		private static String body = "https://play.google.com/store/apps/details?id=com.example.coastergame";

		#endregion

		void Start ()
		{
			btnSound = Resources.Load ("buttonSound")as AudioClip;
			// Staggered entry: home at 0.1 s, share at 0.2, more games at 0.4 and continue at 0.6,
			// each rotating in from -90 degrees on local x.
			iTween.RotateFrom (homeBtn.gameObject, iTween.Hash ("x", -90, "y", 0, "islocal", true, "time", 1.5f, "delay", 0.1f, "easetype", iTween.EaseType.easeOutElastic));
			iTween.RotateFrom (shareBtn.gameObject, iTween.Hash ("x", -90, "y", 0, "islocal", true, "time", 1.5f, "delay", 0.2f, "easetype", iTween.EaseType.easeOutElastic));
			iTween.RotateFrom (continueBtn.gameObject, iTween.Hash ("x", -90, "y", 0, "islocal", true, "time", 1.5f, "delay", 0.6f, "easetype", iTween.EaseType.easeOutElastic));
			iTween.RotateFrom (mgBtn.gameObject, iTween.Hash ("x", -90, "y", 0, "islocal", true, "time", 1.5f, "delay", 0.4f, "easetype", iTween.EaseType.easeOutElastic));
			totalCoinsTxt.text = PlayerPrefs.GetInt ("totalMoney").ToString ();
			// levelScore is static and was set by GameManager.CheckLevel for the finished level,
			// so it survives the scene change.
			levelScoreTxt.text = GameManager.levelScore.ToString ();
			totalScoreTxt.text = PlayerPrefs.GetInt ("totalScore").ToString ();
			print ("unlocked levels  " + PlayerPrefs.GetInt ("unlockLevels"));
			MainMenu.currentSceneLoaded = "LevelComplete";

			// Submits the cumulative total, which GameManager.LevelComplete has already increased
			// before loading this scene.
			Prime31.PlayGameServices.submitScore (GSConfig.LeaderBoardID, PlayerPrefs.GetInt ("totalScore"), string.Empty);
			Invoke ("ShowAd", 0.75f);
			Invoke ("CheckAch", 1);
		}

		void CheckAch ()
		{
			GSConfig.CheckAchievments ();
		}

		void ShowAd ()
		{
			// Unity Ads is tried first. Only when it is not ready does the gameConfigs.mee action
			// run, and then only if that object exists.
			if (Advertisement.IsReady ("")) {
				var options = new ShowOptions ();
				options.resultCallback = result => {
					Debug.Log ("UnityAdsss=" + result.ToString ());
				};

				Advertisement.Show (null, options);
			} else if (gameConfigs.mee) {
				gameConfigs.mee.runActions (gameConfigs.LEVELFAIL_page, 2);
			}
			print ("show ad");
		}

		void OnRetry ()
		{
			// Despite its name, this returns to level selection, where the newly unlocked level
			// can be picked.
			Application.LoadLevel ("LevelSelection");
		}

		void OnHome ()
		{
			Application.LoadLevel ("Menu");
		}

		public void ContinueGame ()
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

		public void ShareNow ()
		{
			if (PlayerPrefs.GetInt ("soundKey") == 0) {
				AudioSource.PlayClipAtPoint (btnSound, Camera.main.transform.position);
			}
			print ("share call here");
			#region native android
			print ("facebook");

			AndroidJavaClass intentClass = new AndroidJavaClass ("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject ("android.content.Intent");

			// Builds an ACTION_SEND intent of type text/plain, limited to a single app package.
			// Because it goes through the Java bridge, it only works on the Android player.
			intentObject.Call<AndroidJavaObject> ("setAction", intentClass.GetStatic<string> ("ACTION_SEND"));
			intentObject.Call<AndroidJavaObject> ("setType", "text/plain");
			intentObject.Call<AndroidJavaObject> ("setPackage", "com.facebook.katana");
			intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_SUBJECT"), subject);
			intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_TEXT"), body);

			AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");

			// Starting the intent from UnityPlayer's current activity opens the share screen over
			// the game.
			currentActivity.Call ("startActivity", intentObject);

			#endregion
		}

		void LoadOnStore ()
		{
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
}

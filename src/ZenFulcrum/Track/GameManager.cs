/*
 * Controls the flow of one level. A six-second intro runs on the start-up camera, then play uses
 * the follow camera, HUD and timer, and the level ends by handing off to the level-complete or
 * level-failed scene. Other scripts report events through the static _instance: CartParked,
 * ReachedStation and LevelFailed. Each event swaps cameras and schedules the next step with
 * Invoke. The static gameIsActive and gameIsPause flags and the static levelScore and levelMoney
 * are shared with other scripts and, being static, outlive the scene.
 */
using UnityEngine;

namespace ZenFulcrum.Track
{
	public class GameManager : MonoBehaviour
	{
		public static bool gameIsActive = false;
		public int currentLevel;
		public GameObject handAnimation;
		public GameObject handStopAnimation;
		public GameObject trackSwitchHandAnim;
		public GameObject pausePage;
		public GameObject aiHelpPopUp;
		public static GameManager _instance;
		public GameObject HUD;

		public static bool gameIsPause;
		public GameObject timer;

		public float cartMainSpeed;
		public GameObject AiCart;
		[HideInInspector]
		public bool isLevelFailed = false;
		/// <summary>
		/// Set by CheckLevel and read after the scene changes; for example, the LevelComplete scene
		/// shows levelScore.
		/// </summary>
		public static int levelScore, levelMoney;
		private int camIndx = 1;
		public bool firstAccelHelp, firstBreakHelp, firstSwitchHelp;

		void Start ()
		{
			if (gameConfigs.mee) {
				gameConfigs.mee.runActions (gameConfigs.INGAME_page, 1);
			}
			isLevelFailed = false;
			pausePage.SetActive (false);
			// Keeps the screen from dimming while the level runs.
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
			_instance = this;
			// The start-up camera runs the intro, and StartGame later hands over to SmoothFollow.
			GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<SmoothFollow> ().enabled = false;
			GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<StartUpCamera> ().enabled = true;
			gameIsActive = false;
			HUD.SetActive (false);
			// gameIsActive stays false for the six-second intro, so both pause methods refuse to
			// pause until StartGame runs.
			Invoke ("StartGame", 6);
		}
	
		void Update ()
		{
			// Mirrors the target speed of the TrackMain object's brakes every frame.
			cartMainSpeed = GameObject.Find ("TrackMain").GetComponent<Track> ().brakes.targetSpeed;
		}

		/// <summary>
		/// Works as a toggle. It pauses only when play is active and not already paused. Any other
		/// state, including an inactive game, takes the resume path, which restores time scale 1
		/// and shows the HUD.
		/// </summary>
		public void PauseOnQuit ()
		{
			if (!gameIsPause && gameIsActive) {
				pausePage.SetActive (true);
				gameIsPause = true;
				HUD.SetActive (false);
				Time.timeScale = 0;
			} else {
				Time.timeScale = 1;
				pausePage.SetActive (false);
				gameIsPause = false;
				HUD.SetActive (true);
			}
		}

		/// <summary>
		/// Unlike PauseOnQuit, this pause only goes one way: it freezes time only when play is
		/// active and not already paused.
		/// </summary>
		public void PauseGame ()
		{
			if (!gameIsPause && gameIsActive) {
				pausePage.SetActive (true);
				gameIsPause = true;
				HUD.SetActive (false);
				Time.timeScale = 0;
			}
		}

		public void ChangeCam ()
		{
			// camIndx 1 means the main camera is live. Each call enables one camera and disables
			// the other.
			if (camIndx == 1) {
				GameObject.FindWithTag ("MainCamera").GetComponent<Camera> ().enabled = false;
				GameObject.FindWithTag ("driverCam").GetComponent<Camera> ().enabled = true;
				camIndx = 2;
				print ("cam 2");

			} else {
				GameObject.FindWithTag ("MainCamera").GetComponent<Camera> ().enabled = true;
				GameObject.FindWithTag ("driverCam").GetComponent<Camera> ().enabled = false;
				camIndx = 1;
				print ("cam 1");
			}

		}

		void StartGame ()
		{
			gameIsActive = true;
			HUD.SetActive (true);
			GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<SmoothFollow> ().enabled = true;
			GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<StartUpCamera> ().enabled = false;
			timer.GetComponent<Timer> ().StartTime ();
			print ("levelSelection current level " + LevelSelection.selectedLevel);
			// CheckLevel runs after gameIsActive is set to true, so level 1 can turn it back off
			// while its hand tutorial shows.
			CheckLevel ();
		}

		public void CartParked ()
		{
			gameIsActive = false;
			HUD.SetActive (false);
			GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<SmoothFollow> ().enabled = false;
			GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<StartUpCamera> ().enabled = true;
			GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<StartUpCamera> ().ParkingCamera ();
			// Level 15 and above return to the menu through Loading without calling LevelComplete,
			// so no money, score or unlock is saved on that path.
			if (LevelSelection.selectedLevel >= 15) {
				print ("game complete");
				Loading.nextlevel = "Menu";
				Application.LoadLevel ("Loading");

			} else {
				Invoke ("LevelComplete", 4);
			}
		}

		public void ReachedStation ()
		{
			HUD.SetActive (false);
			GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<SmoothFollow> ().enabled = false;
			GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<StartUpCamera> ().enabled = true;
			GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<StartUpCamera> ().ParkingCamera ();
			// Six seconds after the station stop, play resumes, unless the level has failed in the
			// meantime.
			Invoke ("AfterStation", 6);
		}

		void AfterStation ()
		{
			if (isLevelFailed) {
				Application.LoadLevel ("LevelFailed");
				return;
			}
			gameIsActive = true;
			HUD.SetActive (true);
			GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<SmoothFollow> ().enabled = true;
			GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<StartUpCamera> ().enabled = false;
			// FindWithTag returns a single object, so only the first stop and station found with
			// these tags are deactivated.
			GameObject.FindWithTag ("stop1").SetActive (false);
			GameObject.FindWithTag ("station1").SetActive (false);
		}
	
		void LevelComplete ()
		{
			if (!isLevelFailed) {
				PlayerPrefs.SetInt ("totalMoney", (PlayerPrefs.GetInt ("totalMoney")) + levelMoney);
				PlayerPrefs.SetInt ("totalScore", (PlayerPrefs.GetInt ("totalScore")) + levelScore);
				// The unlock count only moves forward. Finishing level 3 with 3 unlocked stores 4,
				// while replaying level 1 with 4 unlocked leaves it at 4.
				if (LevelSelection.selectedLevel >= PlayerPrefs.GetInt ("unlockLevels")) {
					PlayerPrefs.SetInt ("unlockLevels", LevelSelection.selectedLevel + 1);
				}
				// Incremented after the unlock check, so the saved count is based on the finished
				// level's number.
				LevelSelection.selectedLevel++;
				Application.LoadLevel ("LevelComplete");

			} else {
				Application.LoadLevel ("LevelFailed");
			}
		}

		public void LevelFailed ()
		{ 
			gameIsActive = false;
			HUD.SetActive (false);
			SmoothFollow._instance.SwitchCamera (1);
			// The failure scene loads 3 s after the camera switch.
			Invoke ("OnLevelFailed", 3);
		}

		void OnLevelFailed ()
		{
			Application.LoadLevel ("LevelFailed");
		}

		void CheckLevel ()
		{
			// Every level sets levelMoney equal to levelScore. A level number outside 1 to 15
			// matches no case and leaves both statics at their previous values.
			switch (LevelSelection.selectedLevel) { 
			case 1:
				// Level 1 shows the acceleration hand tutorial and keeps gameIsActive false, so
				// pausing is refused until something else sets the flag.
				firstAccelHelp = true;
				_instance.handAnimation.SetActive (true);
				gameIsActive = false;
				levelScore = 1000;
				levelMoney = levelScore;
				break;
			
			case 2:
				gameIsActive = true;
				timer.SetActive (true);
				levelScore = 2000;
				levelMoney = levelScore;
				break;
			
			case 3:
				gameIsActive = true;
				timer.SetActive (true);
				levelScore = 2500;
				levelMoney = levelScore;
				break;
			case 4:
				gameIsActive = true;
				timer.SetActive (true);
				levelScore = 3000;
				levelMoney = levelScore;
				break;
			case 5:
				gameIsActive = true;
				timer.SetActive (true);
				levelScore = 4500;
				levelMoney = levelScore;
				break;
			case 6:
				gameIsActive = true;
				timer.SetActive (true);
				levelScore = 6000;
				levelMoney = levelScore;
				// Only level 6 overrides the timer, setting it to 3 minutes 0 seconds; the other
				// levels keep the Timer's own values.
				timer.GetComponent<Timer> ().Minutes = 3f;
				timer.GetComponent<Timer> ().Seconds = 0f;
				break;
			
			case 7:
				gameIsActive = true;
				timer.SetActive (true);
				levelScore = 7500;
				levelMoney = levelScore;
				break;
			
			case 8:
				gameIsActive = true;
				timer.SetActive (true);
				levelScore = 8000;
				levelMoney = levelScore;
				break;
			
			case 9:
				gameIsActive = true;
				timer.SetActive (true);
				levelScore = 8500;
				levelMoney = levelScore;
				break;
			
			case 10:
				gameIsActive = true;
				timer.SetActive (true);
				levelScore = 9000;
				levelMoney = levelScore;
				break;
			
			case 11:
				gameIsActive = true;
				timer.SetActive (true);
				levelScore = 9000;
				levelMoney = levelScore;
				break;
			
			case 12:
				gameIsActive = true;
				timer.SetActive (true);
				levelScore = 9000;
				levelMoney = levelScore;
				break;
			
			case 13:
				gameIsActive = true;
				timer.SetActive (true);
				levelScore = 9000;
				levelMoney = levelScore;
				break;
			
			case 14:
				gameIsActive = true;
				timer.SetActive (true);
				levelScore = 9000;
				levelMoney = levelScore;
				break;
			
			case 15:
				gameIsActive = true;
				timer.SetActive (true);
				levelScore = 9000;
				levelMoney = levelScore;
				break;
			}
		}
	}

}

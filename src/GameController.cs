/*
 * Runs one level scene. On start it reads the saved level number from PlayerPrefs, writing 1 if
 * none is saved, and instantiates the matching entry of levels; on level 1 it also freezes time
 * behind a message until messagehide resumes it. ShowGameWinDialogue and ShowGameLoseDialogue each
 * open their panel two seconds later and freeze time. The panels' textCountingScript counters call
 * back assigningText or assigningLoseText by name, and those add the earned cash to PlayerPrefs.
 * Buttons route through gamePlayButtonClick by button name, and scene changes go through
 * LevelCoroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI ;
using UnityEngine.SceneManagement;
public class GameController : MonoBehaviour {
	public GameObject playerGameobject;
	public GameObject NoVideoText;
	public GameObject loadingScreen;
	private AsyncOperation async;
	public static int LoadedLevel;
	/// <summary>
	/// Latch that keeps the lose panel from opening more than once; a win beyond level 1 or the
	/// first lose panel sets it, and reviveFunction clears it.
	/// </summary>
	public bool gameWinlose;
	public GameObject[] levels;
	public GameObject winPanel;
	public GameObject winBeforePanelImage;
	public GameObject losePanel;
	public GameObject loseBeforePanelImage;
	public GameObject pausePanel;

	public GameObject tutorialPanel;
	public GameObject autoshoot;
	public GameObject manualshoot;
	public GameObject firebutton;
	public GameObject headTorchLight;
	public Text[] winningTexts;
	public Text[] loseTexts;
	private int textCounter;
	private int totalWinningReward;
	private int zombiesKilled;
	private int killingReward;
	private int levelReward;

	private int TotalAssigningTestFinalChapi;

	private static int addsCounter;
	public GameObject message;

	void Start () {
      
		// This runs before SpawningLevel writes the default, so on a first launch with no saved
		// key GetInt gives 0 and no message shows.
		if (PlayerPrefs.GetInt (PP.LevelToLoadPrefs) == 1) {
			Time.timeScale = 0;
			message.SetActive (true);
            }

		firebutton.SetActive (false);
		gameWinlose = false;
		// Invoke runs on scaled time, so while the level-1 message holds timeScale at 0 this check
		// waits until messagehide resumes time.
		Invoke ("hideBanner", 0.5f);
		AudioListener.volume = 1;
		SpawningLevel ();
        }
	public void messagehide(){
		message.SetActive (false);
		Time.timeScale = 1;
	}
	public void AutoShooting(){
		manualshoot.SetActive (true);
		autoshoot.SetActive (false);
		firebutton.SetActive (false);
		// After AutoShooting, Pointer.autocheck is false and the fire button is hidden;
		// ManualShooting sets the opposite state.
		Pointer.autocheck = false;
    }
	public void ManualShooting(){
		manualshoot.SetActive (false);
		autoshoot.SetActive (true);
		firebutton.SetActive (true);
		Pointer.autocheck = true;
		}

		void hideBanner(){
		if (PlayerPrefs.GetInt (PP.LevelToLoadPrefs) == 1) {
			tutorialPanel.SetActive (true);
			Invoke ("hideTutorial", 2);
		
                }
           }
		void hideTutorial(){
		tutorialPanel.SetActive (false);
	  }
		void SpawningLevel(){
	
		if (PlayerPrefs.HasKey (PP.LevelToLoadPrefs)){

               }else{
			PlayerPrefs.SetInt (PP.LevelToLoadPrefs, 1);
               }
		LoadedLevel = PlayerPrefs.GetInt (PP.LevelToLoadPrefs);
		// Saved levels are 1-based and the array is 0-based, so saved level 3 instantiates
		// levels[2]; a value outside 1..levels.Length throws here.
		Instantiate (levels [LoadedLevel - 1]);
    }
	


	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			AudioListener.volume = 0;
			pausePanel.SetActive (true);
			Time.timeScale = 0;
        }
    }

	public void ShowGameWinDialogue(){
		Invoke ("showWinBeforePanelImage", 2f);

		// The next level unlocks only when the level just won is the highest unlocked one, so
		// replaying an older level leaves progress alone; winning level 4 with 4 unlocked stores
		// 5.
		if (PlayerPrefs.GetInt (PP.LevelToLoadPrefs) == PlayerPrefs.GetInt (PP.UnlockedLevelPrefs)) {
			PlayerPrefs.SetInt (PP.UnlockedLevelPrefs, PlayerPrefs.GetInt (PP.UnlockedLevelPrefs) + 1);
			Debug.Log (PlayerPrefs.GetInt (PP.UnlockedLevelPrefs));
    }

		// On any level but the first, a win sets the latch, so a later lose panel stays hidden.
		if (LoadedLevel != 1 && gameWinlose == false) {
			gameWinlose = true;
   
    }
         }
	void showWinBeforePanelImage(){
		winPanel.SetActive (true);
		Time.timeScale = 0;
    }
	//counting texts of the win panel: kills, their cash, the level's reward and the total, which is earned once
	void assigningText(){
		zombiesKilled = Level2.zombieCountingCash;
		killingReward = Level2.zombieCountingCash * 50;
		levelReward = LoadedLevel * 100;
		totalWinningReward = killingReward + levelReward;
		int[] numbers = { zombiesKilled, killingReward, levelReward, totalWinningReward };
		winningTexts [textCounter].GetComponent<textCountingScript> ().NumberToReach = numbers [textCounter];
		textCounter++;
		// Cash is banked only when the last text gets its target.
		if (textCounter == winningTexts.Length) {
			PlayerPrefs.SetInt (PP.CashPrefs, PlayerPrefs.GetInt (PP.CashPrefs) + totalWinningReward);
		}
	}
	void assigningLoseText(){
		foreach (Text T in loseTexts) {
			T.GetComponent<textCountingScript> ().NumberToReach = Level2.zombieCountingCash * 50;
		}
		PlayerPrefs.SetInt (PP.CashPrefs, PlayerPrefs.GetInt (PP.CashPrefs) + Level2.zombieCountingCash * 50);
	}
	void savingPrefs(){
		int zombiekilled = GameObject.FindGameObjectWithTag ("MC").gameObject.GetComponent<Level2> ().totalZombiesToSpawn;
    }
	public void ShowGameLoseDialogue(){
		Invoke ("showLoseBeforePanelImage", 2f);
    }
   void showLoseBeforePanelImage(){
		if (gameWinlose == false) {
			gameWinlose = true;

			losePanel.SetActive (true);
        }
		
		Time.timeScale = 0;
    }
	public void gamePlayButtonClick(Button B){
		switch (B.name) {

		case "torch":
			if (headTorchLight.GetComponent<Light> ().enabled) {
				headTorchLight.GetComponent<Light> ().enabled = false;

                } else {
				headTorchLight.GetComponent<Light> ().enabled = true;
                }
			break;
		case "cnext":
			Time.timeScale = 1;
			// Continuing from level 20 or above wraps to level 1; otherwise the saved level goes
			// up by one and reloading the scene spawns it.
			if (PlayerPrefs.GetInt (PP.LevelToLoadPrefs) >= 20) {
				PlayerPrefs.SetInt (PP.LevelToLoadPrefs, 1);
                } else {
				PlayerPrefs.SetInt (PP.LevelToLoadPrefs, PlayerPrefs.GetInt (PP.LevelToLoadPrefs) + 1);
                }
		
			StartCoroutine (LevelCoroutine (SceneManager.GetActiveScene ().name));
			loadingScreen.SetActive (true);
			break;
		case "loserevive":
			break;
		case "fnext":
			Time.timeScale = 1;
			StartCoroutine (LevelCoroutine (SceneManager.GetActiveScene ().name));
			loadingScreen.SetActive (true);
			break;
		case "pause":
			AudioListener.volume = 0;
			pausePanel.SetActive (true);
			Time.timeScale = 0;
			break;
		case "resume":
			Time.timeScale = 1;
			AudioListener.volume = 1;
			pausePanel.SetActive (false);
			Time.timeScale = 1;
			break;
		case "mainmenu":
			Time.timeScale = 1;
            StartCoroutine(LevelCoroutine("mainmenu"));
			loadingScreen.SetActive (true);
			break;
		case "replay":
			Time.timeScale = 1;
			AudioListener.volume = 1;
			StartCoroutine(LevelCoroutine(SceneManager.GetActiveScene().name));
			loadingScreen.SetActive (true);
			break;
		default:
			break;

        }
    }
	void reviveFunction(){
		playerGameobject.GetComponent<FPSPlayer> ().SendMessage ("reviveFullHealth");
		losePanel.SetActive (false);
		gameWinlose = false;
		Time.timeScale = 1;

    }
	IEnumerator LevelCoroutine(string str){

		async = SceneManager.LoadSceneAsync (str);
		async.allowSceneActivation = true;
		float perc = 0.01f;
		while (async.isDone == false) {
			yield return null;
			perc = Mathf.Lerp (perc, 1, 0.015f);
                }
       }
}

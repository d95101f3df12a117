/*
 * Runs the main menu: panel switching, sound and music toggles, a weapon store and level
 * selection. Persistent state lives in PlayerPrefs, under keys from PP and per-weapon
 * UnlockWeaponNo keys. Start unlocks level buttons up to the saved count and refreshes the cash
 * label every two seconds. Store clicks set the static selectedGun, which buyButtonClick and the
 * equip button then read. Choosing a level saves its number and loads the gameplay scene
 * asynchronously.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using LitJson;

public class mainmenucontroller : MonoBehaviour {
	AsyncOperation async = null;


	public GameObject menuPanel;
	public GameObject mainMenuPanel;
	public GameObject settingsPanel;
	public GameObject storePanel;
	public GameObject storeGameObjects;
	public GameObject levelSeletionPanel;
	public GameObject exitPanel;

	public GameObject buttonClickGameObject;
	public GameObject enviornmentHospitalGameObject;
	public GameObject loadingScreen;
	public GameObject loadingScreen2;


	public GameObject[] guns;
	public GameObject[] gunsproperties;
	public int[] gunPrices;
	/// <summary>
	/// The 1-based number of the gun last shown in the store; buyButtonClick uses it to pick the
	/// price and the unlock key.
	/// </summary>
	public static int selectedGun = 1;
	/// <summary>
	/// Copied from selectedGun by the equip button. Being static, it survives scene loads within
	/// the session but is not saved to PlayerPrefs.
	/// </summary>
	public static int finalSelectedGun = 1;



	public GameObject soundOn;
	public GameObject soundOff;
	public GameObject musicOn;
	public GameObject musicOff;
	public GameObject lockGameObject;
	public GameObject buyButtonGameObject;
	public GameObject equippButtonGameObject;
	public Text cashText;
	public GameObject notEnoughCashText;
	public GameObject levelsGameObject;
	public Button[] levelsButtons;
	public Text priceText;
	public GameObject doctorLevel;
	public GameObject doctorStore;

	// Use this for initialization
	 void Start () {

		// Resets timeScale to 1 so that a pause or slow-down left by an earlier scene does not
		// carry into the menu.
		Time.timeScale = 1;
		// These two keys are rewritten on every start. The key index is the gun number minus one,
		// so they correspond to store guns 2 and 3.
		PlayerPrefs.SetInt("UnlockWeaponNo1", 1);
		PlayerPrefs.SetInt("UnlockWeaponNo2", 1);
		cashText.text = PlayerPrefs.GetInt(PP.CashPrefs).ToString ();
		AudioListener.volume=1f;

		levelsUnlockingSystem ();

		updatingCash ();
		musicInitialize ();

		// Polls PlayerPrefs every two seconds so that cash changed elsewhere shows up on the
		// label.
		InvokeRepeating ("updatingCash", 2f, 2f);
	
	}


	void playbuttonClickSound(){
		// Sound preference 0 means sound is on; the soundon button stores 1 and shows the off
		// icon.
		if (PlayerPrefs.GetInt(PP.soundPrefs) == 0) {
			buttonClickGameObject.GetComponent<AudioSource> ().Play ();
		} else {
			
		}
	}

	void updatingCash(){
		cashText.text = PlayerPrefs.GetInt(PP.CashPrefs).ToString ();

	}


	void musicInitialize(){

		if (PlayerPrefs.GetInt (PP.soundPrefs) ==0) {
			soundOn.SetActive (true);
			soundOff.SetActive (false);
		} else {
			soundOn.SetActive (false);
			soundOff.SetActive (true);
		}
		if (PlayerPrefs.GetInt (PP.musicPrefs) == 0) {
			musicOn.SetActive (true);
			musicOff.SetActive (false);

		} else {
			GetComponent<AudioSource> ().mute = true;
			musicOn.SetActive (false);
			musicOff.SetActive (true);
		}
	}

	void Update(){

		if (Input.GetKeyDown (KeyCode.Escape)&&mainMenuPanel.activeInHierarchy ) {
			com.brirevio.ad.SuperSDK.getInstance().exit();
		}
	}

	void levelsUnlockingSystem(){

		// A stored 0 means nothing has been unlocked yet, so level 1 is unlocked by default.
		if (PlayerPrefs.GetInt (PP.UnlockedLevelPrefs) == 0) {
			PlayerPrefs.SetInt (PP.UnlockedLevelPrefs, 1);
		}

		levelsButtons = levelsGameObject.gameObject.GetComponentsInChildren<Button> ();
		print (PlayerPrefs.GetInt (PP.UnlockedLevelPrefs));
		// Enables the first N buttons, where N is the saved count capped at the button count. For
		// example, a saved 3 unlocks buttons 0 to 2 and labels them 1, 2 and 3. Buttons come in
		// hierarchy order, and each needs children named Text and Lock.
		for (int i = 0; i < PlayerPrefs.GetInt (PP.UnlockedLevelPrefs) && i < levelsButtons.Length; i++) {
			levelsButtons [i].enabled = true;
			print ( levelsButtons[i].transform.FindChild ("Text"));
			levelsButtons [i].transform.FindChild ("Text").gameObject.SetActive (true);			
			levelsButtons [i].transform.FindChild ("Lock").gameObject.SetActive (false);
			levelsButtons [i].transform.FindChild ("Text").gameObject.GetComponent<Text> ().text = (i + 1).ToString ();
		}

    }

	public void MainMenuButtonClick(Button B){
		playbuttonClickSound ();
		// Dispatch uses the clicked button's GameObject name, so renaming a button in the scene
		// disconnects it.
		switch (B.name) {
		
		case "mplay":
			menuPanel.SetActive (false);
			mainMenuPanel.SetActive (true);
			break;

		case "exit":
			com.brirevio.ad.SuperSDK.getInstance().exit();
			break;

		case "exityes":
			Application.Quit();
			break;

		case "exitno":
			exitPanel.SetActive (false);
			break;
		
		case "play":
			levelSeletionPanel.SetActive (true);
			mainMenuPanel.SetActive (false);
			break;
		
		case "store":
			storePanel.SetActive (true);
			mainMenuPanel.SetActive (false);
			storeGameObjects.SetActive (true);
			buyButtonGameObject.SetActive (false);

			break;
		
		case "settings":
			mainMenuPanel.SetActive (false);
			settingsPanel.SetActive (true);
			break;
		
		case "rateus":
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.zombiehospital");
			break;

		case "more":
			Application.OpenURL("https://play.google.com/store/apps/dev?id=1234567890123456789&hl=en");
			break;
		
		case "freecash":
			break;
		
		case "soundon":
			// Storing 1 turns sound off. The icons swap to match, and playbuttonClickSound reads
			// the same key on the next click.
			PlayerPrefs.SetInt (PP.soundPrefs, 1);
			soundOn.SetActive (false);
			soundOff.SetActive (true);

			break;
		
		case "soundoff":
			PlayerPrefs.SetInt (PP.soundPrefs, 0);
			soundOn.SetActive (true);
			soundOff.SetActive (false);
			break;
		
		case "musicon":
			PlayerPrefs.SetInt (PP.musicPrefs, 1);
			musicOn.SetActive (false);
			musicOff.SetActive (true);
			// Music preference 1 mutes this object's AudioSource immediately, matching what
			// musicInitialize does at start.
			GetComponent<AudioSource> ().mute = true;
			break;
		
		case "musicoff":
			PlayerPrefs.SetInt (PP.musicPrefs, 0);
			musicOn.SetActive (true);
			musicOff.SetActive (false);
			GetComponent<AudioSource> ().mute = false;
			break;
		
		case "settingsclose":
			mainMenuPanel.SetActive (true);
			settingsPanel.SetActive (false);
			break;
		
		case "levelback":
			mainMenuPanel.SetActive (true);
			levelSeletionPanel.SetActive (false);
			break;
		
		case "storeback":
			mainMenuPanel.SetActive (true);
			storePanel.SetActive (false);
			storeGameObjects.SetActive (false);
			break;

		case "gunequip":
			finalSelectedGun = selectedGun;
			notEnoughCashText.SetActive (true);
			notEnoughCashText.GetComponent<Text> ().text = "已装备";
			break;
		}
	}

	public void levelsButtonClick(Button B){
		playbuttonClickSound ();
		// The button's name must be the level number; Convert.ToInt32 throws FormatException
		// otherwise.
		PlayerPrefs.SetInt (PP.LevelToLoadPrefs, System.Convert.ToInt32 (B.name));
		StartCoroutine (LevelCoroutine ("gameplay"));

		// Levels 8, 15, 18, 19 and 20 show loadingScreen2, and every other level shows
		// loadingScreen. The scene load has already started above.
		if (PlayerPrefs.GetInt (PP.LevelToLoadPrefs) == 8) {
			loadingScreen2.SetActive (true);

		}else if (PlayerPrefs.GetInt (PP.LevelToLoadPrefs) == 15) {
			loadingScreen2.SetActive (true);

		}else if (PlayerPrefs.GetInt (PP.LevelToLoadPrefs) == 20 || PlayerPrefs.GetInt (PP.LevelToLoadPrefs) == 19 || PlayerPrefs.GetInt (PP.LevelToLoadPrefs) == 18) {
			loadingScreen2.SetActive (true);

		} else {
			loadingScreen.SetActive(true);
		}


	}


	void settinggunsPropertiesandGunModel(){
		foreach (GameObject g in guns) {
			g.SetActive (false);
		}

		foreach (GameObject g in gunsproperties) {
			g.SetActive (false);
		}

	}

	public void storeGunsButtonClick(Button B){
		print (B.name);
		playbuttonClickSound ();
		settinggunsPropertiesandGunModel ();
		int gunNumber = System.Convert.ToInt32 (B.name);
		// Button names are 1-based gun numbers mapped to 0-based slots. For example, button 3
		// shows guns[2] and gunsproperties[2] and checks key UnlockWeaponNo2.
		guns [gunNumber-1].SetActive (true);
		gunsproperties [gunNumber-1].SetActive (true);
		selectedGun = gunNumber;

			// A stored 0, which includes a key that was never set, shows the lock, the buy button
			// and the price.
			if (PlayerPrefs.GetInt ("UnlockWeaponNo" + (gunNumber-1)) == 0 ) {
				lockGameObject.SetActive (true);
				buyButtonGameObject.SetActive (true);
				priceText.text = gunPrices [gunNumber-1].ToString ();

			} else {
				priceText.text = "已拥有";
				buyButtonGameObject.SetActive (false);
				lockGameObject.SetActive (false);
			}

	}

	public void buyButtonClick(){
		playbuttonClickSound ();

		// Compares saved cash with the price of selectedGun. For example, 500 cash and a price of
		// 300 leaves 200 and sets that gun's unlock key to 1.
		if (PlayerPrefs.GetInt (PP.CashPrefs) >= gunPrices [selectedGun-1]) {

			PlayerPrefs.SetInt (PP.CashPrefs, PlayerPrefs.GetInt (PP.CashPrefs) - gunPrices [selectedGun-1]);
			PlayerPrefs.SetInt ("UnlockWeaponNo" + (selectedGun-1), 1);
			buyButtonGameObject.SetActive (false);
			lockGameObject.SetActive (false);
			notEnoughCashText.SetActive (true);
			notEnoughCashText.gameObject.GetComponent<Text>().text="购买成功！";
			priceText.text="已拥有";

		} else {

			notEnoughCashText.SetActive (true);
			notEnoughCashText.gameObject.GetComponent<Text>().text="金币不足！";

		}

		// Refreshes the label at once instead of waiting for the two-second poll.
		updatingCash ();

	}

	IEnumerator LevelCoroutine (string str)
	{     
		async = SceneManager.LoadSceneAsync (str);
		// With allowSceneActivation true, the scene switches as soon as loading finishes; the loop
		// only yields one frame at a time until isDone.
		async.allowSceneActivation = true;

		float perc = 0.01f;
		while(!async.isDone) {

			yield return null;
			perc = Mathf.Lerp (perc, 1f, 0.015f);
		}
	}
}

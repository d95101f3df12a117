/*
 * Runs a level as a chain of objectives. At start it sets the weapon keys in PlayerPrefs, hides
 * the object tagged TBG, shows the first objective, starts the briefing typing and moves the
 * player to the start point. Each UpdateObjective call hides the current objective and shows the
 * next one. After the last objective it sets both weapon keys and asks the GameController to show
 * the win dialogue, while levelFailed shows the lose dialogue.
 */
using UnityEngine;

public class Level1 : MonoBehaviour {
	public GameObject playerGameObject;
	public GameObject initialPositionOfPlayer;
	public GameObject[] objectives;
	/// <summary>
	/// Starts at 0 and stays on the last index after the win.
	/// </summary>
	private int objectiveIndex;
	public GameObject DialogueGameObject;
	public GameObject gameControllerGameObject;
	private GameObject timerBackGroundImage;
	// Use this for initialization
	void Start () {
		deAssigningWeapons ();
		GameObject.FindGameObjectWithTag ("TBG").gameObject.SetActive (false);
		gameControllerGameObject = GameObject.FindGameObjectWithTag ("GC");
		DialogueGameObject = GameObject.FindGameObjectWithTag ("MessageDialogue");
		// Throws if objectives is empty.
		objectives [objectiveIndex].SetActive (true);
		DialogueGameObject.gameObject.GetComponent<brefingText> ().StartTyping (111111);
		assigningPlayerPosition ();
	
    }
	//assiging player current position to a specific location

	void assigningPlayerPosition(){
		playerGameObject = GameObject.Find ("FPS Player");
		playerGameObject.transform.position = initialPositionOfPlayer.transform.position;
    }
	//deAssigning weapons
	void deAssigningWeapons(){
		PlayerPrefs.SetInt ("UnlockWeaponNo1", 1);
		PlayerPrefs.SetInt ("UnlockWeaponNo2", 0);
    }
	/// <summary>
	/// Sets both keys to 1, reversing deAssigningWeapons.
	/// </summary>
	void AsigningWeapons(){
		PlayerPrefs.SetInt ("UnlockWeaponNo1", 1);
		PlayerPrefs.SetInt ("UnlockWeaponNo2", 1);

    }
	//updating mission 
	public void UpdateObjective(){
		objectives [objectiveIndex].SetActive (false);
		DialogueGameObject.gameObject.GetComponent<brefingText> ().StartTyping (111110);
		// With 3 objectives, the first two calls move to index 1 and 2, and the third call wins.
		if (objectiveIndex < objectives.Length - 1) {
			objectiveIndex++;
			objectives [objectiveIndex].SetActive (true);

                }else {
			AsigningWeapons ();
			gameControllerGameObject.gameObject.GetComponent<GameController> ().ShowGameWinDialogue ();
                
                }
      }
	//task failed

	public void levelFailed(){
		GameObject.FindGameObjectWithTag ("GC").gameObject.GetComponent<GameController> ().ShowGameLoseDialogue ();
    }


	

	// Update is called once per frame
	void Update () {
		
	}
}

/*
 * Runs a level's zombie mission. On start it shows the briefing for the saved level number, places
 * the player, and spawns zombies at the children of zombiePositionGameObject, either in one pass
 * or in repeating waves. RemainingZombiesCounting counts one kill per call in the static
 * zombieCountingCash; once no spawned zombie is left, it either restarts spawning or reports a win
 * to the GC-tagged GameController. An optional countdown in Update also reports a win when it
 * reaches zero. zombiesRemainingToSpawn caps the total spawned, and zombieRemaining tracks those
 * still alive.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level2 : MonoBehaviour {
	public float enemyZombieHealth;
	public bool sendWave;
	//for timer variable
	private bool startTimer;
	public float CountDownTime; 
	private int showingTimeInteger;
	public bool timerActive;
	private GameObject timerBackGroundImage;
	private GameObject timerText;


	/// <summary>
	/// Shared by all three spawn methods. It starts at 1 because GetComponentsInChildren puts the
	/// parent's own transform at index 0, so only the children are used as spawn points.
	/// </summary>
	private int zombieGeneratingCounter = 1;
	public GameObject playerGameObject;
	public GameObject initialPositionOfPlayer;
	public GameObject zombiePrefab;
	public GameObject[] zombiePrefabs;
	public GameObject zombiePositionGameObject;
	public Transform[] zombiePositions;
	public int totalZombiesToSpawn;
	private int zombiesRemainingToSpawn;
	/// <summary>
	/// Goes up on each spawn and down on each RemainingZombiesCounting call; when it reaches zero
	/// or less, the respawn or win check runs.
	/// </summary>
	public int zombieRemaining;
	private int currentLevelNo;
	//for counting remaining zombies 
	public static int zombieCountingCash;
	public static int zombieHeadShots;
	//for game Controller
	public GameObject gameControllerGameObject;
	//messages dialogue
	public GameObject DialogueGameObject;
	// Use this for initialization
	void Start () {
		startingMission ();
	
	}
	void startingMission(){
		zombiesRemainingToSpawn = totalZombiesToSpawn;
		zombieRemaining = 0;
		//game Manager
		gameControllerGameObject = GameObject.FindGameObjectWithTag ("GC");
		DialogueGameObject = GameObject.FindGameObjectWithTag ("MessageDialogue");
		showingDialogueAtStartingTime ();
		zombiePositions = zombiePositionGameObject.gameObject.GetComponentsInChildren<Transform> ();
		// Waves fire every 1.5 s and keep cycling over the spawn points; the initial pass fires
		// every 0.5 s and cancels itself after one sweep.
		if (sendWave) {
			InvokeRepeating ("generatingWaveOfZombies", 0.5f, 1.5f);
        } else {
			InvokeRepeating ("generatingInitialZombies", 0.5f, 0.5f);
        }


		playerGameObject = GameObject.Find ("FPS Player");
		SettingPlayerPosition ();
		timer ();
		// The count is static and outlives the scene, so without this reset kills from the
		// previous level would carry over.
		zombieCountingCash = 0;
    }
	void timer(){
		timerBackGroundImage = GameObject.FindGameObjectWithTag ("TBG");
		timerText = GameObject.FindGameObjectWithTag ("TT");
		if (timerActive) {
			startTimer = true;

        } else {
			startTimer = false;
			timerBackGroundImage.SetActive (false);
        }

      }
	//starting level messages
	void showingDialogueAtStartingTime(){
		// Levels 2 to 20 each start the briefing with a fixed argument; level 1 or any other
		// number starts none.
		currentLevelNo = PlayerPrefs.GetInt (PP.LevelToLoadPrefs);
		if (currentLevelNo == 2) {
			DialogueGameObject.gameObject.GetComponent<brefingText> ().StartTyping (20000);
        } else if (currentLevelNo == 3) {
			DialogueGameObject.gameObject.GetComponent<brefingText> ().StartTyping (30000);

        }else if (currentLevelNo == 4) {
			DialogueGameObject.gameObject.GetComponent<brefingText> ().StartTyping (40000);

        }else if (currentLevelNo == 5) {
			DialogueGameObject.gameObject.GetComponent<brefingText> ().StartTyping (50000);

		}else if (currentLevelNo == 6) {
			DialogueGameObject.gameObject.GetComponent<brefingText> ().StartTyping (60000);

		}else if (currentLevelNo == 7) {
			DialogueGameObject.gameObject.GetComponent<brefingText> ().StartTyping (111110);

		}else if (currentLevelNo == 8) {
			DialogueGameObject.gameObject.GetComponent<brefingText> ().StartTyping (111110);

		}else if (currentLevelNo == 9) {
			DialogueGameObject.gameObject.GetComponent<brefingText> ().StartTyping (90000);

		}else if (currentLevelNo == 10) {
			DialogueGameObject.gameObject.GetComponent<brefingText> ().StartTyping (111110);

		}else if (currentLevelNo == 11) {
			DialogueGameObject.gameObject.GetComponent<brefingText> ().StartTyping (111110);

		}else if (currentLevelNo == 12) {
			DialogueGameObject.gameObject.GetComponent<brefingText> ().StartTyping (120000);

		}else if (currentLevelNo == 13) {
			DialogueGameObject.gameObject.GetComponent<brefingText> ().StartTyping (111110);

		}else if (currentLevelNo == 14) {
			DialogueGameObject.gameObject.GetComponent<brefingText> ().StartTyping (111110);

		}else if (currentLevelNo == 15) {
			DialogueGameObject.gameObject.GetComponent<brefingText> ().StartTyping (150000);

		}else if (currentLevelNo == 16) {
			DialogueGameObject.gameObject.GetComponent<brefingText> ().StartTyping (160000);

		}else if (currentLevelNo == 17) {
			DialogueGameObject.gameObject.GetComponent<brefingText> ().StartTyping (111110);
		}else if (currentLevelNo == 18) {
			DialogueGameObject.gameObject.GetComponent<brefingText> ().StartTyping (180000);

		}else if (currentLevelNo == 19) {
			DialogueGameObject.gameObject.GetComponent<brefingText> ().StartTyping (111110);

		}else if (currentLevelNo == 20) {
			DialogueGameObject.gameObject.GetComponent<brefingText> ().StartTyping (200000);


		}
        }
	//setting player position
	void SettingPlayerPosition(){
		playerGameObject.transform.position = initialPositionOfPlayer.transform.position;
    }
	//generate zombie
	void generatingInitialZombies(){
		// Each call handles one spawn point, spawning only while budget remains; after the last
		// point the repeat is cancelled and the counter reset. With 5 children and a budget of 3,
		// points 1–3 get zombies, 4 and 5 stay empty, and the next call cancels.
		if (zombieGeneratingCounter < zombiePositions.Length) {
			
				if (zombiesRemainingToSpawn > 0) {
					// Integer Random.Range excludes 10, so 0–4 pick prefab 0 and 5–9 pick prefab
					// 1, an even split; zombiePrefabs needs at least two entries.
					int randomNum = Random.Range (0, 10);
					if (randomNum < 5) {
						randomNum = 0;
                            } else {
						randomNum = 1;
                        }
					GameObject zombieObject = Instantiate (zombiePrefabs [randomNum], zombiePositions [zombieGeneratingCounter].transform.position, Quaternion.identity);
					//for zombie rotation
					zombieObject.transform.rotation = zombiePositions [zombieGeneratingCounter].transform.rotation;
					//for setting health
					zombieObject.gameObject.GetComponent<CharacterDamage> ().hitPoints = enemyZombieHealth;
					zombiesRemainingToSpawn--;
					zombieRemaining++;
                    }
				zombieGeneratingCounter++;
        
            } else {
			CancelInvoke ("generatingInitialZombies");
			zombieGeneratingCounter = 1;
            }

    }

	/// <summary>
	/// Same spawn step as the initial pass, but never cancelled: after the last point it wraps to 1
	/// and, while budget remains, adds a zombie every 1.5 s however many are alive.
	/// </summary>
	void generatingWaveOfZombies(){
		if (zombieGeneratingCounter < zombiePositions.Length) {
			
				if (zombiesRemainingToSpawn > 0) {
					int randomNum = Random.Range (0, 10);
					if (randomNum < 5) {
						randomNum = 0;
                            } else {
						randomNum = 1;
                        }
					GameObject zombieObject = Instantiate (zombiePrefabs [randomNum], zombiePositions [zombieGeneratingCounter].transform.position, Quaternion.identity);
					//for zombie rotation
					zombieObject.transform.rotation = zombiePositions [zombieGeneratingCounter].transform.rotation;
					//for setting health
					zombieObject.gameObject.GetComponent<CharacterDamage> ().hitPoints = enemyZombieHealth;
					zombiesRemainingToSpawn--;
					zombieRemaining++;

                    }
				zombieGeneratingCounter++;
            } else {
			zombieGeneratingCounter = 1;
            }

    }


	public void RemainingZombiesCounting(){
		zombieCountingCash++;
		zombieRemaining--;
		if (zombieRemaining <= 0) {
			if (zombiesRemainingToSpawn > 0) {
				// Cancelling first stops a repeat call from stacking a second schedule of
				// reGeneratingZombies.
				CancelInvoke ("reGeneratingZombies");
				InvokeRepeating ("reGeneratingZombies", 2f, 1f);
				zombieGeneratingCounter = 1;
			} else {
				
				// On level 20 the win is reported only once zombieRemaining falls below zero, that
				// is, after one more call than the number of zombies spawned.
				if (PlayerPrefs.GetInt (PP.LevelToLoadPrefs) == 20) {
					if (zombieRemaining < 0) {
						gameControllerGameObject.gameObject.GetComponent<GameController> ().ShowGameWinDialogue ();
                    }
                }   else {
					gameControllerGameObject.gameObject.GetComponent<GameController> ().ShowGameWinDialogue ();
                }

                }
        } else {
			
        }
    }
		/// <summary>
		/// Refills the field with one zombie per second at successive points and cancels itself
		/// when the budget is spent. If it passes the last point with budget left, its calls do
		/// nothing until the next clear field restarts it from point 1.
		/// </summary>
		void reGeneratingZombies(){
		if (zombieGeneratingCounter < zombiePositions.Length) {
			
				if (zombiesRemainingToSpawn > 0) {
					int randomNum = Random.Range (0, 10);
					if (randomNum < 5) {
						randomNum = 0;
                            } else {
						randomNum = 1;
                        }
					GameObject zombieObject = Instantiate (zombiePrefabs [randomNum], zombiePositions [zombieGeneratingCounter].transform.position, Quaternion.identity);
					//for zombie rotation
					zombieObject.transform.rotation = zombiePositions [zombieGeneratingCounter].transform.rotation;
					//for setting health
					zombieObject.gameObject.GetComponent<CharacterDamage> ().hitPoints = enemyZombieHealth;
					zombiesRemainingToSpawn--;
					zombieRemaining++;
					zombieGeneratingCounter++;
                    }else{
					CancelInvoke ("reGeneratingZombies");
					zombieGeneratingCounter = 1;
                    }

            }
       }
	// Update is called once per frame
	void Update () {
		//for timer
		if (startTimer) {
			CountDownTime -= Time.deltaTime;
			// Convert.ToInt32 rounds to the nearest integer, so 4.6 s shows 5 and 4.4 s shows 4.
			showingTimeInteger = System.Convert.ToInt32 (CountDownTime);
			timerText.gameObject.GetComponent<Text> ().text = showingTimeInteger.ToString (); 
			// Reaching zero counts as a win, and clearing startTimer stops the win from being
			// reported again.
			if (CountDownTime <= 0) {
				timerText.gameObject.GetComponent<Text> ().text = "0";
				gameControllerGameObject.gameObject.GetComponent<GameController> ().ShowGameWinDialogue ();
				startTimer = false;
            }
        } else {

        }
    }
}

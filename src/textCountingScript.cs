/*
 * Counts a UI number up toward NumberToReach, one step per frame, playing its sound each step.
 * When it is done, it mutes once and calls assigningLoseText on the GC-tagged GameController for
 * an object named L, or assigningText otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class textCountingScript : MonoBehaviour {
	public int NumberToReach;
	private int textInteger;
	private bool messageSent;
	// Use this for initialization
	void Start () {
		
    }
	
	// Update is called once per frame
	void Update () {
		if (textInteger < NumberToReach) {
			if (gameObject.name == "zombieKilled") {
				textInteger++;
			} else if (NumberToReach < 8) {
				textInteger ++;
			} else {
				// Targets of 8 or more step by 5 and are clamped at the target, so 23 shows 5, 10,
				// 15, 20 and 23.
				textInteger = Mathf.Min (textInteger + 5, NumberToReach);

            }
            
			gameObject.GetComponent<Text> ().text=textInteger.ToString();
			gameObject.GetComponent<AudioSource> ().Play ();
        } else if(!messageSent){
			messageSent = true;
			gameObject.GetComponent<AudioSource> ().mute = true;
			if (gameObject.name == "L") {
				
				GameObject.FindGameObjectWithTag("GC").gameObject.GetComponent<GameController>().SendMessage("assigningLoseText");
            } else {
				GameObject.FindGameObjectWithTag("GC").gameObject.GetComponent<GameController>().SendMessage("assigningText");
            }
        }
    }
}

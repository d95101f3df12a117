/*
 * Mutes this object's AudioSource at start only when the saved sound preference is 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class SManager : MonoBehaviour {


	void Start () 
	{
		if (PlayerPrefs.GetInt (PP.soundPrefs) == 1) {
			GetComponent<AudioSource> ().mute = true;
		} else {
			GetComponent<AudioSource> ().mute = false;
		}
	
	}

	void FixedUpdate () 
	{
	}

	void Update() 
	{

	}
}

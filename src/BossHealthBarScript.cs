/*
 * Hides this object unless the saved level to load is 20.
 */
using UnityEngine;


public class BossHealthBarScript : MonoBehaviour {

	void Start () 
	{
		if(PlayerPrefs.GetInt(PP.LevelToLoadPrefs) != 20)
		{
			gameObject.SetActive(false);
		}
	}
	


	void Update () {
	
	}
}

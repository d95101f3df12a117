/*
 * Hides the logo object two seconds after start, then loads the mainmenu scene at four seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Splash : MonoBehaviour {

public GameObject logo;
	// Use this for initialization
	void Start () 
	{
	Invoke ("ChangeImage",2);
	Invoke("loadMainMenu",4);

	}

	void  ChangeImage()
	{
		logo.SetActive (false);  
	
	}


	void loadMainMenu()
	{
		SceneManager.LoadScene("mainmenu");

	}
}

/*
 * Steps through the images array every 6.5 seconds, hiding all of them before activating the next,
 * then shows the loading screen and loads the mainmenu scene asynchronously; skipButton jumps
 * straight to that load.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class cutscenes : MonoBehaviour {

	AsyncOperation async = null;

	public GameObject[] images;
	int loadedImage = 0;
	public GameObject loadingScreen;
	
	void Start () {
		InvokeRepeating ("changingImages", 0f, 6.5f);
	}

	void hidingImage()
	{
		foreach (GameObject g in images)
		{
			g.SetActive(false);
		}
	}

	void changingImages()
	{
		hidingImage ();
		// With three images, the ticks at 0, 6.5 and 13 seconds show them in turn, and the
		// 19.5-second tick starts loading.
		if (loadedImage >= images.Length) {

			loadingScreen.SetActive(true);

			StartCoroutine (LevelCoroutine ());
		} else {
			images [loadedImage].SetActive (true);
			loadedImage++;

		}	


	}

	public void skipButton()
	{
		loadingScreen.SetActive(true);
		StartCoroutine (LevelCoroutine ());

	}


	IEnumerator LevelCoroutine ()
	{     
		async = SceneManager.LoadSceneAsync ("mainmenu");
		async.allowSceneActivation = true;

		float perc = 0.01f;
		while(!async.isDone) {

			yield return null;
			perc = Mathf.Lerp (perc, 1f, 0.015f);
		}
	}
}

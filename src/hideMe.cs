using UnityEngine;

public class hideMe : MonoBehaviour {
	public GameObject headShotText;
	// Use this for initialization
	void Start () {
		InvokeRepeating ("HideMe", 2, 2);
	}
	
	void HideMe(){
		headShotText.SetActive (false);
	}
	// Update is called once per frame
	void Update () {
	
	}
}

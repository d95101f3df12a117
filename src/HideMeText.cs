using UnityEngine;

public class HideMeText : MonoBehaviour {
	public float timeToHide;
	// Use this for initialization
	void Start () {
		InvokeRepeating ("HidetheText", timeToHide, timeToHide);
	}
	void HidetheText(){
		gameObject.SetActive (false);
    }

	// Update is called once per frame
	void Update () {
		
	}
}

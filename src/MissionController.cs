using UnityEngine;

public class MissionController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
    }
	
	// Update is called once per frame
	void Update () {
		
      }
}

using UnityEngine;

public class MessageSenderToGameController : MonoBehaviour {
	private GameObject gameControllerGameObject;
	public string messageToSend;
	// Use this for initialization
	void Start () {
		gameControllerGameObject = GameObject.FindGameObjectWithTag ("GC");
    }
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnTriggerEnter(Collider C){
		if (C.gameObject.tag == "Player") {
			gameControllerGameObject.gameObject.GetComponent<GameController> ().SendMessage (messageToSend);
        } 

    }

}

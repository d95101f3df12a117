/*
 * Starts a numbered message on the dialogue object tagged MessageDialogue when the player touches
 * this object. The dialogue object is looked up by tag in Start. Trigger contact also destroys
 * this object unless doNotDestroyMe is set, while collisions never do.
 */
using UnityEngine;

public class DialogueShow : MonoBehaviour {

	public int MessageNo;
	public bool doNotDestroyMe;
	   public GameObject DialogueGameObject;
		// Use this for initialization
		void Start () {
		DialogueGameObject = GameObject.FindGameObjectWithTag("MessageDialogue");
			}
		
		// Update is called once per frame
		void Update () {
		
		}

		void OnCollisionEnter(Collision C)
		{
		Debug.Log("Done");
			if(C.gameObject.tag =="Player")
			{
			DialogueGameObject.gameObject.GetComponent<brefingText>().StartTyping(MessageNo);
			}
		}

		void OnTriggerEnter(Collider C)
		{
			if(C.gameObject.tag =="Player")
			{
			DialogueGameObject.gameObject.GetComponent<brefingText>().StartTyping(MessageNo);
			if(!doNotDestroyMe)
			{
			Destroy(gameObject);
			}
			}

		}
		
}

/*
 * Shows a numbered message with a typewriter effect. StartTyping looks up the text with
 * MessageToShow, and a repeating 0.05-second invoke of getBrefingStringText appends one character
 * per tick. Once everything is shown it mutes the typing sound and starts the fade a second later.
 * StopTyping runs two seconds after that, hiding the background and resetting brefingtext,
 * tempString and i. Calling StartTyping again cancels any pending fade or stop and restarts from
 * the first character.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class brefingText : MonoBehaviour {
	
	private const string levelToLoadPreferences = "letoloPrefs";

	public GameObject backGround;
	string brefingtext;
	public Text brefingTextGameObject;
	string tempString;
	IList messagesToShow;
	int i;
	bool isTyping;

	// Use this for initialization
	void Start () 
	{

	}


	/// <summary>
	/// Starts the typing.
	/// </summary>
	/// <param name="messageNumber">Message number.</param>
	public void StartTyping(int messageNumber)
	{
		// isTyping guards the end-of-message branch in getBrefingStringText so that branch runs
		// once per message.
		isTyping = true;
		DialogueFullAlpha ();
		CancelInvoke ("fadeOutEffect");
		CancelInvoke ("StopTyping");
		// This resets the buffers and index and cancels the previous ticker. It also hides the
		// background, so the background must be reactivated after this call, not before.
		StopTyping ();
		backGround.gameObject.SetActive (true);
		brefingtext = MessageToShow(messageNumber);
		// At one character per 0.05 seconds, a 40-character message takes about 2 seconds. An
		// unmatched number yields an empty string, so the first tick goes straight to the end
		// branch.
		InvokeRepeating ("getBrefingStringText", 0.05f, 0.05f);
		// A sound preference of 1 zeroes the source's volume; any other value unmutes it, undoing
		// the mute applied when the previous message finished.
		if (PlayerPrefs.GetInt (PP.soundPrefs) == 1) {
			GetComponent<AudioSource> ().volume = 0f;
		} else {
			GetComponent<AudioSource> ().mute = false;
		}
	}

	void StopTyping()	{
		
		CancelInvoke ("getBrefingStringText");
		backGround.SetActive (false);
		// The Text component is not cleared here, so it keeps showing the last message until the
		// next tick overwrites it.
		brefingtext = string.Empty;
		tempString = string.Empty;
		i = 0;
		DialogueFullAlpha ();
	}

	void DialogueFullAlpha(){
		// Restores opaque white on both the background image and the text.
		backGround.gameObject.GetComponent<Image> ().color = new Color32 (255, 255, 255, 255);
		brefingTextGameObject.GetComponent<Text> ().color = new Color32 (255, 255, 255, 255);
	}

	void fadeOutEffect(){
		// The reset waits two seconds while the background Animation plays; StartTyping cancels
		// this pending call if a new message arrives first.
		Invoke ("StopTyping", 2f);
		backGround.gameObject.GetComponent<Animation> ().Play ();
		
	}
	void stopPlayingSound(){

		GetComponent<AudioSource> ().mute = true;

	}

	void Update()
	{

	}


	public void stopTypingSound(){
		GetComponent<AudioSource> ().mute = true;
	}

	public void getBrefingStringText() 
	{

		// Each tick copies one more character into tempString and shows the whole prefix, e.g.
		// "Go!" displays as G, then Go, then Go!.
		if (i < brefingtext.Length) 
		{				
			tempString = tempString + brefingtext [i];
			i++;

			brefingTextGameObject.text = tempString;

		} 
		else if(isTyping)
		{
			isTyping = false;
			stopPlayingSound ();

			Invoke ("fadeOutEffect", 1f);
		}

		
	}

	string MessageToShow(int messageNo)
	{
		string messagetoshow = string.Empty;
		// Maps each message number to its text; a number without a case returns an empty string.
		switch (messageNo) 
		{
		case 111110:
			messagetoshow = "Objectives Updated!!!";
			break;
		case 111111:
			messagetoshow = "Doctor: Virus is already spreading in the hospital. Zombies are increasing in number. Try make them extinct and kill the Zombie with virus.";
			break;
		case 1:
			messagetoshow = "pick up all items on table by pressing use button";
			break;
		case 10001:
			messagetoshow = "First Pick All Weapons on table";
			break;
		case 10002:
			messagetoshow = "Aim and fire on firing board";
			break;
		case 10003:
			messagetoshow = "Try to fire in center of Fire Board";
			break;
		case 10004:
			messagetoshow = "Perfect Hit!!";
			break;
		case 10005:
			messagetoshow = "Doctor Don't waste Ammo";
			break;
		case 10006:
			messagetoshow = "Good Job officer Ur training is complete now move towards elevataor";
			break;
		case 10007:
			messagetoshow = "Officer Move Towards Elevator";
			break;
		case 10008:
			messagetoshow = "Press Switch Button to switch between weapons";
			break;
		case 10009:
			messagetoshow = "Press Jump Button To Cross Hurdle";
			break;
		case 100010:
			messagetoshow = "Mission Complete";
			break;

		case 20000:
			messagetoshow = "Zombie with virus can be seen in the hall. You need to kill other zombies before chasing him."; 
			break;
			
		case 20001:
			messagetoshow = "Officer Beware of zombies they are hidden inside ward rooms"; 
			break;
		case 20002:
			messagetoshow = "Officer there are 2 zombies in first room keep alert"; 
			break;
			
		case 20003:
			messagetoshow = "Clear the upper ward from hidden zombies"; 
			break;
		case 20004:
			messagetoshow = "Zombies will be alert by hearing fire sound use knife"; 
			break;
			
		case 20005:
			messagetoshow = "Boss zombie is running out of range"; 
			break;


		case 30000:
			messagetoshow = "You are doing great job. You need to kill all the patients converted into zombie."; 
			break;
		case 30001:
			messagetoshow = "Kill Zombies on ground floor first"; 
			break;
		case 30002:
			messagetoshow = "Some Zombies are hidden inside washroom"; 
			break;
		case 30003:
			messagetoshow = "Kill all zombies on Top floor first"; 
			break;


		case 40000:
			messagetoshow = "Objectives Updated!! Recommonded Gun upcomming levels is MP5"; 
			break;
			
		case 50000:
			messagetoshow = "Objectives Updated!! Recommonded Gun upcomming levels is AK47"; 
			break;
		case 60000:
			messagetoshow = "ZOMBIES ARE GETTING AGED, You need to buy new weapons to kill next zombies"; 
			break;
		case 90000:
			messagetoshow = "Objectives Updated!! Recommonded Gun upcomming levels is M4"; 
			break;
		case 70001: 
			messagetoshow = "Zombies are getting more stronger. keep your self safe. Use Health Packs."; 
			break;

		case 120000:
			messagetoshow = "Doctor : You are doing great job. You have to clear this floor for. You are almost near the Boss zombie."; 
			break;
		case 150000:
			messagetoshow = "Doctor : Some of the zombies are quite aged now. Make sure to get rid of them. Your Survival is very important to kill the escaped Zombie."; 
			break;
		case 160000:
			messagetoshow = "Doctor: Great Job. You have Already cleared half of the area. You are almost near the Boss Zombie"; 
			break;

		case 1600098:
			messagetoshow = " Boss zombie is inside the Washroom and has locked the Door"; 
			break;
		case 1600099:
			// Besides choosing text, this case enables the Animator on the object named D1.
			// GameObject.Find returns null when no such object exists, and the call then throws.
			GameObject.Find("D1").gameObject.GetComponent<Animator>().enabled=true;
			messagetoshow = "Door is locked"; 
			break;
		case 180000:
			messagetoshow = "You have killed most of the aged Zombies. Try to catch the Boss Zombie. You have to kill the Boss zombie."; 
			break;
		case 1900098:
			messagetoshow = "Boss zombie is inside the Elevator and has locked itself"; 
			break;
		case 200000:
			messagetoshow = "Doctor : You have cleared the hospital. you have found the boss zombie. Don't let the boss Zombie get escaped. You can save other humanity.";
			break;
		case 1700099:
			// This case likewise enables the Animator on the object named ED, every time this
			// message is requested.
			GameObject.Find("ED").gameObject.GetComponent<Animator>().enabled=true;
			messagetoshow = "Boss zombie is inside the Elevator and has locked the Door"; 
			break;

		}

		return messagetoshow;
	}
}

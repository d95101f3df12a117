/*
 * Moves this object along the child transforms of pathGameObject, in hierarchy order. Start snaps
 * it onto the first point. Each Update then steps it forward, and once it is within one unit of
 * nextPoint, changingNextPoint advances the shared index i. Movement restarts either at once or
 * after a two-second Invoke. At the last point it stops unless moveInLoop resets i to zero.
 */
using UnityEngine;

public class PlayerPath : MonoBehaviour {
	
	public bool moveInLoop;
	float speed; 

	//rotation
	bool smoothRotation;
	float smoothnessOfRotation;
	

	//Debuggind
	bool waitOnPoints;





	//positions
	GameObject cameraGameObject;
	GameObject gamePlayPanel;
	GameObject demoPanel;
	GameObject demoGameObject;


	//loading levelPath
	GameObject levelPath;
	public GameObject pathGameObject;
	public Transform[] points;
	public Transform nextPoint;



	const string soundPrefs = "soprefs";
	// Use this for initialization
	void Start () {

		// The filter drops pathGameObject's own transform, which GetComponentsInChildren includes;
		// at least one child must remain or points[0] throws.
		points = System.Array.FindAll (pathGameObject.GetComponentsInChildren<Transform>(), point => point != pathGameObject.transform);
		transform.position = points [0].transform.position;
		// nextPoint starts on the point the object already stands on. The first Update therefore
		// sees distance 0, sets nextPoint to points[0] again with i becoming 1, and the following
		// frame moves on to points[1] with i at 2.
		nextPoint = points [0].transform;
		// Translate scales this by Time.deltaTime, so the object covers 4 units per second at any
		// frame rate.
		speed = 4;

	}
	
	// Update is called once per frame
	void Update () {

	
		if (isMoving) 
		{
			moveForward();
		} 
		else 
		{
		}
		// Distance is checked every frame, even while stopped, so a non-looping object at its
		// final point keeps re-entering changingNextPoint.
		distance = calculateDistance ();
		if (distance < 1f) {
			changingNextPoint ();
		}
		
	}



	bool isMoving;
	float distance;
	int i;
	void moveForward()
	{
		transform.Translate (Vector3.forward * Time.deltaTime*speed);
		if(smoothRotation)
		{
			Quaternion lookDirection=Quaternion.LookRotation(nextPoint.transform.position-transform.position);
			transform.rotation=Quaternion.Slerp(transform.rotation, lookDirection, Time.deltaTime*smoothnessOfRotation);

		}
		else
		{
			transform.LookAt (nextPoint.position);

		}
		
	}
	float calculateDistance()
	{
		return Vector3.Distance(transform.position, nextPoint.position);
	}
	void changingNextPoint()
	{

		if (i < points.Length) 
		{

			isMoving=false;
			nextPoint= points[i].transform;
			i++;
			if (waitOnPoints) 
			{
				Invoke ("movingStart", 2);
			} 
			else 
			{
				movingStart ();
			}
			
		} 
		else 
		{
			isMoving=false;
			if(moveInLoop)
			{

				i=0;
				if (waitOnPoints) 
				{
					Invoke ("movingStart", 2);
				} 
				else 
				{
					movingStart ();
				
				}
			}

		}
		
	}
	void movingStart()
	{
		isMoving = true;
		
	}
}

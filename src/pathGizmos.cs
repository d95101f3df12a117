using UnityEngine;

public class pathGizmos : MonoBehaviour {

	public GameObject[] points;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnDrawGizmos(){
		for (int i = 0; i < points.Length; i++) {
			if(i < points.Length-1){
				Gizmos.DrawLine(points[i].transform.position,points[i+1].transform.position);
			}
			if(i == points.Length-1){
				Gizmos.DrawLine(points[i].transform.position,points[0].transform.position);
			}


		}
	
	}
}

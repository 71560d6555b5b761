/*
 * Spawns a crack each time the object's vertical movement reverses, at most once per 0.2 seconds.
 */
using UnityEngine;

public class RoadCracker : MonoBehaviour {
	float lastY;
	float lastDy;
	float lastTime;
	
	public GameObject crack;
	public GameObject topLevel;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		float newDy = transform.position.y - lastY;
	
		// A sign flip between frames marks a turning point; a zero delta on either side never
		// counts.
		if((lastDy>0 && newDy<0) || (lastDy<0 && newDy>0)){
			if(Time.time-lastTime > 0.2f){
				GameObject newCrack = Instantiate(crack) as GameObject;
				newCrack.transform.parent = transform;
				newCrack.transform.localPosition = Vector3.zero;
				// Parenting first puts the crack at this position; reparenting keeps that world
				// position but stops it following.
				newCrack.transform.parent = topLevel.transform.parent;
				lastTime = Time.time;
			}

		}
		
		lastDy = newDy;
		lastY = transform.position.y;
	}
}

/*
 * Each frame, turns this object toward a camera and spins up to two objects about their local z
 * axis at one shared rate.
 */
using UnityEngine;


public class CameraFacingBillboardTurning : MonoBehaviour {

	public Camera m_Camera;
	public float turnSpeed;
	public GameObject rotObject;
	public GameObject rotObject2;
	void Start () {
		if(m_Camera == null){
			// Falls back to the main camera when none is assigned.
			m_Camera = Camera.main;
		}
	}

	void Update () {
		// The downward world-up hint flips which way this object's up axis faces.
		transform.LookAt(m_Camera.transform.position, -Vector3.up);

		if (rotObject != null) {
			Vector3 rotation = rotObject.transform.localRotation.eulerAngles; 
			// The rate is in degrees per second, so 90 at a 0.02-second frame adds 1.8 degrees.
			rotation.z += turnSpeed*Time.deltaTime;
			Quaternion rot = new Quaternion ();
			rot.eulerAngles = rotation;
			rotObject.transform.localRotation = rot;
		}

		if(rotObject2 != null){
			Vector3 rotation = rotObject2.transform.localRotation.eulerAngles; 
			rotation.z += turnSpeed*Time.deltaTime;
			Quaternion rot = new Quaternion ();
			rot.eulerAngles = rotation;
			rotObject2.transform.localRotation = rot;
		}
	}
}

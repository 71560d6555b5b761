using UnityEngine;

/// <summary>
/// Spins the object around its local Y axis at turnSpeed degrees per second.
/// </summary>
public class DishTurn : MonoBehaviour {

	public float turnSpeed = 10.0f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 euler = transform.localRotation.eulerAngles;
		// At 10 deg/s a frame of 0.02 s adds 0.2 degrees.
		euler.y += turnSpeed * Time.deltaTime;
		transform.localRotation = Quaternion.Euler(euler);
	}
}

using UnityEngine;

/// <summary>
/// Marks an object as a ramp; nothing in this class reads isRamp.
/// </summary>
public class RampScript : MonoBehaviour {
	
	public bool isRamp = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}

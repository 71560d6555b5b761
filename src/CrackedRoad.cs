/*
 * Destroys its own game object once it has existed over two seconds.
 */
using UnityEngine;

public class CrackedRoad : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	}
	
	float lifeTime =0;
	void Update () 
	{
		lifeTime += Time.deltaTime;
		if(lifeTime>2.0f)
		{
			Destroy(gameObject);
		}

	}
}

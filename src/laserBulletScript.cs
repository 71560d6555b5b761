/*
 * Moves a projectile straight along direction or homing on a target from reTarget, freezes while
 * the game is paused, and destroys itself after four seconds, on player death or when disabled.
 */
using UnityEngine;
using InfiniteRunner.Game;

public class laserBulletScript : MonoBehaviour {
	public float speed = -15f;
	public Vector3 direction;

	private bool paused;
	private float totalTimeActive;
	private Transform target;
	// Use this for initialization
	void Start () {
		// Removed again in OnDestroy so the manager holds no handlers of destroyed bullets.
		GameManager.instance.OnPauseGame+= GamePaused;
		GameManager.instance.OnPlayerDeath += playerHit;
	}

	void OnDestroy(){
		GameManager.instance.OnPauseGame -= GamePaused;
		GameManager.instance.OnPlayerDeath -= playerHit;
	}
	
	// Update is called once per frame
	void Update () {
		if(!paused){
			if(target!=null){
				Vector3 currentPosition = transform.position;
				Vector3 dir = target.position-transform.position;
				dir = Vector3.Normalize(dir);
				// The speed's size only: a negative speed (the default) still homes in on the target.
				transform.position = currentPosition + dir * Mathf.Abs(speed) * Time.deltaTime;
				transform.rotation = Quaternion.LookRotation(dir);
			}
			else{
				Vector3 currentPosition = transform.position;
				// Signed speed here: the default -15 moves the bullet against direction, 15 times
				// its length per second.
				transform.position = currentPosition + direction * speed * Time.deltaTime;
			}

		}
	
		// Counted outside the pause check, so paused time still uses up the four-second life.
		totalTimeActive+=Time.deltaTime;
		if(totalTimeActive>4.0f)
			Destroy(gameObject);
	}

	public void GamePaused(bool ispaused){
		paused = ispaused;
	}

	public void playerHit(){
		Destroy(gameObject);
	}

	void OnDisable(){
		Destroy(gameObject);
	}

	public void reTarget(Transform newTarget){
		target = newTarget;
	}
}

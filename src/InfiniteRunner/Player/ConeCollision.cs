/*
 * Knocks a cone flying when the player's layer enters its trigger and restores it on disable.
 * OnTriggerEnter sets a launch velocity and a random spin axis, and Update then moves and spins
 * the cone while it is knocked. OnDisable returns it to the local pose saved in Start.
 */
using UnityEngine;

using InfiniteRunner.Game;
using InfiniteRunner.InfiniteGenerator;

namespace InfiniteRunner.Player
{
	public class ConeCollision : MonoBehaviour
	{

		private int playerLayer;
		private Collider[] colliders;
		private Vector3 velocity;

		private bool _knocked;
		private Vector3 _knockBackDir;
		private Vector3 _rotationAxis;
		private Vector3 startPosition;
		private Vector3 startRotation;
		// Use this for initialization
		void Start ()
		{
			colliders = GetComponents<Collider>();
			playerLayer = LayerMask.NameToLayer("Player");
			startPosition = this.transform.localPosition;
			startRotation = this.transform.localRotation.eulerAngles;
		}
	
		// Update is called once per frame
		void Update () 
		{
			if (_knocked == false) return;

			// Velocity gains 1.8 downward on every frame, and the cone spins 360 degrees per
			// second about the random axis.
			velocity += Vector3.down * 1.8f;
			transform.Translate (Time.deltaTime * velocity, Space.World);
			transform.Rotate (_rotationAxis, Time.deltaTime * 360.0f, Space.Self);
		}

		public void OnTriggerEnter(Collider other)
		{
			if (other.gameObject.layer == playerLayer) 
			{
				Vector3 playerDir = InfiniteObjectGenerator.instance.GetMoveDirection();
				_knocked = true;
				_knockBackDir = transform.position - other.transform.position;
				_knockBackDir += Vector3.up * 0.25f;
				// The sideways push along the axis the player isn't moving on is cut to a quarter.
				// For a player moving along z, an offset of (1, 0, 2) plus the 0.25 lift becomes
				// (0.25, 0.25, 2).
				if (playerDir.z != 0)
				{
					_knockBackDir.x *= 0.25f;
				}
				else if (playerDir.x != 0)
				{
					_knockBackDir.z *= 0.25f;
				}
				_knockBackDir += new Vector3(Random.Range(-0.2f, 0.2f), Random.Range(-0.2f, 0.2f), Random.Range(-0.2f, 0.2f));
				// After up to 0.2 of random jitter per axis, the speed is 1.5 times the player's,
				// e.g. 15 for a player speed of 10.
				velocity = _knockBackDir.normalized * PlayerController.instance.getPlayerSpeed() * 1.5f;
				_rotationAxis = new Vector3(Random.Range(-1.0f, 1.0f), Random.Range(-1.0f, 1.0f), Random.Range(-1.0f, 1.0f));
				
				Debug.Log("Cones Hit by : " + other.name);
			}
		}

		void OnDisable()
		{
			_knocked = false;
			transform.localPosition = startPosition;
			transform.localRotation = Quaternion.Euler(startRotation);
		}
	}
}

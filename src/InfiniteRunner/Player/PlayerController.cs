using UnityEngine;
using InfiniteRunner.Game;
using InfiniteRunner.InfiniteGenerator;

namespace InfiniteRunner.Player
{
	public enum SlotPosition { Left, Center, Right }

	/// <summary>
	/// The rider: runs forward along the track's move direction while the game runs, faster the
	/// further it gets, and scores a point per unit of distance. The player's first touch steers it:
	/// swipes left and right change lanes, up jumps, down slides, and a tap fires the laser. Its
	/// collider is on the "Player" layer, which every trigger tests.
	/// </summary>
	[RequireComponent(typeof(BoxCollider))]
	[RequireComponent(typeof(PlayerAnimation))]
	public class PlayerController : MonoBehaviour
	{
		public static PlayerController instance;

		/// <summary>Speed at the start of a run, rising to maxSpeed over maxSpeedDistance (units per second).</summary>
		public float minSpeed = 15f;
		public float maxSpeed = 30f;
		public float maxSpeedDistance = 3000f;
		/// <summary>Lane spacing, the 4.6 units the goons reckon the rider's lanes by.</summary>
		public float laneWidth = 4.6f;
		public float strafeSpeed = 20f;
		public float jumpSpeed = 12f;
		public float gravity = 30f;
		/// <summary>The rider's laser shot: laserBulletScript + DeathTriggerPlayerBullet (with its explosion).</summary>
		public GameObject laserPrefab;
		/// <summary>A child with a CoinMagnetTrigger, on while the coin magnet runs.</summary>
		public GameObject coinMagnet;
		/// <summary>How far (in pixels) a touch travels to count as a swipe.</summary>
		public float swipeThreshold = 100f;

		private PlayerAnimation playerAnimation;
		private SlotPosition slot = SlotPosition.Center;
		private Vector3 startPosition;
		private Vector3 centerPosition;
		private Vector3 moveDirection = Vector3.forward;
		private float speed;
		private float distance;
		private int scoredDistance;
		private float lateral;
		private float height;
		private float verticalSpeed;
		private bool inBlockTurnTrigger;
		private Vector3 swipeStart;
		private bool swipeComplete;

		public void Awake()
		{
			gameObject.layer = LayerMask.NameToLayer("Player");
		}

		// Set here, not in Awake: the outro clones the rider prefab with this script switched off.
		public void OnEnable()
		{
			instance = this;
		}

		public void Start()
		{
			playerAnimation = GetComponent<PlayerAnimation>();
			startPosition = transform.position;
			ResetValues();
		}

		public void Update()
		{
			if (coinMagnet != null)
			{
				coinMagnet.SetActive(PowerUpManager.instance.GetActivePowerUpTimed() == (int)PowerUpTypes.CoinMagnet);
			}
			OnSwipe();
			if (!GameManager.instance.IsRunning)
			{
				return;
			}
			// The track's direction turns at corners; inside a BlockTurnTrigger the rider keeps its own.
			Vector3 trackDirection = InfiniteObjectGenerator.instance.GetMoveDirection();
			if (!inBlockTurnTrigger && trackDirection != moveDirection)
			{
				moveDirection = trackDirection;
				transform.rotation = Quaternion.LookRotation(moveDirection);
			}

			speed = Mathf.Lerp(minSpeed, maxSpeed, distance / maxSpeedDistance);
			float step = speed * Time.deltaTime;
			centerPosition += moveDirection * step;
			distance += step;
			if ((int)distance > scoredDistance)
			{
				DataManager.instance.AddToScore((int)distance - scoredDistance);
				scoredDistance = (int)distance;
			}

			lateral = Mathf.MoveTowards(lateral, ((int)slot - 1) * laneWidth, strafeSpeed * Time.deltaTime);
			if (height > 0f || verticalSpeed > 0f)
			{
				height += verticalSpeed * Time.deltaTime;
				verticalSpeed -= gravity * Time.deltaTime;
				if (height <= 0f)
				{
					height = 0f;
					verticalSpeed = 0f;
				}
			}
			// The goons' lane reckoning: right of the move direction is Cross(direction, down).
			transform.position = centerPosition + Vector3.Cross(moveDirection, Vector3.down) * lateral + Vector3.up * height;
		}

		/// <summary>
		/// Reads the first touch as EpisodeManager reads the map's: one move per touch once it has
		/// travelled past the threshold, along the axis it travelled most; a touch that ends before
		/// that is a tap and fires.
		/// </summary>
		private void OnSwipe()
		{
			if (Input.touchCount <= 0)
			{
				return;
			}
			Touch finger = Input.GetTouch(0);
			Vector3 position = new Vector3(finger.position.x, finger.position.y, 0f);
			if (finger.phase == TouchPhase.Began)
			{
				swipeStart = position;
				swipeComplete = false;
			}
			Vector3 delta = position - swipeStart;
			if (!swipeComplete && delta.magnitude >= swipeThreshold)
			{
				swipeComplete = true;
				bool sideways = Mathf.Abs(delta.x) >= Mathf.Abs(delta.y);
				if (sideways && delta.x < 0)
				{
					MoveLeft();
				}
				else if (sideways)
				{
					MoveRight();
				}
				else if (delta.y > 0)
				{
					Jump(false);
				}
				else
				{
					Slide();
				}
			}
			else if (!swipeComplete && finger.phase == TouchPhase.Ended)
			{
				Attack();
			}
		}

		/// <summary>Back to the start: centre lane, on the ground, no distance (a restart).</summary>
		public void ResetValues()
		{
			slot = SlotPosition.Center;
			moveDirection = Vector3.forward;
			transform.rotation = Quaternion.LookRotation(moveDirection);
			transform.position = startPosition;
			centerPosition = startPosition;
			speed = minSpeed;
			distance = 0f;
			scoredDistance = 0;
			lateral = 0f;
			height = 0f;
			verticalSpeed = 0f;
			inBlockTurnTrigger = false;
		}

		public SlotPosition GetCurrentSlotPosition() { return slot; }
		public float getPlayerSpeed() { return speed; }

		public void MoveLeft()
		{
			if (!GameManager.instance.IsRunning || slot == SlotPosition.Left)
			{
				return;
			}
			slot--;
			playerAnimation.Strafe(false);
			GameManager.instance.PlayerAction(TutorialStep.swipeLeft);
		}

		public void MoveRight()
		{
			if (!GameManager.instance.IsRunning || slot == SlotPosition.Right)
			{
				return;
			}
			slot++;
			playerAnimation.Strafe(true);
			GameManager.instance.PlayerAction(TutorialStep.swipeRight);
		}

		/// <summary>fromTrigger: a JumpTrigger launches the rider even in the air; a tap only jumps from the ground.</summary>
		public void Jump(bool fromTrigger)
		{
			if (!GameManager.instance.IsRunning || (!fromTrigger && (height > 0f || verticalSpeed > 0f)))
			{
				return;
			}
			verticalSpeed = jumpSpeed;
			playerAnimation.Jump();
			if (!fromTrigger)
			{
				GameManager.instance.PlayerAction(TutorialStep.swipeUp);
			}
		}

		public void Slide()
		{
			if (!GameManager.instance.IsRunning || height > 0f || verticalSpeed > 0f)
			{
				return;
			}
			playerAnimation.Slide();
			GameManager.instance.PlayerAction(TutorialStep.swipeDown);
		}

		/// <summary>Fires a laser shot ahead when the laser power-up has shots left.</summary>
		public void Attack()
		{
			if (!GameManager.instance.IsRunning)
			{
				return;
			}
			GameManager.instance.PlayerAction(TutorialStep.attack);
			if (!PowerUpManager.instance.UseShot())
			{
				return;
			}
			playerAnimation.Attack();
			GameObject shot = (GameObject)Instantiate(laserPrefab, transform.position + moveDirection * 2f + Vector3.up, Quaternion.LookRotation(moveDirection));
			laserBulletScript bullet = shot.GetComponent<laserBulletScript>();
			bullet.direction = moveDirection;
			// Ahead of the rider at the prefab's speed on top of its own.
			bullet.speed = speed + Mathf.Abs(bullet.speed);
			AudioManagerInGame.instance.PlaySoundEffect(SoundEffects.laserShot);
		}

		public void InBlockTurnTrigger(bool inTrigger)
		{
			inBlockTurnTrigger = inTrigger;
		}

		/// <summary>A shield (or invincibility) took a hit.</summary>
		public void ShieldHit()
		{
			AudioManagerInGame.instance.PlaySoundEffect(SoundEffects.CrashLowObstacle);
		}
	}
}

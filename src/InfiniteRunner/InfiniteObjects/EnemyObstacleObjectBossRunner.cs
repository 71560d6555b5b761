/*
 * Runs a boss vehicle that stays ahead of the player, steers toward a lane picked by score, drops
 * oil or fires lasers, and flips away once its health is gone. Start caches the player transform
 * and enables the component. Orient and Activate reset per-spawn state. Update then chooses the
 * state (waiting, moving, flipping away, disappearing), times the attacks and probes for turn
 * platforms. FixedUpdate turns the velocity built there into motion: sideways x and forward z in a
 * local frame, rotated onto moveDirection. The GamePaused handler freezes both updates and the
 * animations.
 */
using UnityEngine;
using System.Collections.Generic;
using InfiniteRunner.Game;
using InfiniteRunner.InfiniteGenerator;
using InfiniteRunner.Player;
namespace InfiniteRunner.InfiniteObjects
{
	public class EnemyObstacleObjectBossRunner : ObstacleObject
	{
		public string runAnimationName = "Run";

		public string runJumpAnimationName = "RunJump";

		public string runSlideAnimationName = "RunSlide";

		public string runRightStrafeAnimationName = "RunRightStrafe";

		public string runLeftStrafeAnimationName = "RunLeftStrafe";

		public string attackAnimationName = "Attack";

		public string backwardDeathAnimationName = "BackwardDeath";

		public string forwardDeathAnimationName = "ForwardDeath";

		public string idleAnimationName = "Idle";

		/// <summary>
		/// Lower end of the Lerp that SetRunSpeed applies to the legacy run clip; with 1 and 3, t =
		/// 0.5 gives speed 2.
		/// </summary>
		public float slowRunSpeed = 1f;

		public float fastRunSpeed = 1f;

		public float runTransitionTime = 1f;

		/// <summary>
		/// Squared distance to the player under which a waiting boss starts moving; Orient treats 0
		/// as start moving at once.
		/// </summary>
		public float startMoveSquaredDistance;

		public float forwardSpeed;

		/// <summary>
		/// Per-frame step for moveTowardsPlayer; it is not scaled by deltaTime.
		/// </summary>
		public float horizontalSpeed;

		/// <summary>
		/// Also makes a trigger hit with the player stop the boss in OnTriggerEnter.
		/// </summary>
		public bool moveTowardsPlayer;

		/// <summary>
		/// Once the squared distance to the player grows between frames, the boss stops moving and
		/// stops colliding with the player.
		/// </summary>
		public bool lookAtPlayer;

		public Animation thisAnimation;

		public Animator thisAnimator;

		public bool useMecanim;

		public GameObject laserPrefab;

		public Vector3 laserPosition;

		public MeshRenderer laserSourceFlare;

		/// <summary>
		/// Set to 3 when a laser fires and drained at 3 per second, so the flare stays visible for
		/// about one second.
		/// </summary>
		private float laserSourceFlarebrightness;

		public BossBehaviour behaviour = BossBehaviour.justDrive;

		/// <summary>
		/// Squared-distance threshold under which shootUntilPlayerIdle runs its oil cycle.
		/// </summary>
		public float lastSquareMagnitudeShoot;

		/// <summary>
		/// Score after which shootbackAfterDistance fires; ObstacleAttacked accepts hits from 100
		/// points below it.
		/// </summary>
		public float minDistToShoot;

		/// <summary>
		/// Lead the boss keeps over the player along moveDirection; it is also added to the score
		/// when looking up the lane x.
		/// </summary>
		public float distToPlayer = 20f;

		public GameObject explosion;

		public GameObject oilPrefab;

		public Transform childTransform;

		/// <summary>
		/// Fallback lane lookup that getLaneX uses when BetterBossZPositionByDistance is empty;
		/// Start initialises it.
		/// </summary>
		public InfiniteGenerator.DistanceValueList bossZPositionByDistance;

		/// <summary>
		/// Points with x as lane offset and z as score, expected in ascending z; getLaneX
		/// interpolates between them and does not read y.
		/// </summary>
		public Vector3[] BetterBossZPositionByDistance;

		/// <summary>
		/// Start values stay as they are, so ObstacleAttacked can set the mirrored sign from them.
		/// </summary>
		private Vector3 destroyedDirectionStart = new Vector3(10f, 6f, 40f);

		private Vector3 destroyedDirection = new Vector3(10f, 6f, 40f);

		private Vector3 destroyedRotationStart = new Vector3(200f, 30f, 80f);

		private Vector3 destroyedRotation = new Vector3(200f, 30f, 80f);

		/// <summary>
		/// Set when the 4-second cue (oil spray or attack animation) has played in the current
		/// 5-second cycle.
		/// </summary>
		private bool hasShot;

		private bool moving;

		private bool paused;

		/// <summary>
		/// Speeds saved per legacy animation state, handed to Util.PausedSpeed so that unpausing
		/// can restore them.
		/// </summary>
		private Dictionary<AnimationState, float> unpausedSpeeds = new Dictionary<AnimationState, float>();

		/// <summary>
		/// Y angle at Orient. A multiple of 180 means travel along z, so moveTowardsPlayer adjusts
		/// x; otherwise it adjusts z.
		/// </summary>
		private float yAngle;

		/// <summary>
		/// Orient sets this to infinity so that the first lookAtPlayer comparison cannot stop the
		/// boss.
		/// </summary>
		private float lastSquareMagnitude;

		private Rigidbody thisRigidbody;

		private Transform playerTransform;

		private Vector3 startingPosition;

		public int health = 1;

		/// <summary>
		/// Each turn platform rotates this by 90 degrees about the vertical.
		/// </summary>
		private Vector3 moveDirection = new Vector3(0f, 0f, 1f);

		private AudioSource motorSound;

		private float maxMotorVolume;

		private Vector3 velocity;

		public ParticleSystem oilParticleSys;

		public ParticleSystem smokeParticleEffect;


		/// <summary>
		/// Set by the first instance to run Start; later instances leave it unchanged.
		/// </summary>
		public static EnemyObstacleObjectBossRunner instance;

		public bool isDeafeated;

		public bool IsAboutToBeDefeated;

		/// <summary>
		/// The motor is audible while the boss is within 400 units of the world origin, and its
		/// volume falls linearly; at 100 units it plays at 3/4 of the maximum.
		/// </summary>
		private const float motorSoundDistance = 400f;

		private bool playFlipDestroy;

		private SlotPosition currentSlotPosition;

		public bool driveOffAfterEnd;

		/// <summary>
		/// Seconds into the attack cycle; both shooting behaviours act at 4 s and 5 s, and the
		/// 5-second step sets it back to 0.
		/// </summary>
		private float timeMoving;

		/// <summary>
		/// Countdown that starts once the flip-away ends; at zero the boss counts as defeated and
		/// is deactivated.
		/// </summary>
		private float disappearTimer;

		private bool lastTurnLeft;

		/// <summary>
		/// Hash of the last raycast hit; the platform lookup runs only when it changes.
		/// </summary>
		private int prevHitHashCode;

		private PlatformObject platformObject;

		/// <summary>
		/// Score at the last turn taken. New turns, and re-parenting in CollidableDeactivation,
		/// wait until the score is more than 70 past it.
		/// </summary>
		private float lastTurnScore;

		public override void Init()
		{
			base.Init();
			if (oilParticleSys != null)
			{
				oilParticleSys.Stop();
			}
			if (smokeParticleEffect != null)
			{
				smokeParticleEffect.Stop();
			}
			if (thisAnimation != null)
			{
				// Run loops on layer 0, the one-shot strafe, jump, slide and attack clips play on
				// layer 1 over it, and the deaths on layer 2 override both. Run and idle are used
				// without the empty-name check.
				thisAnimation[runAnimationName].wrapMode = WrapMode.Loop;
				thisAnimation[runAnimationName].layer = 0;
				thisAnimation[runAnimationName].speed = 2f;
				if (!string.IsNullOrEmpty(runRightStrafeAnimationName))
				{
					thisAnimation[runRightStrafeAnimationName].wrapMode = WrapMode.Once;
					thisAnimation[runRightStrafeAnimationName].layer = 1;
					thisAnimation[runRightStrafeAnimationName].speed = 2f;
				}
				if (!string.IsNullOrEmpty(runLeftStrafeAnimationName))
				{
					thisAnimation[runLeftStrafeAnimationName].wrapMode = WrapMode.Once;
					thisAnimation[runLeftStrafeAnimationName].layer = 1;
					thisAnimation[runLeftStrafeAnimationName].speed = 2f;
				}
				if (!string.IsNullOrEmpty(runJumpAnimationName))
				{
					thisAnimation[runJumpAnimationName].wrapMode = WrapMode.ClampForever;
					thisAnimation[runJumpAnimationName].layer = 1;
				}
				if (!string.IsNullOrEmpty(runSlideAnimationName))
				{
					thisAnimation[runSlideAnimationName].wrapMode = WrapMode.ClampForever;
					thisAnimation[runSlideAnimationName].layer = 1;
				}
				if (!string.IsNullOrEmpty(attackAnimationName))
				{
					thisAnimation[attackAnimationName].wrapMode = WrapMode.Once;
					thisAnimation[attackAnimationName].layer = 1;
				}
				if (!string.IsNullOrEmpty(backwardDeathAnimationName))
				{
					thisAnimation[backwardDeathAnimationName].wrapMode = WrapMode.ClampForever;
					thisAnimation[backwardDeathAnimationName].layer = 2;
				}
				if (!string.IsNullOrEmpty(forwardDeathAnimationName))
				{
					thisAnimation[forwardDeathAnimationName].wrapMode = WrapMode.ClampForever;
					thisAnimation[forwardDeathAnimationName].layer = 2;
				}
				thisAnimation[idleAnimationName].wrapMode = WrapMode.Loop;
				thisAnimation[idleAnimationName].layer = 0;
			}
			hasShot = false;
			if (laserSourceFlare != null)
			{
				laserSourceFlare.gameObject.SetActive(false);
			}
		}

		public override void Start()
		{
			if (EnemyObstacleObjectBossRunner.instance == null)
			{
				EnemyObstacleObjectBossRunner.instance = this;
			}
			base.Start();
			this.startingPosition = base.transform.localPosition;
			this.thisRigidbody = base.GetComponent<Rigidbody>();
			// Stays disabled until a player transform is known; UpdatePlayerTransform enables it,
			// either now or when the player spawns.
			base.enabled = false;
			if (PlayerController.instance != null)
			{
				UpdatePlayerTransform();
			}
			GameManager.instance.OnPlayerSpawn += UpdatePlayerTransform;
			bossZPositionByDistance.Init();
			if (oilParticleSys != null)
			{
				oilParticleSys.Stop();
			}
			if (smokeParticleEffect != null)
			{
				smokeParticleEffect.Stop();
			}
		}

		/// <summary>
		/// Subscribes to pause each activation; FinalDeactivation removes it, so activating
		/// again without that removal adds a second handler.
		/// </summary>
		public override void Activate()
		{
			base.Activate();
			hasShot = false;
			GameManager.instance.OnPauseGame += GamePaused;
			if (laserSourceFlare != null)
			{
				laserSourceFlare.gameObject.SetActive(false);
			}
			playFlipDestroy = false;
			thisTransform = base.transform;
			// Mask for both platform layers, used by the downward probe in Update.
			platformLayer = ((1 << LayerMask.NameToLayer("Platform")) | (1 << LayerMask.NameToLayer("PlatformElevatedTrain")));

			if (oilParticleSys != null)
			{
				oilParticleSys.Stop();
			}
			if (smokeParticleEffect != null)
			{
				smokeParticleEffect.Stop();
			}
		}

		private void UpdatePlayerTransform()
		{
			this.playerTransform = PlayerController.instance.transform;
			base.enabled = true;
		}

		private void OnEnable()
		{
			// Each enable clears velocity and puts the boss back into waiting, where it needs the
			// distance check in Update to move again.
			velocity = Vector3.zero;
			if (moving)
			{
				moving = false;
			}
		}

		public override void Orient(PlatformObject parent, Vector3 position, Quaternion rotation)
		{
			base.Orient(parent, position, rotation);
			collideWithPlayer = true;
			// A zero start distance means the boss moves at once; otherwise it waits for the
			// player to come near.
			moving = (startMoveSquaredDistance == 0f);
			lastSquareMagnitude = Mathf.Infinity;
			yAngle = base.thisTransform.eulerAngles.y;
		}

		public override void ObstacleAttacked()
		{
			// Hits count once the score is within 100 of minDistToShoot; with 1000, that is from a
			// score of 900.
			if (DataManager.instance.GetScore() >= minDistToShoot-100)
			{
				health--;
				if (health <= 0)
				{
					IsAboutToBeDefeated = true;
					// The collider is turned off, and playFlipDestroy hands control to the
					// flip-away branches of Update and FixedUpdate.
					base.collider.enabled = false;
					playFlipDestroy = true;
					GameObject explosionObject = (GameObject)UnityEngine.Object.Instantiate(explosion, base.transform.position, Quaternion.identity);
					explosionObject.transform.parent = base.transform.parent;
					if (smokeParticleEffect != null)
					{
						smokeParticleEffect.Play();
					}
					Vector3 moveDirection = InfiniteObjectGenerator.instance.GetMoveDirection();
					Vector3 perpendicularMoveDirection = Vector3.Cross(moveDirection, Vector3.down);
					// The player's position, moved 4.6 units along perpendicularMoveDirection for
					// the Left slot, against it for Right, and left as it is for Center.
					Vector3 desiredPosition = PlayerController.instance.GetCurrentSlotPosition() == SlotPosition.Center ? PlayerController.instance.gameObject.transform.position : ((PlayerController.instance.GetCurrentSlotPosition() == SlotPosition.Left) ? (PlayerController.instance.gameObject.transform.position + 4.6f * perpendicularMoveDirection) : (PlayerController.instance.gameObject.transform.position - 4.6f * perpendicularMoveDirection));
					Vector3 slotDifference = base.transform.position - desiredPosition;
					// Sideways offset from the player's lane. Below -2 the boss flips to the
					// opposite side. Within ±2 it flips half the time, since the integer
					// Random.Range(0, 2) returns 0 or 1.
					float distanceDifference = Vector3.Dot(slotDifference, perpendicularMoveDirection);
					if (distanceDifference < -2f)
					{
						destroyedDirection.x = -destroyedDirectionStart.x;
						destroyedRotation.z = -destroyedRotationStart.z;
					}
					else if (distanceDifference < 2f && UnityEngine.Random.Range(0, 2) > 0)
					{
						destroyedDirection.x = -destroyedDirectionStart.x;
						destroyedRotation.z = -destroyedRotationStart.z;
					}
				}
			}
		}

		public void Update()
		{
			if (!paused)
			{
				// The branches exclude each other and are checked in this order: disappear
				// countdown, flip-away, moving, waiting.
				if (disappearTimer > 0f)
				{
					disappearTimer -= Time.deltaTime;
					if (disappearTimer <= 0f)
					{
						isDeafeated = true;
						this.FinalDeactivation();
					}
				}
				else if (playFlipDestroy)
				{
					Vector3 moveDirection = InfiniteObjectGenerator.instance.GetMoveDirection();
					Vector3 perpendicularMoveDirection = Vector3.Cross(moveDirection, Vector3.down);
					Vector3 desiredPosition = ((PlayerController.instance.GetCurrentSlotPosition() == SlotPosition.Center) ? (PlayerController.instance.gameObject.transform.position) : ((PlayerController.instance.GetCurrentSlotPosition() == SlotPosition.Left) ? (PlayerController.instance.gameObject.transform.position + 4.6f * perpendicularMoveDirection) : (PlayerController.instance.gameObject.transform.position - 4.6f * perpendicularMoveDirection)));
					Vector3 slotDifference = base.transform.position - desiredPosition;
					// The flip-away ends once the boss is more than 120 units ahead of or behind
					// the lane point along the move direction. It then disappears 0.2 s later.
					if (Mathf.Abs(Vector3.Dot(slotDifference, moveDirection)) > 120f)
					{
						playFlipDestroy = false;
						disappearTimer = 0.2f;
					}
				}
				else if (moving)
				{
					float magnitude = base.transform.position.magnitude;
					// Distance here is the boss's distance from the world origin, not from the
					// player.
					if (magnitude < motorSoundDistance && (motorSound == null || !motorSound.isPlaying))
					{
						motorSound = AudioManagerInGame.instance.PlaySoundEffect(SoundEffects.GoonDriving);
						if (motorSound != null)
						{
							maxMotorVolume = motorSound.volume;
							motorSound.volume = maxMotorVolume * (motorSoundDistance - base.transform.position.magnitude) / motorSoundDistance;
						}
					}
					else if (motorSound != null)
					{
						motorSound.volume = maxMotorVolume * (motorSoundDistance - base.transform.position.magnitude) / motorSoundDistance;
					}
					if (moveTowardsPlayer)
					{
						Vector3 position = thisTransform.position;
						if (yAngle % 180f < 0.01f)
						{
							position.x = Mathf.MoveTowards(thisTransform.position.x, playerTransform.position.x, horizontalSpeed);
						}
						else
						{
							position.z = Mathf.MoveTowards(thisTransform.position.z, playerTransform.position.z, horizontalSpeed);
						}
						thisTransform.position = position;
					}
					float squareMagnitudeToPlayer = Vector3.SqrMagnitude(thisTransform.position - playerTransform.position);
					if (lookAtPlayer)
					{
						// Distance growing means the boss has passed the player, so it stops
						// chasing.
						if (squareMagnitudeToPlayer > lastSquareMagnitude)
						{
							moving = false;
							collideWithPlayer = false;
						}
						lastSquareMagnitude = squareMagnitudeToPlayer;
						thisTransform.LookAt(playerTransform);
					}
					timeMoving += Time.deltaTime;
					if (behaviour == BossBehaviour.shootUntilPlayerIdle)
					{
						// Inside the threshold, the oil spray starts at 4 s. At 5 s the spray
						// stops, an oil object is dropped, and the cycle restarts.
						if (squareMagnitudeToPlayer < lastSquareMagnitudeShoot)
						{
							if (timeMoving > 5f)
							{
								oilParticleSys.Stop();
								timeMoving = 0;
								hasShot = false;
								GameObject objOil = Instantiate(oilPrefab) as GameObject;
								// The prefab keeps its own y; only x and z come from the boss. It
								// is placed under the boss's parent.
								Vector3 pos = objOil.transform.localPosition;
								pos.x = base.transform.localPosition.x;
								pos.z = base.transform.localPosition.z;
								objOil.transform.parent = transform.parent;
								objOil.transform.localPosition = pos;
							}
							else if (timeMoving > 4f && !hasShot)
							{
								oilParticleSys.Play();
								hasShot = true;
							}
						}
						if (laserSourceFlarebrightness > 0f)
						{
							laserSourceFlarebrightness -= Time.deltaTime * 3f;
						}
						else
						{
							laserSourceFlare.gameObject.SetActive(false);
						}
					}
					else if (behaviour == BossBehaviour.shootbackAfterDistance)
					{
						// Past the score threshold, the attack animation plays at 4 s and a laser
						// fires at 5 s, with the flare shown.
						if (DataManager.instance.GetScore() > minDistToShoot)
						{
							if (timeMoving > 5f)
							{
								hasShot = false;
								timeMoving = 0;
								if (laserSourceFlare != null)
								{
									laserSourceFlare.gameObject.SetActive(true);
									laserSourceFlarebrightness = 3f;
								}
								GameObject laserObj = Instantiate(laserPrefab) as GameObject;
								Vector3 laserRot = laserObj.transform.localRotation.eulerAngles;
								laserObj.transform.parent = transform.parent;
								laserObj.transform.localRotation = Quaternion.Euler(laserRot);
								// The laser spawns 4.5 units behind the flare along the move
								// direction.
								laserObj.transform.position = laserSourceFlare.gameObject.transform.position + InfiniteObjectGenerator.instance.GetMoveDirection() * -4.5f;
								laserObj.GetComponent<laserBulletScript>().direction = InfiniteObjectGenerator.instance.GetMoveDirection() + new Vector3(-0.05f, 0.1f, 0);
								laserObj.GetComponent<laserBulletScript>().speed = -30;
								AudioManagerInGame.instance.PlaySoundEffect(SoundEffects.laserShot);
							}
							else if (timeMoving > 4f && !hasShot)
							{
								hasShot = true;
								Attack();
							}
						}
						if (laserSourceFlarebrightness > 0f)
						{
							laserSourceFlarebrightness -= Time.deltaTime * 3f;
						}
						else
						{
							laserSourceFlare.gameObject.SetActive(false);
						}
					}
					else if (laserSourceFlare != null)
					{
						laserSourceFlare.gameObject.SetActive(false);
					}
				}
				else
				{
					velocity = Vector3.zero;
					// A waiting boss starts only while it can still collide with the player and
					// the player is inside startMoveSquaredDistance.
					if (collideWithPlayer && Vector3.SqrMagnitude(thisTransform.position - playerTransform.position) < startMoveSquaredDistance)
					{
						moving = true;
					}
				}
				if(thisTransform != null)
				{
					RaycastHit hit;
					// Casts downward from 10 units above the boss along its up axis to find the
					// platform beneath it.
					if(Physics.Raycast(thisTransform.position+thisTransform.up*10,-thisTransform.up, out hit,Mathf.Infinity,platformLayer))
					{
						PlatformObject platform = null;
						if(prevHitHashCode != hit.GetHashCode())
						{
							prevHitHashCode = hit.GetHashCode();
							// The PlatformObject may sit on the hit transform or on its parent.
							if((platform = hit.transform.GetComponent<PlatformObject>()) != null || (platform = hit.transform.parent.GetComponent<PlatformObject>()) != null)
							{
								if(platform != platformObject)
								{
									platformObject = platform;
								}
							}
						}
						
					}
				}
				// On a turn platform, at most once per 70 points of score, the move direction
				// turns. The boss re-parents to the newest platform on that side, and that
				// platform's deactivation now calls CollidableDeactivation.
				if(AbovePlatform(true) && DataManager.instance.GetScore() > lastTurnScore + 70)
				{
					lastTurnScore = DataManager.instance.GetScore();
					if(platformObject.rightTurn)
					{
						lastTurnLeft = false;
						// For a right turn, forward (0,0,1) becomes (1,0,0); the left branch gives
						// (-1,0,0).
						moveDirection = Vector3.Cross(moveDirection,-Vector3.up);
						transform.parent = InfiniteObjectHistory.instance.GetBottomPlatformObjectSpawned(ObjectLocation.Right).transform;
						transform.parent.gameObject.GetComponent<PlatformObject>().OnPlatformDeactivation += this.CollidableDeactivation;
					}
					else if(platformObject.leftTurn)
					{
						lastTurnLeft = true;
						moveDirection = Vector3.Cross(moveDirection, Vector3.up);
						transform.parent = InfiniteObjectHistory.instance.GetBottomPlatformObjectSpawned(ObjectLocation.Left).transform;
						transform.parent.gameObject.GetComponent<PlatformObject>().OnPlatformDeactivation += this.CollidableDeactivation;
					}
				}
			}
			// The base update runs even while paused.
			base.Update();
		}

		/// <summary>
		/// With true it checks whether the current platform is a turn; with false, whether it
		/// slopes. With no platform found it returns false.
		/// </summary>
		public bool AbovePlatform(bool aboveTurn)
		{
			if(platformObject != null)
			{
				if(aboveTurn)
				{
					return platformObject.rightTurn || platformObject.leftTurn;
				}
				else
				{
					return platformObject.slope != PlatformSlope.None;
				}
			}
			return false;
		}
		public void FixedUpdate()
		{
			if (!paused)
			{
				Quaternion rotation = default(Quaternion);
				if(playFlipDestroy)
				{
					// The flip-away velocity is in world space, at 1.6 times the player's speed
					// along moveDirection.
					velocity = moveDirection * PlayerController.instance.getPlayerSpeed() * 1.6f;
				}
				else if (moving)
				{
					float score = DataManager.instance.GetScore() + distToPlayer;
					rotation= Quaternion.FromToRotation(thisTransform.forward, moveDirection);
					float laneX = getLaneX(score);
					// Smoothed spring toward the lane: half the old value plus half of four times
					// the gap. An old value of 0 with a gap of 1 gives 2.
					velocity.x = 0.5f*velocity.x+ 0.5f*(laneX - thisTransform.localPosition.x)*4;
					velocity.y = 0f;
					// Forward speed matches the player's plus a correction that keeps the boss
					// about distToPlayer ahead along the move direction. x and z are the lane's
					// sideways and forward speeds, turned onto the move direction when applied.
					velocity.z = PlayerController.instance.getPlayerSpeed() + distToPlayer - Vector3.Dot(thisTransform.position - PlayerController.instance.gameObject.transform.position, moveDirection);
				}
				else
				{
					velocity = Vector3.zero;
				}
				Vector3 eulerAngles = rotation.eulerAngles;
				// Each angle is wrapped into -180..180 so that the rotation below takes the short
				// way; 350 becomes -10.
				if (eulerAngles.x > 180f)
				{
					eulerAngles.x -= 360f;
				}
				if (eulerAngles.x < -180f)
				{
					eulerAngles.x += 360f;
				}
				if (eulerAngles.y > 180f)
				{
					eulerAngles.y -= 360f;
				}
				if (eulerAngles.y < -180f)
				{
					eulerAngles.y += 360f;
				}
				if (eulerAngles.z > 180f)
				{
					eulerAngles.z -= 360f;
				}
				if (eulerAngles.z < -180f)
				{
					eulerAngles.z += 360f;
				}
				if (!AbovePlatform(true))
				{
					// The child's yaw leans 2.14 degrees per unit of sideways velocity and eases
					// there at 8 per second; on a turn platform it snaps straight.
					float targetYaw = velocity.x * 2.14f;
					Vector3 current = Vector3.zero;
					current.y = targetYaw - childTransform.localRotation.eulerAngles.y;
					if (current.y > 180f)
					{
						current.y -= 360f;
					}
					if (current.y < -180f)
					{
						current.y += 360f;
					}
					childTransform.Rotate(Time.deltaTime * 8f * current, Space.World);
				}
				else
				{
					childTransform.localRotation = Quaternion.identity;
				}
				// Each step applies 4*deltaTime of the remaining correction, so the boss turns
				// toward moveDirection gradually.
				thisTransform.Rotate(Time.deltaTime * 4f * eulerAngles, Space.World);
				// Flip-away velocity is already in world space; otherwise the local velocity is
				// rotated onto moveDirection.
				thisTransform.Translate(Time.deltaTime * (playFlipDestroy ? velocity : Quaternion.LookRotation(moveDirection) * velocity), Space.World);
			}
			else if (behaviour == BossBehaviour.justDrive && driveOffAfterEnd && GameManager.instance.GameOverSuccess)
			{
				// While paused after a successful game over, a justDrive boss set to drive off
				// keeps going until it is 200 units ahead. At 150 ahead it moves at 50, and the
				// clamp stops the value going negative.
				velocity.z = 200f - Vector3.Dot(thisTransform.position - PlayerController.instance.gameObject.transform.position, moveDirection);
				velocity.z = Mathf.Clamp(velocity.z, 0f, velocity.z);
				thisTransform.Translate(Time.deltaTime * (Quaternion.LookRotation(moveDirection) * velocity), Space.World);
			}
		}

		/// <summary>
		/// Uses the first point whose z exceeds the score and interpolates from the point before
		/// it. Before the first point it returns that point's x, and past the last point the last
		/// x. Points (0,_,0) and (2,_,100) at score 50 give 1.
		/// </summary>
		private float getLaneX(float z)
		{
			if (BetterBossZPositionByDistance.Length > 0)
			{
				for (int index = 0; index < BetterBossZPositionByDistance.Length; index++)
				{
					if (BetterBossZPositionByDistance[index].z > z)
					{
						if (index == 0)
						{
							return BetterBossZPositionByDistance[index].x;
						}
						else
						{
							float currentZ = z - BetterBossZPositionByDistance[index-1].z;
							float deltaZ = BetterBossZPositionByDistance[index].z-BetterBossZPositionByDistance[index-1].z;
							float deltaX = BetterBossZPositionByDistance[index].x - BetterBossZPositionByDistance[index-1].x;
							deltaX = BetterBossZPositionByDistance[index-1].x + deltaX*currentZ/deltaZ;
							return deltaX;
						}
					}
				}
				return BetterBossZPositionByDistance[BetterBossZPositionByDistance.Length-1].x;
			}
			else
			{
				return bossZPositionByDistance.GetValue(z);
			}
		}

		public override void OnTriggerEnter(Collider other)
		{
			base.OnTriggerEnter(other);
			// playerLayer comes from the base class; only moveTowardsPlayer bosses halt on
			// contact.
			if (other.gameObject.layer == playerLayer && moveTowardsPlayer)
			{
				moving = false;
				collideWithPlayer = false;
				velocity = Vector3.zero;
			}
		}

		public override void CollidableDeactivation()
		{
			// When the platform it rides is deactivated, the boss re-parents to the top center
			// object and subscribes again, unless it turned within the last 70 points.
			if (DataManager.instance.GetScore() > lastTurnScore + 70)
			{
				transform.parent = InfiniteObjectHistory.instance.GetTopInfiniteObject(ObjectLocation.Center, false).transform;
				transform.parent.gameObject.GetComponent<PlatformObject>().OnPlatformDeactivation += this.CollidableDeactivation;
			}
		}
		public void FinalDeactivation()
		{
			// Calls the base deactivation directly, since this class's override only re-parents.
			// It then removes the pause handler that Activate added.
			base.CollidableDeactivation();
			moving = false;
			velocity = Vector3.zero;
			GameManager.instance.OnPauseGame -= GamePaused;
			if (motorSound != null)
			{
				motorSound.Stop();
			}
		}

		public void Run()
		{
			// With Mecanim this does nothing.
			if (!useMecanim)
			{
				thisAnimation.CrossFade(runAnimationName, runTransitionTime, PlayMode.StopAll);
			}
		}

		public void SetRunSpeed(float speed, float t)
		{
			if (useMecanim)
			{
				// Mecanim gets the raw speed; the legacy path blends between the slow and fast
				// speeds by t.
				thisAnimator.SetFloat("Speed", speed);
			}
			else
			{
				thisAnimation[runAnimationName].speed = Mathf.Lerp(slowRunSpeed, fastRunSpeed, t);
			}
		}

		public void Strafe(bool right)
		{
			if (useMecanim)
			{
				// With Mecanim the clip names double as Animator bool parameters; they are set
				// true here and cleared by ResetValues.
				if (right)
				{
					thisAnimator.SetBool(runRightStrafeAnimationName, true);
				}
				else
				{
					thisAnimator.SetBool(runLeftStrafeAnimationName, true);
				}
			}
			else if (right)
			{
				thisAnimation.CrossFade(runRightStrafeAnimationName, 0.05f);
			}
			else
			{
				thisAnimation.CrossFade(runLeftStrafeAnimationName, 0.05f);
			}
		}

		public void Jump()
		{
			if (useMecanim)
			{
				thisAnimator.SetBool(runJumpAnimationName, true);
			}
			else
			{
				thisAnimation.CrossFade(runJumpAnimationName, 0.1f);
			}
		}

		public void Slide()
		{
			if (useMecanim)
			{
				thisAnimator.SetBool(runSlideAnimationName, true);
			}
			else
			{
				thisAnimation.CrossFade(runSlideAnimationName);
			}
		}

		public void Attack()
		{
			
			if (useMecanim)
			{
				thisAnimator.SetBool(attackAnimationName, true);
			}
			else
			{
				thisAnimation.CrossFade(attackAnimationName, 0.1f);
			}
		}

		public void Idle()
		{
			if (!useMecanim)
			{
				// Fetches the Animation component lazily, so Idle works before Init has configured
				// it.
				if (thisAnimation == null)
				{
					thisAnimation = GetComponent<Animation>();
					thisAnimation[idleAnimationName].wrapMode = WrapMode.Loop;
				}
				thisAnimation.Play(idleAnimationName);
			}
		}

		public void Die()
		{
			if (!useMecanim)
			{
				thisAnimation.Stop(runAnimationName);
			}
			if (useMecanim)
			{
				thisAnimator.SetBool(forwardDeathAnimationName, true);
			}
			else
			{
				// Only the forward death is played; the backward one is configured in Init.
				thisAnimation.Play(forwardDeathAnimationName);
			}
		}

		public void ResetValues()
		{
			if (useMecanim)
			{
				// Clears every Mecanim parameter that Strafe, Jump, Slide, Attack and SetRunSpeed
				// set.
				thisAnimator.SetFloat("Speed", 0f);
				thisAnimator.SetBool(runJumpAnimationName, false);
				thisAnimator.SetBool(runSlideAnimationName, false);
				thisAnimator.SetBool(attackAnimationName, false);
				thisAnimator.SetBool(runRightStrafeAnimationName, false);
				thisAnimator.SetBool(runLeftStrafeAnimationName, false);
			}
			else
			{
				thisAnimation.Play(idleAnimationName);
			}
		}

		/// <summary>
		/// Pause freezes both movement updates and every animation state by setting speed 0;
		/// unpausing gives every state back the speed it had.
		/// </summary>
		public void GamePaused(bool ispaused)
		{
			// Mecanim is paused through the animator speed; legacy states get 0 or their saved
			// speed.
			float speed = ispaused ? 0 : 1;
			paused = ispaused;
			if (useMecanim)
			{
				thisAnimator.speed = speed;
			}
			else if (thisAnimation != null)
			{
				foreach (AnimationState animationState in thisAnimation)
				{
					animationState.speed = Util.Util.PausedSpeed(animationState, ispaused, unpausedSpeeds);
				}
			}
		}
	}
}

/*
 * Drives a pooled enemy obstacle that waits on the track until the player comes within a squared
 * distance. It then drives along the generator's move direction, can steer sideways or face the
 * player, and the shooting behaviours fire one laser. When its health reaches zero it spins off
 * sideways, explodes once it is far enough from the player's lane, and after a short timer reports
 * the defeat and deactivates. Update decides the state from the shared flags (paused,
 * disappearTimer, playFlipDestroy, moving), and FixedUpdate turns the resulting velocity into
 * movement. The animation helpers drive either the legacy Animation or the Mecanim Animator,
 * chosen by useMecanim.
 */
using UnityEngine;
using System.Collections.Generic;
using InfiniteRunner.Game;
using InfiniteRunner.Player;

namespace InfiniteRunner.InfiniteObjects
{
		public class EnemyObstacleObject : ObstacleObject 
		{
                /// <summary>
                /// Compared with the distance from the world origin, not from the player: the
                /// engine sound only starts while the enemy is within 60 units of the origin.
                /// </summary>
                const float motorSoundDistance = 60.0f;
				public GoonType goonType;
				/// <summary>
				/// Squared, so 400 means 20 units. A value of 0 makes Orient start the enemy moving
				/// right away.
				/// </summary>
				public float startMoveSquaredDistance;
				/// <summary>
				/// Units per second along the move direction, applied in FixedUpdate.
				/// </summary>
				public float forwardSpeed;
				/// <summary>
				/// Largest sideways step per Update call in Mathf.MoveTowards. It is not scaled by
				/// deltaTime.
				/// </summary>
				public float horizontalSpeed;
				public bool moveTowardsPlayer;
				public bool lookAtPlayer;

				public Animation thisAnimation;
				public Animator thisAnimator;
				public bool useMecanim;

				public string runAnimationName = "Run";
				public string runJumpAnimationName = "RunJump";
				public string runSlideAnimationName = "RunSlide";
				public string runRightStrafeAnimationName = "RunRightStrafe";
				public string runLeftStrafeAnimationName = "RunLeftStrafe";
				public string attackAnimationName = "Attack";
				public string backwardDeathAnimationName = "BackwardDeath";
				public string forwardDeathAnimationName = "ForwardDeath";
				public string idleAnimationName = "Idle";
				public int health = 1;

				public GameObject laserPrefab;
				public MeshRenderer laserSourceFlare;
				/// <summary>
				/// Used only as a fade timer: it is set to 3 on a shot and falls by 3 per second,
				/// so the flare stays visible for about one second.
				/// </summary>
				private float laserSourceFlarebrightness = 0;

				/// <summary>
				/// The Start vectors keep the unmirrored values, so each defeat begins from them.
				/// destroyedDirection is the world velocity and destroyedRotation the degrees per
				/// second of spin during the flip.
				/// </summary>
				private Vector3 destroyedDirectionStart = new Vector3(10, 6, 40);
				private Vector3 destroyedDirection = new Vector3(10, 6, 40);
				private Vector3 destroyedRotationStart = new Vector3(200, 30, 80);
				private Vector3 destroyedRotation = new Vector3(200, 30, 80);
				
				public GoonBehaviour behaviour;
				/// <summary>
				/// Squared-distance threshold under which the shooting behaviours fire.
				/// </summary>
				public float lastSquareMagnitudeShoot;
				private bool hasShot = false;

				public GameObject explosion;

				public float slowRunSpeed = 1;
				public float fastRunSpeed = 1;
				public float runTransitionTime = 1;
				
				private bool moving = false;
				private bool paused = false;
				/// <summary>
				/// Handed to Util.Util.PausedSpeed together with each legacy animation state on
				/// pause and on resume.
				/// </summary>
				private Dictionary<AnimationState, float> unpausedSpeeds = new Dictionary<AnimationState, float>();
				private float yAngle;
				/// <summary>
				/// Squared distance to the player on the previous frame. It is read only when
				/// lookAtPlayer is set.
				/// </summary>
				private float lastSquareMagnitude;
				private Rigidbody thisRigidbody;
				private Transform playerTransform;
				private Vector3 startingPosition;
				private AudioSource motorSound;
				private float maxMotorVolume;
				private Vector3 velocity = Vector3.zero;
				private bool playFlipDestroy = false;
				private SlotPosition currentSlotPosition;
				/// <summary>
				/// Grows only while moving. The shot needs it above 0, so at least one moving frame
				/// must have passed.
				/// </summary>
				private float timeMoving = 0;
				/// <summary>
				/// Countdown that starts after the explosion. When it runs out, the defeat is
				/// reported.
				/// </summary>
				private float disappearTimer = 0;

				/// <summary>
				/// Sets up the legacy clips: run and idle loop on layer 0, strafes, jump, slide and
				/// attack go on layer 1, and the deaths on layer 2, so a higher layer overrides the
				/// run. Optional clips are skipped when their name is empty, but the run and idle
				/// names are indexed without any check.
				/// </summary>
				public override void Init ()
				{
						base.Init ();						

						if (thisAnimation != null) {
								thisAnimation [runAnimationName].wrapMode = WrapMode.Loop;
								thisAnimation [runAnimationName].layer = 0;
								thisAnimation [runAnimationName].speed = 2;
								if (!string.IsNullOrEmpty (runRightStrafeAnimationName)) {
										thisAnimation [runRightStrafeAnimationName].wrapMode = WrapMode.PingPong;
										thisAnimation [runRightStrafeAnimationName].layer = 1;
										thisAnimation [runRightStrafeAnimationName].speed = 2;
								}
								if (!string.IsNullOrEmpty (runLeftStrafeAnimationName)) {
										thisAnimation [runLeftStrafeAnimationName].wrapMode = WrapMode.PingPong;
										thisAnimation [runLeftStrafeAnimationName].layer = 1;
										thisAnimation [runLeftStrafeAnimationName].speed = 2;
								}
								if (!string.IsNullOrEmpty (runJumpAnimationName)) {
										thisAnimation [runJumpAnimationName].wrapMode = WrapMode.ClampForever;
										thisAnimation [runJumpAnimationName].layer = 1;
								}
								if (!string.IsNullOrEmpty (runSlideAnimationName)) {
										thisAnimation [runSlideAnimationName].wrapMode = WrapMode.ClampForever;
										thisAnimation [runSlideAnimationName].layer = 1;
								}
								if (!string.IsNullOrEmpty (attackAnimationName)) {
										thisAnimation [attackAnimationName].wrapMode = WrapMode.PingPong;
										thisAnimation [attackAnimationName].layer = 1;
								}
								if (!string.IsNullOrEmpty (backwardDeathAnimationName)) {
										thisAnimation [backwardDeathAnimationName].wrapMode = WrapMode.ClampForever;
										thisAnimation [backwardDeathAnimationName].layer = 2;
								}
								if (!string.IsNullOrEmpty (forwardDeathAnimationName)) {
										thisAnimation [forwardDeathAnimationName].wrapMode = WrapMode.ClampForever;
										thisAnimation [forwardDeathAnimationName].layer = 2;
								}
								thisAnimation [idleAnimationName].wrapMode = WrapMode.Loop;
								thisAnimation [idleAnimationName].layer = 0;
						}
						hasShot = false;
						if (laserSourceFlare != null) {
							laserSourceFlare.gameObject.SetActive(false);
						}
				}

				/// <summary>
				/// Disables the component so Update and FixedUpdate wait until a player transform
				/// is known. UpdatePlayerTransform enables it again, both now and on each
				/// OnPlayerSpawn.
				/// </summary>
				public override void Start ()
				{						
						base.Start ();
						startingPosition = transform.localPosition;
						thisRigidbody = GetComponent<Rigidbody>();
						enabled = false;
						if (laserSourceFlare != null) {
							laserSourceFlare.gameObject.SetActive(false);
						}
						if (PlayerController.instance != null) {
								UpdatePlayerTransform ();
						}
						InfiniteRunner.Game.GameManager.instance.OnPlayerSpawn += UpdatePlayerTransform;
				}

				/// <summary>
				/// Clears the per-use flags of a reused enemy so it can shoot again and does not
				/// resume a flip.
				/// </summary>
				public override void Activate()
				{
						base.Activate();
						hasShot = false;
						// Pausing must stop Update, FixedUpdate and the animations. A reused goon
						// is still registered, so it is taken off first to be called once.
						GameManager.instance.OnPauseGame -= GamePaused;
						GameManager.instance.OnPauseGame += GamePaused;
						if (laserSourceFlare != null) {
						    laserSourceFlare.gameObject.SetActive(false);
						}
						playFlipDestroy = false;
				}
				
				private void UpdatePlayerTransform()
				{		
						playerTransform = PlayerController.instance.transform;
						enabled = true;
				}
				
				/// <summary>
				/// Each enable clears motion, including the enable done in UpdatePlayerTransform,
				/// so Update falls into the waiting branch until the distance check passes.
				/// </summary>
				void OnEnable ()
				{
						velocity = Vector3.zero;
						if (moving) {
								moving = false;
						}
				}
				
				/// <summary>
				/// Resets the enemy for a new placement. collideWithPlayer must be true here
				/// because the waiting branch of Update checks distance only while it is set.
				/// yAngle is captured once and later decides which axis counts as sideways.
				/// </summary>
				public override void Orient (PlatformObject parent, Vector3 position, Quaternion rotation)
				{		
						base.Orient (parent, position, rotation);
						collideWithPlayer = true;
						moving = startMoveSquaredDistance == 0;
						// Infinity makes the first distance comparison in Update fail, so a
						// freshly placed enemy is never stopped on its first frame.
						lastSquareMagnitude = float.PositiveInfinity;
						yAngle = thisTransform.eulerAngles.y;
				}

				/// <summary>
				/// Each hit takes one health. At zero the collider is switched off and the flip
				/// starts. The sound plays for about 30% of defeats, when Random.Range(0,1) is
				/// above 0.7.
				/// </summary>
				public override void ObstacleAttacked ()
				{							
						health--;
						if (health <= 0) {
								if (Random.Range(0.0f,1.0f) > 0.7f) {
									AudioManagerInGame.instance.PlaySoundEffect(SoundEffects.GoonsHitSFX);
								}
								collider.enabled = false;
								playFlipDestroy = true;
								// For a move direction of (0,0,1) the cross product with down is
								// (1,0,0), so this is the world sideways axis.
								Vector3 perpendicularMoveDirection = Vector3.Cross(InfiniteGenerator.InfiniteObjectGenerator.instance.GetMoveDirection (), Vector3.down );
								// The player's lane point: the player position for the centre
								// slot, shifted by +4.6 along the sideways axis for Left and by
								// -4.6 for the other slots.
								Vector3 desiredPosition =  PlayerController.instance.GetCurrentSlotPosition() == SlotPosition.Center ? PlayerController.instance.gameObject.transform.position : 
									PlayerController.instance.GetCurrentSlotPosition() == SlotPosition.Left ? PlayerController.instance.gameObject.transform.position + 4.6f * perpendicularMoveDirection : PlayerController.instance.gameObject.transform.position - 4.6f * perpendicularMoveDirection;
										Vector3 slotDifference = this.transform.position - desiredPosition;
								// The sign picks the spin side. Below -2 the flight is mirrored.
								// Between -2 and 2 it is mirrored half the time, since the integer
								// Random.Range(0,2) returns 0 or 1. Otherwise it keeps the start
								// values, also after an earlier mirrored defeat.
								float distanceDifference = Vector3.Dot( slotDifference,perpendicularMoveDirection );
								destroyedDirection = destroyedDirectionStart;
								destroyedRotation = destroyedRotationStart;
								if (distanceDifference < -2)
								{
									destroyedDirection.x = -destroyedDirectionStart.x;
									destroyedRotation.z = -destroyedRotationStart.z;
								}
								else if (distanceDifference < 2 && Random.Range(0,2) > 0)
								{
									destroyedDirection.x = -destroyedDirectionStart.x;
									destroyedRotation.z = -destroyedRotationStart.z;
								}
								
								
						}
				}




				/// <summary>
				/// Runs the state machine in priority order: disappear countdown, flip flight,
				/// driving, waiting. The paused flag skips all of it, but base.Update still runs.
				/// </summary>
				public void Update ()
				{
					if (!paused)
					{
						if (disappearTimer > 0){
							disappearTimer-= Time.deltaTime;
							if (disappearTimer <= 0)
							{
								// The defeat is reported before deactivation, which resets health
								// and the flip state.
								GameManager.instance.OpponentDefeated(goonType);
								CollidableDeactivation();
							}
						}else if (playFlipDestroy)
						{
							Vector3 perpendicularMoveDirection = Vector3.Cross(InfiniteGenerator.InfiniteObjectGenerator.instance.GetMoveDirection (), Vector3.down );
							Vector3 desiredPosition =  PlayerController.instance.GetCurrentSlotPosition() == SlotPosition.Center ? PlayerController.instance.gameObject.transform.position : 
								PlayerController.instance.GetCurrentSlotPosition() == SlotPosition.Left ? PlayerController.instance.gameObject.transform.position + 4.6f * perpendicularMoveDirection : PlayerController.instance.gameObject.transform.position - 4.6f * perpendicularMoveDirection;
							Vector3 slotDifference = this.transform.position - desiredPosition;
							// Only the world x offset from the lane point is tested. At 10 units
							// per second from the lane point, the 9-unit limit is crossed after
							// roughly 0.9 s.
							if ( slotDifference.x > 9 || slotDifference.x < -9)
							{
								playFlipDestroy = false;
								disappearTimer = 0.2F;
								GameObject expl =  (GameObject) GameObject.Instantiate(explosion, transform.position, Quaternion.identity);
								// Parented like the enemy, so the explosion moves with the same
								// platform.
								expl.transform.parent = transform.parent;
								
								AudioManagerInGame.instance.PlaySoundEffect(SoundEffects.ExplosionGoonsSFX);
							}
							
						}
						else if (moving)
						{
							float distanceFromOrigin = transform.position.magnitude;
							if (distanceFromOrigin < motorSoundDistance){
								// Restarted whenever the previous engine sound has stopped, so it
								// keeps sounding while the enemy drives near the origin.
								if (motorSound == null || !motorSound.isPlaying){
									motorSound = AudioManagerInGame.instance.PlaySoundEffect(SoundEffects.GoonDriving);
								}
							}
							
							if (moveTowardsPlayer)
							{
								Vector3 newTransformPosition = thisTransform.position;
								// Didn't mess with forward direction but only yAngle, because we need this 
								// to detect any rotation later on!
								if (yAngle % 180.0f < 0.01f)
								{
									newTransformPosition.x = Mathf.MoveTowards(thisTransform.position.x, playerTransform.position.x, horizontalSpeed);					
								}
								else
								{
									newTransformPosition.z = Mathf.MoveTowards(thisTransform.position.z, playerTransform.position.z, horizontalSpeed);
								}
								thisTransform.position = newTransformPosition;
							}
							
							float squareMagnitudeToPlayer = Vector3.SqrMagnitude(thisTransform.position - playerTransform.position);
							
							if (lookAtPlayer)
							{							
								// A growing distance means the enemy has passed the player. It
								// stops driving and no longer collides. On the first frame the
								// stored value is infinity, so this test fails.
								if (squareMagnitudeToPlayer > lastSquareMagnitude)
								{
									moving = false;
									collideWithPlayer = false;
								}
								
								lastSquareMagnitude = squareMagnitudeToPlayer;
								thisTransform.LookAt (playerTransform);
							}
							
							timeMoving+= Time.deltaTime;
							
							if ((behaviour == GoonBehaviour.driveStraightAndShoot || behaviour == GoonBehaviour.trackPlayerAndShoot) )
							{
								// Fires once per activation. hasShot is cleared only by Init,
								// Activate and CollidableDeactivation.
								if ((squareMagnitudeToPlayer < lastSquareMagnitudeShoot) && timeMoving > 0 && !hasShot)
								{
									hasShot = true;
									if (laserSourceFlare != null){
										laserSourceFlare.gameObject.SetActive(true);
										laserSourceFlarebrightness = 3.0f;
									}
									
									GameObject laserbullet = GameObject.Instantiate(laserPrefab) as GameObject;
									// The prefab's rotation is read before parenting and reapplied
									// as the local rotation, so the bullet keeps its authored
									// orientation relative to the new parent.
									Vector3 euler = laserbullet.transform.localRotation.eulerAngles;
									laserbullet.transform.parent = transform.parent;
									laserbullet.transform.localRotation = Quaternion.Euler(euler);	
									// Spawned 4.5 units from the flare against the move direction,
									// or 4.0 units for YellowBoots.
									laserbullet.transform.position = laserSourceFlare.gameObject.transform.position + 
										InfiniteGenerator.InfiniteObjectGenerator.instance.GetMoveDirection () * -4.5f;	
									if (goonType == GoonType.YellowBoots)
									{	
										laserbullet.transform.position = laserSourceFlare.gameObject.transform.position + 
											InfiniteGenerator.InfiniteObjectGenerator.instance.GetMoveDirection () * -4.0f;	
									}
									laserbullet.GetComponent<laserBulletScript>().direction = 
										InfiniteGenerator.InfiniteObjectGenerator.instance.GetMoveDirection();
									
									Attack();
									
									AudioManagerInGame.instance.PlaySoundEffect(SoundEffects.laserShot);
									
								}

								// When brightness runs out the flare is hidden. This runs every
								// frame of the shooting behaviours, also before any shot.
								if (laserSourceFlarebrightness > 0){
									laserSourceFlarebrightness -= Time.deltaTime*3.0f;
								}else if (laserSourceFlare != null){
									laserSourceFlare.gameObject.SetActive(false);

								}
							}
							if (behaviour == GoonBehaviour.driveStraight && laserSourceFlare != null)
							{	
								laserSourceFlare.gameObject.SetActive(false);
							}
						}
						else
						{
							// Zero velocity keeps FixedUpdate from translating a waiting enemy.
							velocity = Vector3.zero;
							if (collideWithPlayer)
							{
								// Example: with startMoveSquaredDistance 400, driving starts once
								// the player is closer than 20 units.
								if (Vector3.SqrMagnitude (thisTransform.position - playerTransform.position) < startMoveSquaredDistance)
								{
									moving = true;
								}
							}
						}
					}
						base.Update ();
				
				}	

				/// <summary>
				/// Applies motion at the physics rate. In Unity, Time.deltaTime here returns the
				/// fixed step.
				/// </summary>
				public void FixedUpdate(){
						if (!paused)
						{
							if (playFlipDestroy)
							{
								// Spins the first child about world axes, so the root's position
								// path stays straight.
								transform.GetChild(0).Rotate(Time.deltaTime* destroyedRotation, Space.World);
								velocity = destroyedDirection;
							}
							else if (moving)
							{	
								// Forward motion is along the track's move direction. Sideways
								// steering happens in Update.
								velocity = InfiniteGenerator.InfiniteObjectGenerator.instance.GetMoveDirection() * forwardSpeed;
							}
							// When neither branch applies, velocity keeps whatever value was last
							// set, which the waiting branch of Update and the trigger handler set
							// to zero.
							transform.Translate(Time.deltaTime * velocity, Space.World);
						}
						
				}
				
				public override void OnTriggerEnter (Collider other)
				{																
						base.OnTriggerEnter (other);
						// If this object moves towards the player, stop as soon as
						// it collides with him
						if (other.gameObject.layer == playerLayer 
							&& moveTowardsPlayer) 
						{
							moving = false;
							collideWithPlayer = false;
							velocity = Vector3.zero;
						}
				}
				
				/// <summary>
				/// Prepares a pooled enemy for reuse: afterwards a YellowFat has 2 health and any
				/// other type has 1. The child yaw of 180 undoes the flip spin, and the collider is
				/// switched back on after ObstacleAttacked turned it off.
				/// </summary>
				public override void CollidableDeactivation ()
				{
					base.CollidableDeactivation ();
					moving = false;
					velocity = Vector3.zero;	
					health = 1;
					if (goonType == GoonType.YellowFat)
					{
						health = 2;
					}
					transform.GetChild(0).localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
					playFlipDestroy = false;
					collider.enabled = true;
					hasShot = false;
					if (motorSound != null){
						motorSound.Stop();
					}
				}
				
				/// <summary>
				/// Legacy only. The crossfade stops every other clip.
				/// </summary>
				public void Run ()
				{
						if (!useMecanim) {
								thisAnimation.CrossFade (runAnimationName, runTransitionTime, PlayMode.StopAll);
						}
				}
				
				/// <summary>
				/// Mecanim receives the raw speed. The legacy path ignores speed and blends by t:
				/// with slow 1, fast 3 and t 0.5 the clip runs at 2.
				/// </summary>
				public void SetRunSpeed (float speed, float t)
				{
						if (useMecanim) {
								thisAnimator.SetFloat ("Speed", speed);
						} else {
								thisAnimation [runAnimationName].speed = Mathf.Lerp (slowRunSpeed, fastRunSpeed, t);
						}
				}
				
				/// <summary>
				/// In Mecanim the clip names double as bool parameter names. ResetValues clears
				/// them again.
				/// </summary>
				public void Strafe (bool right)
				{
						if (useMecanim) {
								if (right) {
										thisAnimator.SetBool (runRightStrafeAnimationName, true);
								} else {
										thisAnimator.SetBool (runLeftStrafeAnimationName, true);
								}
						} else {
								if (right) {
										thisAnimation.CrossFade (runRightStrafeAnimationName, 0.05f);
								} else {
										thisAnimation.CrossFade (runLeftStrafeAnimationName, 0.05f);
								}
						}
				}
				
				public void Jump ()
				{
						if (useMecanim) {
								thisAnimator.SetBool (runJumpAnimationName, true);
						} else {
								thisAnimation.CrossFade (runJumpAnimationName, 0.1f);
						}
				}
				
				public void Slide ()
				{
						if (useMecanim) {
								thisAnimator.SetBool (runSlideAnimationName, true);				
						} else {
								thisAnimation.CrossFade (runSlideAnimationName);
						}
				}

				public void Attack ()
				{
						if (useMecanim) {
								thisAnimator.SetBool (attackAnimationName, true);
						} else {
								thisAnimation.CrossFade (attackAnimationName, 0.1f);
						}
				}
				
				/// <summary>
				/// Fetches the Animation component on first use if none was assigned, and sets idle
				/// to loop because Init skipped the legacy setup.
				/// </summary>
				public void Idle ()
				{
						if (!useMecanim) {
								if (thisAnimation == null) {
										thisAnimation = GetComponent<Animation> ();
										thisAnimation [idleAnimationName].wrapMode = WrapMode.Loop;
								}
								thisAnimation.Play (idleAnimationName);		
						}
				}
				
				/// <summary>
				/// Always plays the forward death. The legacy path stops the run clip first.
				/// </summary>
				public void Die ()
				{
						if (!useMecanim) {
								thisAnimation.Stop (runAnimationName);
						}
						
						if (useMecanim) {
								thisAnimator.SetBool (forwardDeathAnimationName, true);	
						} else {
								thisAnimation.Play (forwardDeathAnimationName);		
						}		
						
				}
				
				/// <summary>
				/// Clears the Speed float and the bools set by Strafe, Jump, Slide and Attack. The
				/// legacy path simply returns to idle.
				/// </summary>
				public void ResetValues ()
				{
						if (useMecanim) {
								thisAnimator.SetFloat ("Speed", 0);
								thisAnimator.SetBool (runJumpAnimationName, false);
								thisAnimator.SetBool (runSlideAnimationName, false);
								thisAnimator.SetBool (attackAnimationName, false);
								thisAnimator.SetBool (runRightStrafeAnimationName, false);
								thisAnimator.SetBool (runLeftStrafeAnimationName, false);	
						} else {
								thisAnimation.Play (idleAnimationName);		
						}
				}

				/// <summary>
				/// The paused flag stops the state machine in Update and all movement in
				/// FixedUpdate.
				/// </summary>
				public void GamePaused (bool ispaused)
				{
						// A speed of 0 freezes animations; resuming gives each clip its speed back.
						float animationPause = (ispaused) ? 0.0f : 1.0f;
						paused = ispaused;
						if (useMecanim) {
								thisAnimator.speed = animationPause;
						} else {
								if (thisAnimation != null) {
										foreach (AnimationState state in thisAnimation) {
												state.speed = Util.Util.PausedSpeed (state, ispaused, unpausedSpeeds);
										}
								}
						}

				}
	}
}

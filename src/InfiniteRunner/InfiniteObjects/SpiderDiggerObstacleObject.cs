/*
 * Drives a three-armed boss obstacle that wakes when the player comes within a squared distance,
 * keeps pace with the player through its rigidbody, and attacks the lane the player stands in on a
 * timer. Hits from outside lower per-arm health through armHit, which refreshes the boss GUI and
 * swaps a destroyed arm for its wrecked model with smoke and explosions. Update handles waking,
 * steering, the choice of attack and the defeat turn-and-run, while FixedUpdate sets velocity and
 * walk-clip speed from the distance to the player. Start caches the Animation components the arm
 * and pause methods use, and keeps the AI disabled until a player transform is known. Pausing
 * freezes every animation clip and the smoke emitters through the GameManager pause event.
 */
using UnityEngine;
using System.Collections.Generic;
using InfiniteRunner.Player;
using InfiniteRunner.InfiniteGenerator;
using InfiniteRunner.Game;

namespace InfiniteRunner.InfiniteObjects
{
    /// <summary>
    /// Spider digger obstacle object. Moves the platform obstacle
    /// object if it has come close to the player.
    /// </summary>
    public class SpiderDiggerObstacleObject : ObstacleObject
    {
	    /// <summary>
	    /// The squared distance to platform player to enable moving.
	    /// </summary>
	    public float startMoveSquaredDistance;

	    /// <summary>
	    /// The forward speed to move, set in inspector.
	    /// </summary>
	    public float forwardSpeed;
		
	    /// <summary>
	    /// The horizontal speed to move, set in the inspector.
	    /// </summary>
	    public float horizontalSpeed;

	    /// <summary>
	    /// If true, platform will move towards player's horizontal position.
	    /// </summary>
	    public bool moveTowardsPlayer;

	    /// <summary>
	    /// If true, platform will look towards player.
	    /// </summary>
	    public bool lookAtPlayer;
		
	    /// <summary>
	    /// Each arm has a live model, a wrecked model and smoke shown when it explodes, an aim
	    /// point returned by getArmTarget, and points where explosionArms copies are spawned; its
	    /// Animation is taken from the live model in Start.
	    /// </summary>
	    public GameObject leftArm;
	    public GameObject leftArmDestroyed;
	    public ParticleSystem leftArmSmoke;
	    public Transform leftArmTarget;
	    public Transform[] leftArmExplosionPoints;
	    private Animation leftArmAnimation;
		
	    public GameObject middleArm;
	    public GameObject middleArmDestroyed;
	    public ParticleSystem middleArmSmoke;
	    public Transform middleArmTarget;
	    public Transform[] middleArmExplosionPoints;
	    private Animation middleArmAnimation;
		
	    public GameObject rightArm;
	    public GameObject rightArmDestroyed;
	    public ParticleSystem rightArmSmoke;
	    public Transform rightArmTarget;
	    public Transform[] rightArmExplosionPoints;
	    private Animation rightArmAnimation;
		
	    public GameObject baseObject;
	    private Animation baseAnimation;
		
	    public GameObject explosionArms;
		
	    /// <summary>
	    /// Clip names looked up in the base and arm Animation components; Start configures each
	    /// one, so a name with no matching clip throws there.
	    /// </summary>
	    public string walkForwardAnimationName = "walk";
	    public string walkBackwardJumpAnimationName = "walk";
	    public string attackAnimationName = "attack";
	    public string jumpAnimationName = "jump";
		
	    /// <summary>
	    /// convertSpeedToWalkAnim scales forward speed into walk-clip speed in SetRunSpeed;
	    /// turnSpeed is the degrees per second taken off the Y rotation during the defeat turn.
	    /// </summary>
	    public float convertSpeedToWalkAnim = 0.1f;
	    public float turnSpeed = 200;
		
	    /// <summary>
	    /// Arm health starts at 0.99 and is set back to it in Init; an arm counts as destroyed once
	    /// its value is 0 or below.
	    /// </summary>
	    [HideInInspector]
	    public float leftArmHealth = 0.99f;
		
	    [HideInInspector]
	    public float rightArmHealth	= 0.99f;
		
	    [HideInInspector]
	    public float middleArmHealth = 0.99f;
		
	    /// <summary>
	    /// IsAboutToBeDefeated is set when all three arms are gone and the defeat jump starts;
	    /// IsDefeated is set once the digger is more than 100 units from the player.
	    /// </summary>
	    [HideInInspector]
	    public bool IsDefeated;
	    
	    [HideInInspector]
	    public bool IsAboutToBeDefeated;
	    
	    /// <summary>
	    /// Counts up in FixedUpdate only while the digger is not too far from the player; an attack
	    /// fires once it passes timeBetweenAttacks and zeroes it, and explodeArm zeroes it too.
	    /// </summary>
	    private float timeSinceAttack;
		
	    /// <summary>
	    /// distanceToPlayer is the follow distance the digger tries to hold; timeBetweenAttacks is
	    /// the attack cooldown in seconds.
	    /// </summary>
	    public float distanceToPlayer = 25;
	    public float timeBetweenAttacks = 3;
	    
	    private bool moving;        //< Is platform object moving?
        private bool paused;        //< Is game paused?
        /// <summary>
        /// Speeds saved per animation state on pause so they can be given back on unpause; one
        /// dictionary serves the base and all three arm animations.
        /// </summary>
        private Dictionary<AnimationState, float> unpausedSpeeds = new Dictionary<AnimationState, float>();
        /// <summary>
        /// A value that is a multiple of 180 means horizontal tracking in Update moves X; any other
        /// angle moves Z.
        /// </summary>
        private float yAngle;       //< Platform Y rotation angle
	    /// <summary>
	    /// Compared with each new distance in Update when lookAtPlayer is set; a growing distance
	    /// stops the digger.
	    /// </summary>
	    private float lastSquareMagnitude;  //< Last squared distance between platform and player
	    private Rigidbody thisRigidbody;
	    private Transform playerTransform;
	    private Vector3 startingPosition;       //!< Platform object starting position

	    /// <summary>
	    /// Set in Start, so it refers to the most recently started digger.
	    /// </summary>
	    public static SpiderDiggerObstacleObject instance;

	    private float timeMoving;
	    /// <summary>
	    /// turn is set once every arm is destroyed and starts the turn-around in FixedUpdate; run
	    /// is set when that turn is done and sends the digger off at twice the player's speed.
	    /// </summary>
	    private bool turn;
	    private bool run;
	    /// <summary>
	    /// Flags for emitters this object paused, so unpausing restarts only those.
	    /// </summary>
	    private bool leftArmSmokePaused;
	    private bool middleArmSmokePaused;
	    private bool rightArmSmokePaused;

        /// <summary>
        /// Initialize platform object.
        /// </summary>
        public override void Init()
        {
           
	        // Every initialization restores all three arms to full health, so a reused digger
	        // starts undamaged.
	        base.Init();
	        leftArmHealth = 0.99f;
	        rightArmHealth = 0.99f;
	        middleArmHealth = 0.99f;
        }

        /// <summary>
        /// Positions -1, 0 and 1 map to the right, middle and left arm; any other position, or an
        /// arm at 0 health or less, is not targetable.
        /// </summary>
        public bool isArmTargettable(int pos)
        {
	        if (pos == 0 && middleArmHealth > 0)
	        {
		        return true;
	        }
	        if (pos == -1 && rightArmHealth > 0)
	        {
		        return true;
	        }
	        if (pos == 1 && leftArmHealth > 0)
	        {
		        return true;
	        }
	        return false;
        }
        
        /// <summary>
        /// Uses the same position mapping as isArmTargettable and returns null for any other
        /// position.
        /// </summary>
        public Transform getArmTarget(int pos)
        {
	        if (pos == 0)
	        {
		        return middleArmTarget;
	        }
	        if (pos == -1)
	        {
		        return rightArmTarget;
	        }
	        if (pos == 1)
	        {
		        return leftArmTarget;
	        }
	        return null;
        }
        /// <summary>
        /// Lowers one arm's health by attackPower, updates the GUI, then explodes the arm if its
        /// health is now 0 or less; here 0 is the middle arm, 1 the right and -1 the left.
        /// </summary>
        public void armHit(int pos, float attackPower)
        {
	        if (pos == 0)
	        {
		        middleArmHealth -= attackPower;
		        // If the arm is less than 70% through its attack clip, the clip plays backwards at
		        // double speed so the arm pulls back; with a 1 s clip, a hit at 0.5 s reverses it,
		        // a hit at 0.8 s lets it finish.
		        if (middleArmAnimation.IsPlaying(attackAnimationName) && middleArmAnimation[attackAnimationName].time < 0.7 * middleArmAnimation[attackAnimationName].length)
		        {
			        middleArmAnimation[attackAnimationName].speed = -2;
			        
		        }
	        }
	        if (pos == 1)
	        {
		        rightArmHealth -= attackPower;
		        if (rightArmAnimation.IsPlaying(attackAnimationName) && rightArmAnimation[attackAnimationName].time < 0.7 * rightArmAnimation[attackAnimationName].length)
		        {
			        rightArmAnimation[attackAnimationName].speed = -2;
		        }
	        }
	        if (pos == -1)
	        {
		        leftArmHealth -= attackPower;
		        if (leftArmAnimation.IsPlaying(attackAnimationName) && leftArmAnimation[attackAnimationName].time < 0.7 * leftArmAnimation[attackAnimationName].length)
		        {
			        leftArmAnimation[attackAnimationName].speed = -2;
		        }
	        }
	        // The GUI gets right, middle and left health clamped at 0, so damage past zero never
	        // shows as negative.
	        GUIManagerInGame.instance.updateBossGUI((rightArmHealth >= 0 ? rightArmHealth: 0), (middleArmHealth >= 0 ? middleArmHealth : 0), (leftArmHealth >= 0 ? leftArmHealth : 0));
	        // The test runs on every hit, so each later hit on an arm already at or below zero
	        // runs explodeArm again.
	        if (pos == 0 && middleArmHealth <= 0)
	        {
		        explodeArm(0);
	        }
	        if (pos == -1 && leftArmHealth <= 0)
	        {
		        explodeArm(-1);
	        }
	        if (pos == 1 && rightArmHealth <= 0)
	        {
		        explodeArm(1);
	        }
        }


        /// <summary>
        /// Zeroing timeSinceAttack gives the player a full cooldown before the next attack; each
        /// explosion point gets its own unrotated explosionArms instance at its world position.
        /// </summary>
        public void explodeArm(int pos)
        {
	        timeSinceAttack = 0;
	        if (pos == 0)
	        {
		        middleArm.SetActive(false);
		        middleArmDestroyed.SetActive(true);
		        middleArmSmoke.Play();
		        foreach(Transform t in middleArmExplosionPoints)
		        {
			        Instantiate(explosionArms, t.position, Quaternion.identity);
		        }
		        
	        }
	        if (pos == -1)
	        {
		        leftArm.SetActive(false);
		        leftArmDestroyed.SetActive(true);
		        leftArmSmoke.Play();
		        foreach(Transform t in leftArmExplosionPoints)
		        {
			        Instantiate(explosionArms, t.position, Quaternion.identity);
		        }
	        }
	        if (pos == 1)
	        {
		        rightArm.SetActive(false);
		        rightArmDestroyed.SetActive(true);
		        rightArmSmoke.Play();
		        foreach(Transform t in rightArmExplosionPoints)
		        {
			        Instantiate(explosionArms, t.position, Quaternion.identity);
		        }
	        }
        }

        /// <summary>
        /// Start platform.
        /// </summary>
        public override void Start()
        {
	        instance = this;
	        baseAnimation = baseObject.GetComponent<Animation>();
	        middleArmAnimation = middleArm.GetComponent<Animation>();
	        rightArmAnimation = rightArm.GetComponent<Animation>();
	        leftArmAnimation = leftArm.GetComponent<Animation>();
        
	        middleArmDestroyed.SetActive(false);
	        leftArmDestroyed.SetActive(false);
	        rightArmDestroyed.SetActive(false);
        
	        leftArmSmoke.Stop();
	        middleArmSmoke.Stop();
	        rightArmSmoke.Stop();
	        
	        // The jump plays once and holds its last pose, the walk loops, and every clip set up
	        // here starts at double speed.
	        baseAnimation[jumpAnimationName].wrapMode = WrapMode.ClampForever;
	        baseAnimation[jumpAnimationName].layer = 0;
	        baseAnimation[jumpAnimationName].speed = 2;
	        
	        baseAnimation[walkForwardAnimationName].wrapMode = WrapMode.Loop;
	        baseAnimation[walkForwardAnimationName].layer = 0;
	        baseAnimation[walkForwardAnimationName].speed = 2;
	        
	        // Attack clips also hold their end pose, keeping a finished arm in place until the
	        // next attack rewinds it.
	        middleArmAnimation[attackAnimationName].wrapMode = WrapMode.ClampForever;
	        middleArmAnimation[attackAnimationName].layer = 0;
	        middleArmAnimation[attackAnimationName].speed = 2;
	        
	        rightArmAnimation[attackAnimationName].wrapMode = WrapMode.ClampForever;
	        rightArmAnimation[attackAnimationName].layer = 0;
	        rightArmAnimation[attackAnimationName].speed = 2;
	        
	        leftArmAnimation[attackAnimationName].wrapMode = WrapMode.ClampForever;
	        leftArmAnimation[attackAnimationName].layer = 0;
	        leftArmAnimation[attackAnimationName].speed = 2;
           

            base.Start();
            startingPosition = this.transform.localPosition;
            thisRigidbody = GetComponent<Rigidbody>();
	        
            // wait until a player spawns
            enabled = false;
            // A player that already exists is picked up now; the spawn event covers later spawns,
            // and each call enables the component again.
            if (PlayerController.instance != null)
            {
                UpdatePlayerTransform();
            }
            GameManager.instance.OnPlayerSpawn += UpdatePlayerTransform;
        }

        public override void Activate()
        {
            base.Activate();
            // A reused digger is still registered, so it is taken off first to be called once.
            GameManager.instance.OnPauseGame -= GamePaused;
            GameManager.instance.OnPauseGame += GamePaused;
        }

        /// <summary>
        /// Update the player's transform and start the AI.  Called when the player spawns.
        /// </summary>
        private void UpdatePlayerTransform()
        {
            playerTransform = PlayerController.instance.transform;
            enabled = true;
        }

        private void OnEnable()
        {
            // Becoming enabled clears velocity and the moving flag, so the digger waits for the
            // player to come within startMoveSquaredDistance again.
            rigidbody.velocity = Vector3.zero;
            if(moving)
            {
                moving = false;
            }
        }

        /// <summary>
        /// Orient platform object according to the parent.
        /// </summary>
        public override void Orient(PlatformObject parent, Vector3 position, Quaternion rotation)
        {
            base.Orient(parent, position, rotation);
            // Each placement re-arms player collision; with startMoveSquaredDistance at 0 the
            // digger moves at once, because the wake test in Update needs a squared distance below
            // 0 and can never pass.
            collideWithPlayer = true;
            // moving = true if startMoveSquaredDistance is 0 (not configured)
            moving = startMoveSquaredDistance == 0;
            // initialize last square magnitude to maximum.
            lastSquareMagnitude = float.PositiveInfinity;
            // set Y angle to the current rotation's Y angle euler.
            yAngle = thisTransform.eulerAngles.y;
        }

        /// <summary>
        /// Update platform object.
        /// </summary>
        public void Update()
        {
            // While stopped or paused the velocity is zeroed every frame, and a stopped digger
            // wakes when the player comes within startMoveSquaredDistance while collision is still
            // armed.
            if (moving && !paused)
            {
	            // calculate the distance between platform and (0, 0, 0)
	            float distance = transform.position.magnitude;
	            
                // move towards player's horizontal position if true
                if(moveTowardsPlayer)
                {
                    // moving on the Z-axis (left/right)?
                    Vector3 newPosition = thisTransform.position;
                    // yAngle % 180 near zero covers 0 and ±180 degrees; horizontalSpeed is applied
                    // as a per-frame step with no Time.deltaTime scaling.
                    if (Mathf.Abs(yAngle % 180) < 0.01f)
                    {
                        newPosition.x = Mathf.MoveTowards(thisTransform.position.x, playerTransform.position.x, horizontalSpeed);
                    }
                    else
                    {
                        newPosition.z = Mathf.MoveTowards(thisTransform.position.z, playerTransform.position.z, horizontalSpeed);
                    }
                    thisTransform.position = newPosition;
                }

                // calculate squared distance from here to the player
                float squaredDistance = Vector3.SqrMagnitude(thisTransform.position - playerTransform.position);

                // look towards player if true
	            if (lookAtPlayer)
	            {
		            // stop moving if we're going further away from player
		            if (squaredDistance > lastSquareMagnitude)
		            {
			            // Disarming collision also keeps the stopped branch below from waking the
			            // digger again.
			            moving = false;
			            collideWithPlayer = false;
		            }
		            // update last square magnitude
		            lastSquareMagnitude = squaredDistance;
		            // look at the player
		            thisTransform.LookAt(playerTransform);
	            }
	            
	            timeMoving += Time.deltaTime;
	            // Each check reads the player's current slot, so at most one arm attacks per
	            // expiry, and only an arm with health left; the right arm answers the left slot
	            // and the left arm the right slot.
	            if (timeSinceAttack > timeBetweenAttacks)
	            {
		            if (rightArmHealth > 0 && PlayerController.instance.GetCurrentSlotPosition() == SlotPosition.Left)
		            {
			            timeSinceAttack = 0;
			            AttackLeft();
		            }
		            if (middleArmHealth > 0 &&  PlayerController.instance.GetCurrentSlotPosition() == SlotPosition.Center)
		            {
			            timeSinceAttack = 0;
			            AttackMiddle();
		            }
		            if (leftArmHealth > 0 && PlayerController.instance.GetCurrentSlotPosition() == SlotPosition.Right)
		            {
			            timeSinceAttack = 0;
			            AttackRight();
		            }
		            // Because explodeArm zeroes the cooldown, the defeat starts a full
		            // timeBetweenAttacks after the last arm goes; turn stops it from starting
		            // twice.
		            if (leftArmHealth <= 0 && middleArmHealth <= 0 && rightArmHealth <= 0 && !turn)
		            {
			            turn = true;
			            IsAboutToBeDefeated = true;
			            Jump();
		            }
	            }
	            // The turn counts as done when the rotation's quaternion y component is 0 or less,
	            // or when the Euler Y has wrapped from below 0 to above 200 degrees.
	            if (turn && !run)
	            {
		            //give it extra to be sure
		            if (transform.localRotation.y <= 0 || transform.localRotation.eulerAngles.y > 200)
		            {
			            run = true;
			            Run();
		            }
	            }
            }
            else
            {
	            rigidbody.velocity = Vector3.zero;
	            // not moving, check distance between player
	            if (playerTransform != null && collideWithPlayer && Vector3.SqrMagnitude(thisTransform.position - playerTransform.position) < startMoveSquaredDistance)
	            {
		            moving = true;
	            }
            }
            // update base obstacle object.
            base.Update();
        }

        public void FixedUpdate()
        {
	        // Physics steering only runs while the digger is moving and the game is unpaused.
	        if (!moving || paused)
	        {
		        return;
	        }
	        
	        if (turn)
	        {
		        // turn around
		        if (transform.localRotation.eulerAngles.y > 0)
		        {
			        // Turning waits until the jump clip is past 20% and only steps while the Euler
			        // Y is between 0 and 190 degrees, taking off turnSpeed degrees per second.
			        if (transform.localRotation.eulerAngles.y < 190 && getJumpProgress() > 0.2f)
			        {
				        Vector3 localRot = transform.localRotation.eulerAngles;
				        localRot.y -= turnSpeed * Time.deltaTime;
				        transform.localRotation = Quaternion.Euler(localRot);
			        }
		        }
	        }
            // get the forward velocity of the rigidbody
            Vector3 velocity = thisTransform.InverseTransformDirection(thisRigidbody.velocity);

            // set the forward speed according to the distance
            float squaredDistance = Vector3.SqrMagnitude(thisTransform.position - playerTransform.position);
            //follow player
	        if (squaredDistance - 100 > distanceToPlayer * distanceToPlayer)
	        {
		        // forwardSpeed shifts by 0.5 per step around a 100 squared-unit band: with
		        // distanceToPlayer 25 (625), it drops above 725, rises below 525, and in between
		        // matches the player's speed and shows the boss GUI; the cooldown only counts in
		        // the last two cases.
		        forwardSpeed = forwardSpeed - 0.5f;
	        }
	        else if (squaredDistance + 100 < distanceToPlayer * distanceToPlayer)
	        {
		        forwardSpeed = forwardSpeed + 0.5f;
		        timeSinceAttack += Time.deltaTime;
	        }
	        else
	        {
		        forwardSpeed = PlayerController.instance.getPlayerSpeed();
		        timeSinceAttack += Time.deltaTime;
		        GUIManagerInGame.instance.showBossGUI(true, true,true);
	        }

	        // Beyond 100 units (10000 squared) the digger counts as defeated and the boss GUI is
	        // hidden, on every physics step while it stays that far.
	        if (squaredDistance > 10000)
	        {
		        IsDefeated = true;
		        GUIManagerInGame.instance.showBossGUI(false, false, false);
	        }

	        if (run)
	        {
		        // While running off, speed is twice the player's and rotation is snapped back to
		        // zero on each step.
		        forwardSpeed = PlayerController.instance.getPlayerSpeed() * 2;
		        transform.localRotation = Quaternion.Euler(new Vector3(0,0,0));
	        }
	        // set the velocity of the platform object rigidbody accordingly
		        velocity = forwardSpeed * InfiniteObjectGenerator.instance.GetMoveDirection();
	        
		
	        // The walk clip speed follows the same forwardSpeed that sets the velocity along the
	        // generator's move direction.
	        SetRunSpeed(forwardSpeed);
            base.rigidbody.velocity = velocity;
        }

        /// <summary>
        /// Handles trigger collision with player.
        /// </summary>
        /// <param name="other">Player's collider component.</param>
        public override void OnTriggerEnter(Collider other)
        {
            // execute base object OnTriggerEnter function first
            base.OnTriggerEnter(other);

            // stop moving if we're colliding with player
            if(other.gameObject.layer == playerLayer && moveTowardsPlayer)
            {
                // Touching the player stops the digger only when it tracks the player; disarming
                // collision also keeps Update from waking it again.
                moving = false;
                collideWithPlayer = false;
	            thisRigidbody.velocity = Vector3.zero;
            }
        }
        
        /// <summary>
        /// Deactivation of component.
        /// </summary>
        public override void CollidableDeactivation()
        {
            // Reparents to the newest center object from InfiniteObjectHistory; that object needs
            // a PlatformObject component for the subscription below.
            transform.parent = InfiniteObjectHistory.instance.GetTopInfiniteObject(ObjectLocation.Center, false).transform;
		
            // platform objects would normally work here, but we need to have a reference to the base platform object so we can put it back attached to the next platform when it recycled.  Otherwise, it would stay attached to this recycled platform and not reactivate with it.
            transform.parent.gameObject.GetComponent<PlatformObject>().OnPlatformDeactivation += CollidableDeactivation;
        }

        
       #region Animation Events

        public void Run()
        {
	        // Play starts the walk, then CrossFade with StopAll blends it in over half a second
	        // while stopping other clips such as the held jump.
	        baseAnimation.Play(walkForwardAnimationName);
	        baseAnimation.CrossFade(walkForwardAnimationName, 0.5f, PlayMode.StopAll);
        }

        public void SetRunSpeed(float speed)
        {
	        // Clip speed is the negated forward speed times convertSpeedToWalkAnim: speed 20 with
	        // 0.1 gives -2, playing the walk backwards at double rate.
	        baseAnimation[walkForwardAnimationName].speed = convertSpeedToWalkAnim * (-speed);
        }
        
        public void Jump()
        {
	        // Stopping all clips and rewinding restarts the jump from its first frame at normal
	        // speed, so getJumpProgress counts from 0.
	        baseAnimation.Stop();
	        baseAnimation[jumpAnimationName].speed = 1;
	        baseAnimation.Rewind(jumpAnimationName);
	        baseAnimation.Play(jumpAnimationName);
        }

        public float getJumpProgress()
        {
	        // Fraction of the jump clip played; 0.3 s into a 1.5 s clip gives 0.2, the point where
	        // FixedUpdate starts turning.
	        return baseAnimation[jumpAnimationName].time / baseAnimation[jumpAnimationName].length;
        }
        /// <summary>
        /// Each attack restarts its arm's clip from the start at double speed, undoing any reversal
        /// set by armHit; AttackRight drives the left arm model and AttackLeft the right.
        /// </summary>
        public void AttackRight()
        {
	        leftArmAnimation.Stop();
	        leftArmAnimation[attackAnimationName].speed = 2;
	        leftArmAnimation.Rewind(attackAnimationName);
	        leftArmAnimation.Play(attackAnimationName);
        }

        public void AttackMiddle()
        {
	        middleArmAnimation.Stop();
	        middleArmAnimation[attackAnimationName].speed = 2;
	        middleArmAnimation.Rewind(attackAnimationName);
	        middleArmAnimation.Play(attackAnimationName);
        }
        
        public void AttackLeft()
        {
	        rightArmAnimation.Stop();
	        rightArmAnimation[attackAnimationName].speed = 2;
	        rightArmAnimation.Rewind(attackAnimationName);
	        rightArmAnimation.Play(attackAnimationName);
        }

        public void Die()
        {

        }
        
        #endregion

        #region GameManager_Events

        public void GamePaused(bool ispaused)
        {
            // Zeroing every state's speed freezes the clips; unpausing gives each its speed back.
            paused = ispaused;
            // iterate through every animation state
            foreach (AnimationState animationState in baseAnimation)
            {
                // States from all four Animation components share the one speed dictionary, keyed
                // by state object.
                animationState.speed = Util.Util.PausedSpeed(animationState, ispaused, unpausedSpeeds);
            }
	        foreach (AnimationState animationState in leftArmAnimation)
	        {
		        animationState.speed = Util.Util.PausedSpeed(animationState, ispaused, unpausedSpeeds);
	        }
	        foreach (AnimationState animationState in rightArmAnimation)
	        {
		        animationState.speed = Util.Util.PausedSpeed(animationState, ispaused, unpausedSpeeds);
	        }
	        foreach (AnimationState animationState in middleArmAnimation)
	        {
		        animationState.speed = Util.Util.PausedSpeed(animationState, ispaused, unpausedSpeeds);
	        }
	        //pause emitters
	        if (paused)
	        {
		        // pause particle effects if game is paused and still playing
		        if (leftArmSmoke.isPlaying)
		        {
			        // Only emitters playing at pause time are flagged, so unpausing leaves smoke
			        // that was already stopped stopped.
			        leftArmSmoke.Pause();
			        leftArmSmokePaused = true;
		        }
		        if (rightArmSmoke.isPlaying)
		        {
			        rightArmSmoke.Pause();
			        rightArmSmokePaused = true;
		        }
		        if (middleArmSmoke.isPlaying)
		        {
			        middleArmSmoke.Pause();
			        middleArmSmokePaused = true;
		        }
	        }
	        else
	        {
		        if (middleArmSmokePaused)
		        {
			        middleArmSmoke.Play();
			        middleArmSmokePaused = false;
		        }
		        if (rightArmSmokePaused)
		        {
			        rightArmSmoke.Play();
			        rightArmSmokePaused = false;
		        }
		        if (leftArmSmokePaused)
		        {
			        leftArmSmoke.Play();
			        leftArmSmokePaused = false;
		        }
	        }

        }

        #endregion
    }
}

using UnityEngine;

/// <summary>
/// Sets up and plays the vehicle's animation clips for the closing sequence.
/// </summary>
public class OutroSequencePlayerControl : MonoBehaviour 
{
	public Animation thisAnimation;
	public ParticleSystem leftExhaustParticleSystem;
	public ParticleSystem rightExhaustParticleSystem;

	public string idleAnimationName = "drive";//!< Animation name for idle state
	public string runAnimationName = "drive";//!< Animation name for run state
	public string runRightStrafeAnimationName = "bendright";//!< Animation name for right tilting while running
	public string runLeftStrafeAnimationName = "bendleft";//!< Animation name for left tilting while running
	public string runJumpAnimationName = "jump";//!< Animation name for jump state
	public string runSlideAnimationName = "dodgeunder";//!< Animation name for running in to obstacle
	public string forwardDeathAnimationName = "crashfrontal";//!< Animation name for forward death movement
	public string turnAndStopAnimationName = "stopturnandlook";//!< Animation name for turn and stopping
	public string slippingAnimationName = "slipping";//!< Animation name for slipping
	public string turnAndShakeAnimationName = "turnAndShake";//!< Animation name for turn and shaking head
	public string turnAndShrugAnimationName = "turnAndShrug";//!< Animation name for turn and shrugging
	public string attackAnimationName = "shoot";//!< Animation name for attack

	// Use this for initialization
	void Start () 
	{
		// Exhaust particles are optional; either may be left unassigned.
		if (leftExhaustParticleSystem != null)
		{
		leftExhaustParticleSystem.Play();
		}

		if (rightExhaustParticleSystem != null)
		{
		rightExhaustParticleSystem.Play();
		}

		// Replaces any Animation assigned in the inspector, so the component must sit on this
		// object.
		thisAnimation = GetComponent<Animation>();

		// Run and idle names are unchecked: each must name a clip here, or the indexer returns
		// null and this throws.
		thisAnimation[runAnimationName].wrapMode = WrapMode.Loop;
		thisAnimation[runAnimationName].layer = 0;
		thisAnimation[runAnimationName].speed = 2.0f;

		// An empty name skips setup, but a non-empty name with no matching clip still throws.
		if (string.IsNullOrEmpty(runRightStrafeAnimationName) == false)
		{
		thisAnimation[runRightStrafeAnimationName].wrapMode = WrapMode.Once;
		// Layer 1 plays over the looping drive on layer 0, once, at triple speed.
		thisAnimation[runRightStrafeAnimationName].layer = 1;
		thisAnimation[runRightStrafeAnimationName].speed = 3.0f;
		}

		if (string.IsNullOrEmpty(runLeftStrafeAnimationName) == false)
		{
		thisAnimation[runLeftStrafeAnimationName].wrapMode = WrapMode.Once;
		thisAnimation[runLeftStrafeAnimationName].layer = 1;
		thisAnimation[runLeftStrafeAnimationName].speed = 3.0f;
		}

		if (string.IsNullOrEmpty(runJumpAnimationName) == false)
		{
		thisAnimation[runJumpAnimationName].wrapMode = WrapMode.ClampForever;
		thisAnimation[runJumpAnimationName].layer = 1;
		}

		if (string.IsNullOrEmpty(forwardDeathAnimationName) == false)
		{
		// Layer 2 outranks the drive and the strafes; ClampForever holds the final pose until
		// another clip is played.
		thisAnimation[forwardDeathAnimationName].wrapMode = WrapMode.ClampForever;
		thisAnimation[forwardDeathAnimationName].layer = 2;
		}

		if (string.IsNullOrEmpty(turnAndStopAnimationName) == false)
		{
		thisAnimation[turnAndStopAnimationName].wrapMode = WrapMode.ClampForever;
		thisAnimation[turnAndStopAnimationName].layer = 2;
		}

		if (string.IsNullOrEmpty(turnAndShakeAnimationName) == false)
		{
		thisAnimation[turnAndShakeAnimationName].wrapMode = WrapMode.ClampForever;
		thisAnimation[turnAndShakeAnimationName].layer = 2;
		}

		if (string.IsNullOrEmpty(turnAndShrugAnimationName) == false)
		{
		thisAnimation[turnAndShrugAnimationName].wrapMode = WrapMode.ClampForever;
		thisAnimation[turnAndShrugAnimationName].layer = 2;
		}

		if (string.IsNullOrEmpty(slippingAnimationName) == false)
		{
		thisAnimation[slippingAnimationName].wrapMode = WrapMode.ClampForever;
		thisAnimation[slippingAnimationName].layer = 2;
		}

		// With both names defaulting to "drive", this is the same state as run, so idle also plays
		// at speed 2.0.
		thisAnimation[idleAnimationName].wrapMode = WrapMode.Loop;
		thisAnimation[idleAnimationName].layer = 0;
	}
	// Update is called once per frame
	void Update () 
	{
	}
	
	public void PlayIdle() 
	{
		thisAnimation.Play(idleAnimationName);
	}

	public void PlayRun() 
	{
		thisAnimation.Play(runAnimationName);
	}

	public void PlayTurnAndStop() 
	{
		thisAnimation.Play(turnAndStopAnimationName);
	}

	public void PlayTurnAndShake() 
	{
		thisAnimation.Play(turnAndShakeAnimationName);
	}

	public void PlayTurnAndShrug() 
	{
		thisAnimation.Play(turnAndShrugAnimationName);
	}

	public void PlaySlipping() 
	{
		thisAnimation.Play(slippingAnimationName);
	}
}

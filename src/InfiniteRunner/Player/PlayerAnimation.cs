/*
 * Start hooks Run, Die and GamePaused to the GameManager's spawn, death and pause events and
 * starts the run clip at once; OnDestroy unhooks them so a destroyed rider is never called back.
 * Every action goes through Play, which does nothing while this component is disabled or has no
 * Animation.
 */
using UnityEngine;
using InfiniteRunner.Game;

namespace InfiniteRunner.Player
{
	/// <summary>
	/// Plays the rider's clips for PlayerController's actions and the run's events (spawn, death,
	/// pause). The clip names are the rider model's, as OutroSequencePlayerControl names them.
	/// </summary>
	public class PlayerAnimation : MonoBehaviour
	{
		public Animation thisAnimation;
		public string runAnimationName = "drive";
		public string runJumpAnimationName = "jump";
		public string runSlideAnimationName = "dodgeunder";
		public string runRightStrafeAnimationName = "bendright";
		public string runLeftStrafeAnimationName = "bendleft";
		public string attackAnimationName = "shoot";
		public string forwardDeathAnimationName = "crashfrontal";

		public void Start()
		{
			if (thisAnimation == null)
			{
				thisAnimation = GetComponent<Animation>();
			}
			GameManager.instance.OnPlayerSpawn += Run;
			GameManager.instance.OnPlayerDeath += Die;
			GameManager.instance.OnPauseGame += GamePaused;
			Run();
		}

		public void OnDestroy()
		{
			// With no GameManager left there are no handlers to remove.
			if (GameManager.instance == null)
			{
				return;
			}
			GameManager.instance.OnPlayerSpawn -= Run;
			GameManager.instance.OnPlayerDeath -= Die;
			GameManager.instance.OnPauseGame -= GamePaused;
		}

		public void Run() { Play(runAnimationName); }
		public void Jump() { Play(runJumpAnimationName); }
		public void Slide() { Play(runSlideAnimationName); }
		public void Strafe(bool right) { Play(right ? runRightStrafeAnimationName : runLeftStrafeAnimationName); }
		public void Attack() { Play(attackAnimationName); }
		public void Die() { Play(forwardDeathAnimationName); }

		private void Play(string animationName)
		{
			// An empty clip name in the inspector switches that action's clip off, leaving the
			// current one playing.
			if (enabled && thisAnimation != null && !string.IsNullOrEmpty(animationName))
			{
				thisAnimation.Play(animationName);
			}
		}

		public void GamePaused(bool paused)
		{
			if (thisAnimation == null)
			{
				return;
			}
			// Speed 0 holds each clip on its frame; resuming sets 1, so any other speed is lost.
			foreach (AnimationState state in thisAnimation)
			{
				state.speed = paused ? 0f : 1f;
			}
		}
	}
}

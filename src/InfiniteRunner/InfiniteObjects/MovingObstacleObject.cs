using UnityEngine;
using InfiniteRunner.InfiniteGenerator;
using InfiniteRunner.Game;

namespace InfiniteRunner.InfiniteObjects
{
	/// <summary>
	/// An obstacle that drives along the track at forwardSpeed (negative: towards the player) until
	/// it meets the player, only while the run runs. MovingObstacleTrigger children forward their trigger hits to it.
	/// </summary>
	public class MovingObstacleObject : ObstacleObject
	{
		public float forwardSpeed;

		public void Update()
		{
			if (collideWithPlayer && GameManager.instance.IsRunning)
			{
				thisTransform.position += InfiniteObjectGenerator.instance.GetMoveDirection() * forwardSpeed * Time.deltaTime;
			}
			base.Update();
		}
	}
}

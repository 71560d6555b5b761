using UnityEngine;
using InfiniteRunner.InfiniteGenerator;

namespace InfiniteRunner.InfiniteObjects
{
	/// <summary>
	/// An obstacle that drives along the track at forwardSpeed (negative: towards the player) until
	/// it meets the player. MovingObstacleTrigger children forward their trigger hits to it.
	/// </summary>
	public class MovingObstacleObject : ObstacleObject
	{
		public float forwardSpeed;

		public void Update()
		{
			if (collideWithPlayer)
			{
				thisTransform.position += InfiniteObjectGenerator.instance.GetMoveDirection() * forwardSpeed * Time.deltaTime;
			}
			base.Update();
		}
	}
}

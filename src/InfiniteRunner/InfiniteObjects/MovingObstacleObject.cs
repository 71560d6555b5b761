
namespace InfiniteRunner.InfiniteObjects
{
	public class MovingObstacleObject : ObstacleObject
	{
	}
}

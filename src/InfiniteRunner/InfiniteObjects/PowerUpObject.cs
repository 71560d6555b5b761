
namespace InfiniteRunner.InfiniteObjects
{
	public class PowerUpObject : CollidableObject
	{
		public int powerUpType;
	}
}

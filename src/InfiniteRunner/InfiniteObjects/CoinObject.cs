
namespace InfiniteRunner.InfiniteObjects
{
	public class CoinObject : CollidableObject
	{
		public void CollectCoin() { throw new System.NotImplementedException(); }
	}
}

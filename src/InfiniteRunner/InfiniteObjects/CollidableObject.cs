
namespace InfiniteRunner.InfiniteObjects
{
	public class CollidableObject : InfiniteObject
	{
		public virtual void CollidableDeactivation() { throw new System.NotImplementedException(); }
	}
}

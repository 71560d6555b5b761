using UnityEngine;

namespace InfiniteRunner.InfiniteObjects
{
	/// <summary>
	/// An object placed on a platform; it goes back to the pool with its platform.
	/// </summary>
	public class CollidableObject : InfiniteObject
	{
		public override void Orient(PlatformObject parent, Vector3 position, Quaternion rotation)
		{
			base.Orient(parent, position, rotation);
			parent.OnPlatformDeactivation += CollidableDeactivation;
		}

		/// <summary>
		/// Unhooks from the platform it sits on, if any, and goes back to the pool.
		/// </summary>
		public virtual void CollidableDeactivation()
		{
			PlatformObject platform = thisTransform.parent.GetComponent<PlatformObject>();
			if (platform != null)
			{
				platform.OnPlatformDeactivation -= CollidableDeactivation;
			}
			Deactivate();
		}
	}
}

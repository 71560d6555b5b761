using System;

namespace InfiniteRunner.InfiniteObjects
{
	/// <summary>
	/// A piece of track. The objects placed on it listen to OnPlatformDeactivation, which is raised
	/// (and then emptied) when the platform goes back to the pool.
	/// </summary>
	public class PlatformObject : InfiniteObject
	{
		public event Action OnPlatformDeactivation;

		public bool leftTurn;
		public bool rightTurn;
		public PlatformSlope slope;

		public override void Deactivate()
		{
			if (OnPlatformDeactivation != null)
			{
				OnPlatformDeactivation();
			}
			OnPlatformDeactivation = null;
			base.Deactivate();
		}
	}
}

using System;

namespace InfiniteRunner.InfiniteObjects
{
	public class PlatformObject : InfiniteObject
	{
		public event Action OnPlatformDeactivation;

		public bool leftTurn;
		public bool rightTurn;
		public PlatformSlope slope;
	}
}

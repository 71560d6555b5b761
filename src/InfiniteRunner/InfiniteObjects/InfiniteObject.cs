using UnityEngine;

namespace InfiniteRunner.InfiniteObjects
{
	public enum ObjectType { Platform, Scene, Obstacle, Coin, PowerUp }
	public enum PlatformSlope { None, Up, Down }
	public enum GoonType { YellowBoots, YellowFat }
	public enum GoonBehaviour { driveStraight, driveStraightAndShoot, trackPlayerAndShoot }
	public enum BossBehaviour { justDrive, shootUntilPlayerIdle, shootbackAfterDistance }

	public class InfiniteObject : MonoBehaviour
	{
		protected ObjectType objectType;
		protected Transform thisTransform;

		public virtual void Awake() { throw new System.NotImplementedException(); }
		public virtual void Init() { throw new System.NotImplementedException(); }
		public virtual void Activate() { throw new System.NotImplementedException(); }
		public virtual void Orient(PlatformObject parent, Vector3 position, Quaternion rotation) { throw new System.NotImplementedException(); }
		public Vector3 GetStartPosition() { throw new System.NotImplementedException(); }
		public Quaternion GetStartRotation() { throw new System.NotImplementedException(); }
	}
}

using UnityEngine;
using InfiniteRunner.InfiniteGenerator;

namespace InfiniteRunner.InfiniteObjects
{
	public enum ObjectType { Platform, Scene, Obstacle, Coin, PowerUp }
	public enum PlatformSlope { None, Up, Down }
	public enum GoonType { YellowBoots, YellowFat }
	public enum GoonBehaviour { driveStraight, driveStraightAndShoot, trackPlayerAndShoot }
	public enum BossBehaviour { justDrive, shootUntilPlayerIdle, shootbackAfterDistance }

	/// <summary>
	/// An object of the generated track, taken from the InfiniteObjectManager pool: ObjectFromPool
	/// hands it out active and calls Init, the generator then calls Orient and Activate, and
	/// Deactivate puts it back.
	/// </summary>
	public class InfiniteObject : MonoBehaviour
	{
		protected ObjectType objectType;
		protected Transform thisTransform;

		// The prefab's own local position and rotation, kept as offsets from the placement point.
		private Vector3 startPosition;
		private Quaternion startRotation;

		public virtual void Awake()
		{
			thisTransform = transform;
			startPosition = thisTransform.localPosition;
			startRotation = thisTransform.localRotation;
		}

		/// <summary>
		/// Called by the pool each time it hands the object out.
		/// </summary>
		public virtual void Init()
		{
		}

		/// <summary>
		/// Called once the object is placed.
		/// </summary>
		public virtual void Activate()
		{
		}

		/// <summary>
		/// Places the object at a world position and rotation plus its start offsets, as a child of
		/// the platform (platforms themselves get no parent).
		/// </summary>
		public virtual void Orient(PlatformObject parent, Vector3 position, Quaternion rotation)
		{
			if (parent != null)
			{
				thisTransform.parent = parent.transform;
			}
			thisTransform.position = position + rotation * startPosition;
			thisTransform.rotation = rotation * startRotation;
		}

		public Vector3 GetStartPosition()
		{
			return startPosition;
		}

		public Quaternion GetStartRotation()
		{
			return startRotation;
		}

		/// <summary>
		/// Back to the pool: inactive, under the pool's object.
		/// </summary>
		public virtual void Deactivate()
		{
			thisTransform.parent = InfiniteObjectManager.instance.transform;
			gameObject.SetActive(false);
		}
	}
}

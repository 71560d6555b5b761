using UnityEngine;

namespace InfiniteRunner.InfiniteObjects
{
	public class ObstacleObject : CollidableObject
	{
		public bool isDestructible;
		protected bool collideWithPlayer;
		protected int playerLayer;
		protected int platformLayer;

		public virtual void Start() { throw new System.NotImplementedException(); }
		public void Update() { throw new System.NotImplementedException(); }
		public virtual void OnTriggerEnter(Collider other) { throw new System.NotImplementedException(); }
		public virtual void ObstacleAttacked() { throw new System.NotImplementedException(); }
	}
}

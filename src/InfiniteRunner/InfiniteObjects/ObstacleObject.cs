using UnityEngine;

namespace InfiniteRunner.InfiniteObjects
{
	/// <summary>
	/// An obstacle on the track. The crash itself is reported to the GameManager by the
	/// DeathTriggerObjectCollision on the obstacle's hit volume, so it is counted once; the obstacle
	/// only notes that it has met the player.
	/// </summary>
	public class ObstacleObject : CollidableObject
	{
		public bool isDestructible;
		protected bool collideWithPlayer;
		protected int playerLayer;
		protected int platformLayer;

		public virtual void Start()
		{
			playerLayer = LayerMask.NameToLayer("Player");
		}

		public override void Activate()
		{
			base.Activate();
			collideWithPlayer = true;
		}

		/// <summary>
		/// A standing obstacle has nothing to do each frame; the subclasses call this as base.Update().
		/// </summary>
		public void Update()
		{
		}

		public virtual void OnTriggerEnter(Collider other)
		{
			if (other.gameObject.layer == playerLayer)
			{
				collideWithPlayer = false;
			}
		}

		/// <summary>
		/// A player bullet destroyed it (destructible obstacles only): back to the pool.
		/// </summary>
		public virtual void ObstacleAttacked()
		{
			CollidableDeactivation();
		}
	}
}

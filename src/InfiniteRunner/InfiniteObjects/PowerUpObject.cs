using UnityEngine;
using InfiniteRunner.Game;

namespace InfiniteRunner.InfiniteObjects
{
	public class PowerUpObject : CollidableObject
	{
		/// <summary>
		/// A PowerUpTypes value as an int (PowerUpAppearanceRules reads it as one).
		/// </summary>
		public int powerUpType;

		public void OnTriggerEnter(Collider other)
		{
			if (other.gameObject.layer == LayerMask.NameToLayer("Player"))
			{
				PowerUpManager.instance.ActivatePowerUp((PowerUpTypes)powerUpType);
				CollidableDeactivation();
			}
		}
	}
}

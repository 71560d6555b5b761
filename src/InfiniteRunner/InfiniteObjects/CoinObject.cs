using UnityEngine;
using InfiniteRunner.Game;

namespace InfiniteRunner.InfiniteObjects
{
	public class CoinObject : CollidableObject
	{
		public void OnTriggerEnter(Collider other)
		{
			if (other.gameObject.layer == LayerMask.NameToLayer("Player"))
			{
				CollectCoin();
			}
		}

		/// <summary>
		/// Counts one coin for the run, plays the coin sound and goes back to the pool. The player and
		/// the coin magnet collect it.
		/// </summary>
		public void CollectCoin()
		{
			DataManager.instance.AddLevelCoins(1, true);
			AudioManagerInGame.instance.PlaySoundEffect(SoundEffects.CoinSoundEffect);
			CollidableDeactivation();
		}
	}
}

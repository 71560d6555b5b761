using UnityEngine;
using InfiniteRunner.Game;

namespace InfiniteRunner.InfiniteObjects
{
	public class CoinObject : CollidableObject
	{
		/// <summary>A coin (true) or a piece of THC (false), as SetInGameCoinCount's primaryCoins.</summary>
		public bool primaryCoins = true;

		public void OnTriggerEnter(Collider other)
		{
			if (other.gameObject.layer == LayerMask.NameToLayer("Player"))
			{
				CollectCoin();
			}
		}

		/// <summary>
		/// Counts one coin or THC for the run, plays the coin sound and goes back to the pool. The
		/// player and the coin magnet collect it.
		/// </summary>
		public void CollectCoin()
		{
			DataManager.instance.AddLevelCoins(1, primaryCoins);
			AudioManagerInGame.instance.PlaySoundEffect(SoundEffects.CoinSoundEffect);
			CollidableDeactivation();
		}
	}
}

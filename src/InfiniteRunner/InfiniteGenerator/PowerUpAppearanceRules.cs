/*
 * Lets a power-up spawn only when the selected character's level for its type is nonzero and the
 * inherited collidable rules also allow it.
 */
using UnityEngine;
using InfiniteRunner.InfiniteObjects;
using InfiniteRunner.Game;

namespace InfiniteRunner.InfiniteGenerator
{
	public class PowerUpAppearanceRules : CollidableAppearanceRules
	{
		private int powerUpType;
		private DataManager dataManager;

        public override void Init()
		{
			base.Init();

			dataManager = DataManager.instance;
			// Init must run before CanSpawnObject, since both cached fields are set here.
			powerUpType = this.GetComponent<PowerUpObject>().powerUpType;
			
		}
	
		public override bool CanSpawnObject(float distance, ObjectSpawnData spawnData)
		{
			// A level of zero rejects the spawn without consulting the base rules.
			if(dataManager.GetPowerUpLevel(dataManager.GetSelectedCharacter(), powerUpType) == 0)
			{
				return false;
			}
			
			if(!base.CanSpawnObject(distance, spawnData))
			{
		        return false;
			}

	        return true;
		}
	}
}

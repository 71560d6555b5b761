using UnityEngine;

namespace InfiniteRunner.Game
{
	public class PowerUpManager : MonoBehaviour
	{
		public static PowerUpManager instance;

		public int powerupShotCount;

		public int GetActivePowerUpShots() { throw new System.NotImplementedException(); }
		public int GetActivePowerUpTimed() { throw new System.NotImplementedException(); }
		public float GetPowerUpTimedTimeLeft() { throw new System.NotImplementedException(); }
		/// <summary>A power-up picked up on the track.</summary>
		public void ActivatePowerUp(PowerUpTypes powerUpType) { throw new System.NotImplementedException(); }
	}
}

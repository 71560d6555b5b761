using UnityEngine;

namespace InfiniteRunner.Game
{
	/// <summary>
	/// The power-ups picked up in the run: the laser gives shots (powerupShotCount), any other power-up
	/// runs for a time. The shot count and the time grow with the power-up's level for the selected
	/// rider.
	/// </summary>
	public class PowerUpManager : MonoBehaviour
	{
		public static PowerUpManager instance;

		/// <summary>Laser shots left.</summary>
		public int powerupShotCount;
		public int shotsBase = 2;
		public int shotsPerLevel = 1;
		/// <summary>Seconds a timed power-up runs: base + per level × level (under 25, the HUD's time-lapse images).</summary>
		public float timedDurationBase = 5f;
		public float timedDurationPerLevel = 3f;

		private PowerUpTypes activeShots = PowerUpTypes.None;
		private PowerUpTypes activeTimed = PowerUpTypes.None;
		private float timedTimeLeft;

		public void Awake()
		{
			instance = this;
		}

		public void Update()
		{
			// The time only runs while the rider is on the move.
			if (activeTimed == PowerUpTypes.None || !GameManager.instance.IsRunning)
			{
				return;
			}
			timedTimeLeft -= Time.deltaTime;
			if (timedTimeLeft <= 0f)
			{
				timedTimeLeft = 0f;
				activeTimed = PowerUpTypes.None;
			}
		}

		/// <summary>The shot-based power-up as a PowerUpTypes int (Laser = 2), None (8) without shots left.</summary>
		public int GetActivePowerUpShots() { return (int)activeShots; }
		/// <summary>The timed power-up as a PowerUpTypes int (Shield = 7), None (8) when none runs.</summary>
		public int GetActivePowerUpTimed() { return (int)activeTimed; }
		public float GetPowerUpTimedTimeLeft() { return timedTimeLeft; }

		/// <summary>A power-up picked up on the track.</summary>
		public void ActivatePowerUp(PowerUpTypes powerUpType)
		{
			int level = DataManager.instance.GetCurrenCharacterPowerUpLevel(powerUpType);
			if (powerUpType == PowerUpTypes.Laser)
			{
				activeShots = PowerUpTypes.Laser;
				powerupShotCount = shotsBase + shotsPerLevel * level;
			}
			else
			{
				activeTimed = powerUpType;
				timedTimeLeft = timedDurationBase + timedDurationPerLevel * level;
			}
			AudioManagerInGame.instance.PlaySoundEffect(SoundEffects.PowerUpSoundEffect);
		}

		/// <summary>Takes one laser shot; false when there is none.</summary>
		public bool UseShot()
		{
			if (activeShots == PowerUpTypes.None)
			{
				return false;
			}
			powerupShotCount--;
			if (powerupShotCount <= 0)
			{
				activeShots = PowerUpTypes.None;
			}
			return true;
		}

		/// <summary>No power-up any more (a restart).</summary>
		public void ResetValues()
		{
			activeShots = PowerUpTypes.None;
			activeTimed = PowerUpTypes.None;
			powerupShotCount = 0;
			timedTimeLeft = 0f;
		}
	}
}

using UnityEngine;

namespace InfiniteRunner.Game
{
	[System.Serializable]
	public class MapEpisode
	{
		public string episodeName;
		public int episodeNumber;
		public MapLevel[] levels;

		/// <summary>
		/// Unlocks whatever this episode's completed levels open (the next level, or after the last
		/// level the next episode), e.g. levels or episodes added to the data after they were
		/// completed. DataManager writes every change to the save file, whatever save says.
		/// </summary>
		public void checkForLevelUnlocks(bool save, int episode)
		{
			for (int i = 0; i < levels.Length; i++)
			{
				if (DataManager.instance.isLevelCompleted(episode, i))
				{
					DataManager.instance.setLevelCompleted(episode, i);
				}
			}
		}
	}

	[System.Serializable]
	public class MapLevel
	{
		public string levelName;
		public string levelImage;
		public string levelReference;
		public Vector3 positionOnMap;
		public PowerUpTypes powerupRequired = PowerUpTypes.None;
		public int powerupLevelRequired;
		// The level's goal and rewards, which the level's GameManager takes on.
		public GameAim gaimAim;
		public int gaimAimNumber;
		public string aimText;
		public string aimPrefab = "none";
		public int coinReward;
		public int thcReward;
		public int galleryUnlockID = -1;
	}
}

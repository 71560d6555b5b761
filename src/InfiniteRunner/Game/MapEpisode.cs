using UnityEngine;

namespace InfiniteRunner.Game
{
	[System.Serializable]
	public class MapEpisode
	{
		public string episodeName;
		public int episodeNumber;
		public MapLevel[] levels;

		public void checkForLevelUnlocks(bool save, int episode) { throw new System.NotImplementedException(); }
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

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
	}
}

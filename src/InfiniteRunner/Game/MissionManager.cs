using UnityEngine;

namespace InfiniteRunner.Game
{
	/// <summary>
	/// The three active missions and the mission score multiplier, kept in the save file
	/// (DataManager's); a new player starts with the three novice missions and 1x.
	/// </summary>
	public class MissionManager : MonoBehaviour
	{
		public static MissionManager instance;

		private static readonly MissionType[] startingMissions = { MissionType.NoviceRunner, MissionType.NoviceCoinCollector, MissionType.NovicePlayCount };

		void Awake()
		{
			instance = this;
		}

		/// <summary>The active mission in slot 0..2.</summary>
		public MissionType GetMission(int index) { return (MissionType)DataManager.instance.saveData.GetInt("mission" + index, (int)startingMissions[index]); }
		public int GetScoreMultiplier() { return DataManager.instance.saveData.GetInt("missionScoreMultiplier", 1); }
	}
}

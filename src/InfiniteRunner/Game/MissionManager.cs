using UnityEngine;

namespace InfiniteRunner.Game
{
	public class MissionManager : MonoBehaviour
	{
		public static MissionManager instance;

		public MissionType GetMission(int index) { throw new System.NotImplementedException(); }
		public int GetScoreMultiplier() { throw new System.NotImplementedException(); }
	}
}

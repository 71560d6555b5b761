using UnityEngine;

namespace InfiniteRunner.Game
{
	public class StaticData : MonoBehaviour
	{
		public static StaticData instance;

		public MapEpisode[] episodes;

		public GameObject GetCharacterPrefab(int character) { throw new System.NotImplementedException(); }
	}
}

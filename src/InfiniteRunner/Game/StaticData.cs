using UnityEngine;

namespace InfiniteRunner.Game
{
	public class StaticData : MonoBehaviour
	{
		public static StaticData instance;

		public MapEpisode[] episodes;
		public GalleryDataItem[] galleryItems;
		/// <summary>The riders' prefabs (set in the scene), by rider index.</summary>
		public GameObject[] characterPrefabs;

		public GameObject GetCharacterPrefab(int character) { throw new System.NotImplementedException(); }
	}
}

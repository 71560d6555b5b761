using UnityEngine;
using InfiniteRunner.InfiniteObjects;

namespace InfiniteRunner.InfiniteGenerator
{
	public class InfiniteObjectHistory : MonoBehaviour
	{
		public static InfiniteObjectHistory instance;

		public float GetTotalDistance(bool isSceneObject) { throw new System.NotImplementedException(); }
		public float GetLastObjectTypeSpawnDistance(ObjectType objectType) { throw new System.NotImplementedException(); }
		public int GetObjectSpawnIndex(int index) { throw new System.NotImplementedException(); }
		public int GetObjectTypeSpawnIndex(ObjectType objectType) { throw new System.NotImplementedException(); }
		public float GetSpawnDistance(int index) { throw new System.NotImplementedException(); }
		public InfiniteObject GetTopInfiniteObject(ObjectLocation location, bool isSceneObject) { throw new System.NotImplementedException(); }
		public PlatformObject GetBottomPlatformObjectSpawned(ObjectLocation location) { throw new System.NotImplementedException(); }
	}
}

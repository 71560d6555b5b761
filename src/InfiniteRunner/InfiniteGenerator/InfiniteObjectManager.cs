using UnityEngine;
using InfiniteRunner.InfiniteObjects;

namespace InfiniteRunner.InfiniteGenerator
{
	public class InfiniteObjectManager : MonoBehaviour
	{
		public static InfiniteObjectManager instance;

		public InfiniteObject ObjectFromPool(GameObject prefab) { throw new System.NotImplementedException(); }
	}
}

using UnityEngine;
using System.Collections.Generic;
using InfiniteRunner.InfiniteObjects;

namespace InfiniteRunner.InfiniteGenerator
{
	/// <summary>
	/// What the generator has placed: the platforms still out (oldest first), the distance reached,
	/// and per collidable (by its index among the generator's collidables) and per object type the
	/// last spawn's distance and spawn index. A type's spawn index counts its spawns from 0, so the
	/// difference of two indexes is the number of objects of that type placed in between. The track
	/// is straight, so every location is the centre one, and scene objects sit on the platforms,
	/// so they share the platforms' distance.
	/// </summary>
	public class InfiniteObjectHistory : MonoBehaviour
	{
		public static InfiniteObjectHistory instance;

		private List<PlatformObject> platforms = new List<PlatformObject>();
		private float totalDistance;
		private int[] objectSpawnIndex;
		private float[] objectSpawnDistance;
		private int[] typeSpawnIndex;
		private float[] typeSpawnDistance;

		public void Awake()
		{
			instance = this;
		}

		/// <summary>
		/// Forgets everything, for a generation of objectCount collidables.
		/// </summary>
		public void Init(int objectCount)
		{
			platforms.Clear();
			totalDistance = 0;
			objectSpawnIndex = new int[objectCount];
			objectSpawnDistance = new float[objectCount];
			int typeCount = System.Enum.GetValues(typeof(ObjectType)).Length;
			typeSpawnIndex = new int[typeCount];
			typeSpawnDistance = new float[typeCount];
			for (int i = 0; i < objectCount; i++)
			{
				objectSpawnIndex[i] = -1;
			}
			for (int i = 0; i < typeCount; i++)
			{
				typeSpawnIndex[i] = -1;
				// Never spawned: no distance limit.
				typeSpawnDistance[i] = float.NegativeInfinity;
			}
		}

		/// <summary>
		/// The distance the generator is placing objects at.
		/// </summary>
		public void SetTotalDistance(float distance)
		{
			totalDistance = distance;
		}

		public float GetTotalDistance(bool isSceneObject)
		{
			return totalDistance;
		}

		public void PlatformSpawned(PlatformObject platform)
		{
			platforms.Add(platform);
		}

		public void BottomPlatformRemoved()
		{
			platforms.RemoveAt(0);
		}

		public void ObjectSpawned(int index, ObjectType objectType)
		{
			typeSpawnIndex[(int)objectType]++;
			typeSpawnDistance[(int)objectType] = totalDistance;
			objectSpawnIndex[index] = typeSpawnIndex[(int)objectType];
			objectSpawnDistance[index] = totalDistance;
		}

		public float GetLastObjectTypeSpawnDistance(ObjectType objectType)
		{
			return typeSpawnDistance[(int)objectType];
		}

		/// <summary>
		/// -1 when the object has not been placed.
		/// </summary>
		public int GetObjectSpawnIndex(int index)
		{
			return objectSpawnIndex[index];
		}

		public int GetObjectTypeSpawnIndex(ObjectType objectType)
		{
			return typeSpawnIndex[(int)objectType];
		}

		public float GetSpawnDistance(int index)
		{
			return objectSpawnDistance[index];
		}

		/// <summary>
		/// The newest platform, or null.
		/// </summary>
		public InfiniteObject GetTopInfiniteObject(ObjectLocation location, bool isSceneObject)
		{
			return platforms.Count > 0 ? platforms[platforms.Count - 1] : null;
		}

		/// <summary>
		/// The oldest platform still out, or null.
		/// </summary>
		public PlatformObject GetBottomPlatformObjectSpawned(ObjectLocation location)
		{
			return platforms.Count > 0 ? platforms[0] : null;
		}
	}
}

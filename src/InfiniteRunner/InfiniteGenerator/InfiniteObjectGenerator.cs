using UnityEngine;
using System.Collections.Generic;
using InfiniteRunner.InfiniteObjects;
using InfiniteRunner.Player;

namespace InfiniteRunner.InfiniteGenerator
{
	public enum ObjectLocation { Center, Left, Right }

	/// <summary>
	/// Lays a straight three-lane track along world +z (the goons and the boss drive along world z)
	/// from this object's position: platforms of platformLength are kept horizon units ahead of the
	/// player and go back to the pool once they are removeBehind units behind him. Every
	/// collidableSpacing units a row gets at most one collidable, in a random lane (scene objects
	/// in the centre), picked by the prefabs' CollidableAppearanceRules and AppearanceProbability.
	/// </summary>
	public class InfiniteObjectGenerator : MonoBehaviour
	{
		public static InfiniteObjectGenerator instance;

		public GameObject[] platformPrefabs;
		public GameObject[] obstaclePrefabs = new GameObject[0];
		public GameObject[] coinPrefabs = new GameObject[0];
		public GameObject[] powerUpPrefabs = new GameObject[0];
		public GameObject[] scenePrefabs = new GameObject[0];

		public float platformLength = 20;
		public float horizon = 200;
		public float removeBehind = 20;
		public float collidableSpacing = 10;
		public float laneWidth = 4.6f;
		/// <summary>
		/// The track is cut into sections of this length (0: one section) for the appearance rules.
		/// </summary>
		public float sectionLength;

		private List<GameObject> collidablePrefabs = new List<GameObject>();
		private List<ObjectType> collidableTypes = new List<ObjectType>();
		private float[] probabilities;
		private float platformEnd;
		private float nextRow;
		private bool generating;

		public void Awake()
		{
			instance = this;
		}

		public Vector3 GetMoveDirection()
		{
			return Vector3.forward;
		}

		/// <summary>Lays the first stretch of track ahead of the start (called by the level's GameManager).</summary>
		public void StartGeneration()
		{
			collidablePrefabs.Clear();
			collidableTypes.Clear();
			AddCollidables(obstaclePrefabs, ObjectType.Obstacle);
			AddCollidables(coinPrefabs, ObjectType.Coin);
			AddCollidables(powerUpPrefabs, ObjectType.PowerUp);
			AddCollidables(scenePrefabs, ObjectType.Scene);
			probabilities = new float[collidablePrefabs.Count];
			InfiniteObjectHistory.instance.Init(collidablePrefabs.Count);
			for (int i = 0; i < collidablePrefabs.Count; i++)
			{
				AppearanceProbability appearanceProbability = collidablePrefabs[i].GetComponent<AppearanceProbability>();
				if (appearanceProbability != null)
				{
					appearanceProbability.Init();
				}
				CollidableAppearanceRules rules = collidablePrefabs[i].GetComponent<CollidableAppearanceRules>();
				if (rules != null)
				{
					rules.Init(i, collidableTypes[i]);
				}
			}
			platformEnd = 0;
			// The first platform, where the rider starts, is left clear.
			nextRow = platformLength;
			generating = true;
			Update();
		}

		/// <summary>Takes every spawned object back (a restart).</summary>
		public void ResetValues()
		{
			generating = false;
			PlatformObject platform;
			// Each platform is dropped from the history only after its deactivation, so the bosses
			// and diggers that move on to the newest platform always find one; whatever is still out
			// afterwards goes back too.
			while ((platform = InfiniteObjectHistory.instance.GetBottomPlatformObjectSpawned(ObjectLocation.Center)) != null)
			{
				platform.Deactivate();
				InfiniteObjectHistory.instance.BottomPlatformRemoved();
			}
			InfiniteObjectManager.instance.DeactivateAll();
		}

		public void Update()
		{
			if (!generating)
			{
				return;
			}
			Vector3 playerPosition = PlayerController.instance != null ? PlayerController.instance.transform.position : transform.position;
			while (platformEnd < Vector3.Dot(playerPosition - transform.position, Vector3.forward) + horizon)
			{
				SpawnPlatform();
			}
			PlatformObject platform;
			while ((platform = InfiniteObjectHistory.instance.GetBottomPlatformObjectSpawned(ObjectLocation.Center)) != null
				&& Vector3.Dot(playerPosition - platform.transform.position, Vector3.forward) > platformLength + removeBehind)
			{
				platform.Deactivate();
				InfiniteObjectHistory.instance.BottomPlatformRemoved();
			}
		}

		private void AddCollidables(GameObject[] prefabs, ObjectType objectType)
		{
			foreach (GameObject prefab in prefabs)
			{
				collidablePrefabs.Add(prefab);
				collidableTypes.Add(objectType);
			}
		}

		private void SpawnPlatform()
		{
			GameObject prefab = platformPrefabs[Random.Range(0, platformPrefabs.Length)];
			PlatformObject platform = (PlatformObject)InfiniteObjectManager.instance.ObjectFromPool(prefab);
			platform.Orient(null, transform.position + Vector3.forward * platformEnd, Quaternion.identity);
			platform.Activate();
			InfiniteObjectHistory.instance.PlatformSpawned(platform);
			platformEnd += platformLength;
			for (; nextRow < platformEnd; nextRow += collidableSpacing)
			{
				SpawnCollidable(platform, nextRow);
			}
		}

		/// <summary>
		/// Each prefab the rules allow weighs its probability; with weights summing to less than 1
		/// the rest is the chance of an empty row. A forced one (float.MaxValue) is taken at once.
		/// </summary>
		private void SpawnCollidable(PlatformObject platform, float distance)
		{
			InfiniteObjectHistory.instance.SetTotalDistance(distance);
			ObjectSpawnData spawnData = new ObjectSpawnData();
			spawnData.section = sectionLength > 0 ? (int)(distance / sectionLength) : 0;
			float total = 0;
			int chosen = -1;
			for (int i = 0; i < collidablePrefabs.Count && chosen == -1; i++)
			{
				probabilities[i] = 0;
				AppearanceProbability appearanceProbability = collidablePrefabs[i].GetComponent<AppearanceProbability>();
				CollidableAppearanceRules rules = collidablePrefabs[i].GetComponent<CollidableAppearanceRules>();
				if (appearanceProbability == null || (rules != null && !rules.CanSpawnObject(distance, spawnData)))
				{
					continue;
				}
				float adjustment = rules != null ? rules.ProbabilityAdjustment(distance) : -1;
				probabilities[i] = adjustment != -1 ? adjustment : appearanceProbability.GetProbability(distance);
				if (probabilities[i] == float.MaxValue)
				{
					chosen = i;
				}
				total += probabilities[i];
			}
			float pick = Random.value * (total > 1 ? total : 1);
			for (int i = 0; i < collidablePrefabs.Count && chosen == -1; i++)
			{
				if (pick < probabilities[i])
				{
					chosen = i;
				}
				pick -= probabilities[i];
			}
			if (chosen == -1)
			{
				return;
			}
			float lane = collidableTypes[chosen] == ObjectType.Scene ? 0 : (Random.Range(0, 3) - 1) * laneWidth;
			InfiniteObject collidable = InfiniteObjectManager.instance.ObjectFromPool(collidablePrefabs[chosen]);
			collidable.Orient(platform, transform.position + Vector3.forward * distance + Vector3.right * lane, Quaternion.identity);
			collidable.Activate();
			InfiniteObjectHistory.instance.ObjectSpawned(chosen, collidableTypes[chosen]);
		}
	}
}

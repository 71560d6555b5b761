using UnityEngine;
using System.Collections.Generic;
using InfiniteRunner.InfiniteObjects;

namespace InfiniteRunner.InfiniteGenerator
{
	/// <summary>
	/// The pool of track objects, one list of instances per prefab. An instance is free while it is
	/// inactive; free instances wait under this object.
	/// </summary>
	public class InfiniteObjectManager : MonoBehaviour
	{
		public static InfiniteObjectManager instance;

		private Dictionary<GameObject, List<InfiniteObject>> pools = new Dictionary<GameObject, List<InfiniteObject>>();

		public void Awake()
		{
			instance = this;
		}

		/// <summary>
		/// A free instance of the prefab made active again, or a new one; Init runs on either.
		/// </summary>
		public InfiniteObject ObjectFromPool(GameObject prefab)
		{
			List<InfiniteObject> pool;
			if (!pools.TryGetValue(prefab, out pool))
			{
				pool = new List<InfiniteObject>();
				pools.Add(prefab, pool);
			}
			InfiniteObject infiniteObject = pool.Find(o => !o.gameObject.activeSelf);
			if (infiniteObject == null)
			{
				infiniteObject = ((GameObject)Instantiate(prefab)).GetComponent<InfiniteObject>();
				infiniteObject.transform.parent = transform;
				pool.Add(infiniteObject);
			}
			else
			{
				infiniteObject.gameObject.SetActive(true);
			}
			infiniteObject.Init();
			return infiniteObject;
		}

		/// <summary>
		/// Puts back every instance still out.
		/// </summary>
		public void DeactivateAll()
		{
			foreach (List<InfiniteObject> pool in pools.Values)
			{
				foreach (InfiniteObject infiniteObject in pool)
				{
					if (infiniteObject.gameObject.activeSelf)
					{
						infiniteObject.Deactivate();
					}
				}
			}
		}
	}
}

using UnityEngine;

namespace InfiniteRunner.InfiniteGenerator
{
	public class CollidableAppearanceRules : MonoBehaviour
	{
		public virtual void Init() { throw new System.NotImplementedException(); }
		public virtual bool CanSpawnObject(float distance, ObjectSpawnData spawnData) { throw new System.NotImplementedException(); }
	}
}

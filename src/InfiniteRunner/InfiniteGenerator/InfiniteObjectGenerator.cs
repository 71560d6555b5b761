using UnityEngine;

namespace InfiniteRunner.InfiniteGenerator
{
	public enum ObjectLocation { Center, Left, Right }

	public class InfiniteObjectGenerator : MonoBehaviour
	{
		public static InfiniteObjectGenerator instance;

		public Vector3 GetMoveDirection() { throw new System.NotImplementedException(); }
		/// <summary>Lays the first stretch of track ahead of the start (called by the level's GameManager).</summary>
		public void StartGeneration() { throw new System.NotImplementedException(); }
		/// <summary>Takes every spawned object back (a restart).</summary>
		public void ResetValues() { throw new System.NotImplementedException(); }
	}
}

using UnityEngine;

namespace InfiniteRunner.InfiniteGenerator
{
	public enum ObjectLocation { Center, Left, Right }

	public class InfiniteObjectGenerator : MonoBehaviour
	{
		public static InfiniteObjectGenerator instance;

		public Vector3 GetMoveDirection() { throw new System.NotImplementedException(); }
	}
}

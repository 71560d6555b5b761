using UnityEngine;

namespace InfiniteRunner.Game
{
	public class CameraController : MonoBehaviour
	{
		public static CameraController instance;

		public void StartIntroAnim(bool fromRestart) { throw new System.NotImplementedException(); }
	}
}

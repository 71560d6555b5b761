using System.Collections;
using UnityEngine;
using InfiniteRunner.Player;

namespace InfiniteRunner.Game
{
	/// <summary>
	/// The game camera: follows the rider from behind. Its intro move, from in front of the rider to
	/// behind it, runs with the 3-2-1 countdown; when the countdown ends the run starts.
	/// </summary>
	public class CameraController : MonoBehaviour
	{
		public static CameraController instance;

		/// <summary>Camera position in the rider's frame (x right, y up, z forward) while following.</summary>
		public Vector3 followOffset = new Vector3(0f, 5f, -10f);
		/// <summary>Camera position in the rider's frame where the intro move starts.</summary>
		public Vector3 introOffset = new Vector3(0f, 3f, 12f);
		/// <summary>Length of the intro move: the countdown's 3 × 1.3 s.</summary>
		public float introDuration = 3.9f;

		private float introProgress = 1f;

		public void Awake()
		{
			instance = this;
		}

		public void Update()
		{
			if (PlayerController.instance == null)
			{
				return;
			}
			Transform player = PlayerController.instance.transform;
			transform.position = player.position + player.rotation * Vector3.Lerp(introOffset, followOffset, introProgress);
			transform.LookAt(player);
		}

		/// <summary>Starts the intro move and the countdown (the story intro has ended, or a restart).</summary>
		public void StartIntroAnim(bool fromRestart)
		{
			StartCoroutine(IntroAnim(fromRestart));
		}

		private IEnumerator IntroAnim(bool fromRestart)
		{
			introProgress = 0f;
			GUIManagerInGame.instance.StartIntoAnim(fromRestart);
			// The countdown text switches itself off after "1".
			while (GUIManagerInGame.instance.countDownText.activeSelf)
			{
				introProgress = Mathf.Clamp01(introProgress + Time.deltaTime / introDuration);
				yield return null;
			}
			introProgress = 1f;
			GameManager.instance.StartGame(fromRestart);
			GUIManagerInGame.instance.StartGame();
		}
	}
}

using UnityEngine;

namespace InfiniteRunner.Game
{
	/// <summary>The coin-collection effect on the HUD: its coin sprites are its children.</summary>
	public class CoinGUICollection : MonoBehaviour
	{
		public static CoinGUICollection instance;

		public void Awake()
		{
			instance = this;
		}

		/// <summary>The run has ended: coins still showing are taken off the screen.</summary>
		public void GameOver()
		{
			foreach (Transform child in transform)
			{
				child.gameObject.SetActive(false);
			}
		}
	}
}

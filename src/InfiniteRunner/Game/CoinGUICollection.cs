using UnityEngine;

namespace InfiniteRunner.Game
{
	public class CoinGUICollection : MonoBehaviour
	{
		public static CoinGUICollection instance;

		public void GameOver() { throw new System.NotImplementedException(); }
	}
}

using UnityEngine;

namespace InfiniteRunner.Game
{
	public class MenuBarManager : MonoBehaviour
	{
		public static MenuBarManager instance;

		public bool IsMenuActive() { throw new System.NotImplementedException(); }
		public void showIAPStore() { throw new System.NotImplementedException(); }
		public void showSocial() { throw new System.NotImplementedException(); }
		public void showMessages() { throw new System.NotImplementedException(); }
		public void showGallery() { throw new System.NotImplementedException(); }
		public void back() { throw new System.NotImplementedException(); }
		public void Reset() { throw new System.NotImplementedException(); }
	}
}

using UnityEngine;

namespace InfiniteRunner.Game
{
	public class SocialManager : MonoBehaviour
	{
		public static SocialManager instance;

		public void init() { throw new System.NotImplementedException(); }
		public void ConnectToFacebook() { throw new System.NotImplementedException(); }
		public void inviteFriendsForCoins() { throw new System.NotImplementedException(); }
		public void inviteFriendsForLives() { throw new System.NotImplementedException(); }
		public void shareForLifeReward() { throw new System.NotImplementedException(); }
		public void askForLifeFromFriends() { throw new System.NotImplementedException(); }
		public void ShareLevelCompleted(int episode, int level) { throw new System.NotImplementedException(); }
		public void ShareHighScore(int episode, int score) { throw new System.NotImplementedException(); }
	}
}

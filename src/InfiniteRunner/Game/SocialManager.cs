using System;
using UnityEngine;
using SmartLocalization;

namespace InfiniteRunner.Game
{
	/// <summary>
	/// The game's Facebook layer. Every invite, ask and share needs sign-in first: when the player is
	/// not signed in, sign-in is asked for and the action runs only once it succeeds. A refused
	/// sign-in or a failed request shows an info pop-up and gives nothing.
	/// </summary>
	public class SocialManager : MonoBehaviour
	{
		public static SocialManager instance;

		private const string PERMISSIONS = "public_profile,user_friends";
		private const int INVITE_COINS_REWARD = 100;

		// What the player asked for while signed out; run after a successful sign-in.
		private Action pendingAction;

		public void Awake()
		{
			instance = this;
		}

		void Start()
		{
			init();
		}

		public void init()
		{
			if (!FB.IsInitialized)
			{
				FB.Init();
			}
		}

		public void ConnectToFacebook()
		{
			init();
			FB.Login(PERMISSIONS, OnLogin);
		}

		public void inviteFriendsForCoins()
		{
			WhenSignedIn(() => FB.AppRequest(Text("social.inviteMessage"), result => {
				if (Succeeded(result)) DataManager.instance.AdjustTotalCoins(INVITE_COINS_REWARD, true);
			}));
		}

		/// <summary>
		/// The free-life good is credited; IAPStore turns it into a life as soon as its balance
		/// changes.
		/// </summary>
		public void inviteFriendsForLives()
		{
			WhenSignedIn(() => FB.AppRequest(Text("social.inviteMessage"), result => {
				if (Succeeded(result)) BMFMIAPStoreAssets.SINGLELIFEFREE.Give(1);
			}));
		}

		public void shareForLifeReward()
		{
			WhenSignedIn(() => FB.Feed(Text("social.shareGame"), result => {
				if (Succeeded(result)) BMFMIAPStoreAssets.SINGLELIFEFREE.Give(1);
			}));
		}

		/// <summary>Friends answer with lives later; asking gives nothing by itself.</summary>
		public void askForLifeFromFriends()
		{
			WhenSignedIn(() => FB.AppRequest(Text("social.askLifeMessage"), result => Succeeded(result)));
		}

		/// <summary>Episode and level are 1-based.</summary>
		public void ShareLevelCompleted(int episode, int level)
		{
			WhenSignedIn(() => FB.Feed(string.Format(Text("social.shareLevel"), episode, level), result => Succeeded(result)));
		}

		public void ShareHighScore(int episode, int score)
		{
			WhenSignedIn(() => FB.Feed(string.Format(Text("social.shareHighScore"), episode, score), result => Succeeded(result)));
		}

		private void WhenSignedIn(Action action)
		{
			if (FB.IsLoggedIn)
			{
				action();
				return;
			}
			pendingAction = action;
			ConnectToFacebook();
		}

		private void OnLogin(FBResult result)
		{
			Action action = pendingAction;
			pendingAction = null;
			if (result.Error != null || !FB.IsLoggedIn)
			{
				Debug.Log("Facebook sign-in refused: " + result.Error);
				PopUpGUIController.instance.showPopup(PopUpType.infoScreen, "social.title", "social.loginFailed");
				return;
			}
			if (action != null)
			{
				action();
			}
		}

		private bool Succeeded(FBResult result)
		{
			if (result.Error == null)
			{
				return true;
			}
			PopUpGUIController.instance.showPopup(PopUpType.infoScreen, "social.title", "social.requestFailed");
			return false;
		}

		private string Text(string key)
		{
			return LanguageManager.Instance.GetTextValue(key);
		}
	}
}

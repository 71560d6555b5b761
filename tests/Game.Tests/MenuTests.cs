// The main menu's settings, pop-ups, menu bar and drop-down menu and social buttons (the sign-in
// stand-in refuses).
using InfiniteRunner.Game;
using UnityEngine;
using Xunit;

public class MenuTests : Session
{
	/// <summary>
	/// The first row's title in the IAP store, used to tell whether the store is open.
	/// </summary>
	const string StoreRow = "IAPStore/storeItemsParent/StoreItem(Clone)[0]/itemTitleText";

	[Fact]
	public void MusicAndSoundEffectsSwitchAtOnceAndStaySwitched()
	{
		Start("MAIN");
		Do("tap PopUp/singleButton");
		// Index 0 is the music source, and 1 and 2 are sound effects, as the volume checks below
		// show.
		AudioSource[] sources = Camera.main.GetComponents<AudioSource>();
		Assert.Equal(1f, sources[0].volume);
		Do("tap AudioMusicOff");
		Assert.Equal("[Music_Off]", Shown("MainMenu/audioMusicOff"));
		Assert.Null(Shown("MainMenu/audioMusicOn"));
		Assert.Equal(0f, sources[0].volume);
		Do("tap AudioSFXOff");
		Assert.Equal(0f, sources[1].volume);
		Assert.Equal(0f, sources[2].volume);
		Do("tap AudioMusicOn");
		Assert.Equal(1f, sources[0].volume);

		// Restarting MAIN shows the switches are kept: sound effects stay off and music stays on.
		Start("MAIN");
		Assert.Equal("[SFX_Off]", Shown("MainMenu/audioSFXOff"));
		Assert.Equal(0f, Camera.main.GetComponents<AudioSource>()[1].volume);
		Assert.Equal(1f, Camera.main.GetComponents<AudioSource>()[0].volume);
	}

	[Fact]
	public void TheGarageTrackStaysOnOnceTheEpisodeIntroEnds()
	{
		StartAt(TutorialIntroState.tutorialDone);
		Do("tap Store");
		// Four seconds outlasts the episode intro, and the garage track must still be the clip
		// playing afterwards.
		Do("wait 4");
		Assert.Equal("backgroundMusicGarage", Camera.main.GetComponents<AudioSource>()[0].clip.name);
	}

	[Fact]
	public void PopUpsShowTheirTextsAndCloseOnOK()
	{
		Start("MAIN");
		Assert.Equal("\"Welcome!\"", Shown("PopUp/title"));
		Assert.Equal("\"Let's go!\"", Shown("PopUp/singleButtonText"));
		Do("tap PopUp/singleButton");
		Assert.Null(Shown("PopUp/title"));
		// The welcome pop-up shows only once: after OK, a restarted MAIN shows none.
		Start("MAIN");
		Assert.Null(Shown("PopUp/title"));

		// Episode 2's map, while it is locked, tells how it opens.
		Data.setTutorialIntroState(TutorialIntroState.tutorialDone);
		// nextButton pages to episode 2 here because the tutorial was just set as done.
		Do("tap nextButton");
		Do("tap ShowPopUpEpisodeLocked");
		Assert.Equal("\"Episode 2 opens when you finish Episode 1. More episodes are coming soon!\"", Shown("PopUp/mainText"));
		Do("tap PopUp/singleButton");
		Do("tap Store");
		// The bike info pop-up is titled with the selected rider's name.
		Do("tap ShowCurrentBikeInfo");
		Assert.Equal("\"Throttle\"", Shown("PopUp/title"));
		Assert.NotNull(Shown("PopUp/mainText"));
		Do("tap PopUp/singleButton");
		Assert.Null(Shown("PopUp/title"));
	}

	[Fact]
	public void MenuBarShowsOneScreenAtATimeAndBackClosesIt()
	{
		Start("MAIN");
		Do("tap PopUp/singleButton");
		Do("tap ShowMenuBar");
		// Each menu bar screen replaces the last one: the store, then social hides the store, then
		// messages hides social.
		Do("tap MenuIAPStoreGems");
		Assert.Equal("\"4 THC\"", Shown(StoreRow));
		Do("tap MenuSocial");
		Assert.Equal("[Menu_Social]", Shown("MainMenu/menuBar/socialPanel"));
		Assert.Null(Shown(StoreRow));
		Do("tap MenuMessages");
		Assert.Null(Shown("MainMenu/menuBar/socialPanel"));
		// The gallery waits for the tutorial, the lives store for a missing life.
		Do("tap MenuGallery");
		// Neither the gallery nor the lives store opens here, so the messages panel is still
		// showing.
		Do("tap MenuIAPStoreLives");
		Assert.Equal("[Menu_Messages]", Shown("MainMenu/menuBar/messagesPanel"));
		Do("tap MenuBack");
		Assert.Null(Shown("MainMenu/menuBar/messagesPanel"));
		// Back closes the whole bar, so its buttons can no longer be found.
		Assert.Null(Scenes.FindButton("MenuSocial"));

		// The toggle opens and closes the drop-down, and RestorePurchases can be found only while
		// it is open.
		Do("tap DropDownMenuToggle");
		Assert.NotNull(Scenes.FindButton("RestorePurchases"));
		Do("tap DropDownMenuToggle");
		Assert.Null(Scenes.FindButton("RestorePurchases"));
	}

	[Fact]
	public void FacebookSignInIsRefusedSoInvitesGiveNothing()
	{
		Start("MAIN");
		Do("tap PopUp/singleButton");
		// A life is taken first, so a lives reward would show; ending with 4 lives and 0 coins
		// proves that neither invite gave anything.
		Data.AdjustLives(-1);
		Do("tap DropDownMenuToggle");
		Do("tap FacebookConnect");
		Assert.Equal("\"Could not sign in to Facebook, so nothing was sent. Please try again later.\"", Shown("PopUp/mainText"));
		Do("tap PopUp/singleButton");
		Do("tap ShowMenuBar");
		Do("tap MenuSocial");
		foreach (string invite in new[] { "FacebookLoginOrInviteForCoins", "FacebookLoginOrInviteForLives" })
		{
			Do("tap " + invite);
			Assert.Equal("\"Facebook\"", Shown("PopUp/title"));
			Do("tap PopUp/singleButton");
		}
		Assert.Equal(0, Data.GetTotalCoins(true));
		Assert.Equal(4, Data.GetLives());
	}
}

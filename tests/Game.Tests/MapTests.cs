// The episode map and starting a level from it.
using InfiniteRunner.Game;
using UnityEngine;
using Xunit;

public class MapTests : Session
{
	/// <summary>
	/// The index [n] picks the n-th cloned marker, and tapping [n] starts level n+1 of episode 1,
	/// as the later tests show.
	/// </summary>
	public const string Markers = "MainMenu/episodePanel/mapCamera/mapParent/map/markerParent/Marker(Clone)";
	const string Episodes = "MainMenu/episodePanel/episodeListParent/EpisodeListItem(Clone)";

	[Fact]
	public void MapShowsTheEpisodesLevelsAndPagesOnceTheTutorialIsDone()
	{
		Start("MAIN");
		// Completing level 0 of episode 0 leaves its marker shrunk and brings up level 2's marker.
		Data.setLevelCompleted(0, 0);
		StartAt(TutorialIntroState.level1Completed);
		// Level 1 completed (shrunk, takes no taps), level 2 unlocked, the others locked and hidden.
		LevelMarker completed = Scenes.Find(Markers + "[0]").GetComponent<LevelMarker>();
		// A completed marker's image is scaled to 0.6, checked to three decimals, and it has no
		// button to tap.
		Assert.Equal(0.6f, completed.imageParent.transform.localScale.x, 3);
		Assert.Null(Scenes.FindButton(Markers + "[0]"));
		Assert.Equal("[Map_Marker]", Shown(Markers + "[1]/image"));
		Assert.Null(Shown(Markers + "[2]/image"));
		Assert.Equal("\"8%\"", Shown(Episodes + "[0]/episodePercentageText"));
		Assert.Equal("[Episode_Lock]", Shown(Episodes + "[1]/lockIcon"));

		// The swipe is ignored until the tutorial is done; after that, one swipe moves to the
		// still-locked episode 1.
		Do("swipe left");
		Assert.Equal(0, Data.getCurrentEpisode());

		Data.setTutorialIntroState(TutorialIntroState.tutorialDone);
		Do("swipe left");
		Assert.Equal(1, Data.getCurrentEpisode());
		Assert.Equal("\"Goons Everywhere\"", Shown("MainMenu/episodePanel/episodeNameTextObject2"));
		Assert.Equal("\"More episodes are coming soon!\"", Shown("MainMenu/episodePanel/episodeLockedObject/episodeLockedText"));
		Assert.Null(Shown(Markers + "[0]/image"));
		// prevButton goes back to episode 0, and the two-second wait covers the move before its
		// markers show again.
		Do("tap prevButton");
		Do("wait 2");
		Assert.Equal(0, Data.getCurrentEpisode());
		Assert.Null(Shown("MainMenu/episodePanel/episodeLockedObject/episodeLockedText"));
		Assert.Equal("[Map_Marker]", Shown(Markers + "[1]/image"));
	}

	[Fact]
	public void MarkerStartsItsLevelForALife()
	{
		Start("MAIN");
		Do("tap PopUp/singleButton");
		// The tap takes a life at once (5 to 4), the loading panel shows after 1.6 s, and the
		// level's scene with current level 0 follows by 5.1 s.
		Do("tap " + Markers + "[0]");
		Assert.Equal(4, Data.GetLives());
		Do("wait 1.6");
		Assert.Equal("[Loading]", Shown("MainMenu/loadingPanel"));
		Do("wait 3.5");
		Assert.Equal("level_E1_L1", EngineHost.CurrentScene);
		Assert.Equal(0, Data.getCurrentLevel());
	}

	[Fact]
	public void EveryFifthGameAnOfferComesFirst()
	{
		Start("MAIN");
		// The spend of 20 and the count of three games without a purchase set up the offer: the
		// first tap starts with no offer, and the second shows Bonus THC and resets the count to
		// 0.
		Data.addToSpend(20f);
		// Completing levels 0 to 3 makes marker [4], the fifth level, tappable.
		for (int i = 0; i < 4; i++) Data.setLevelCompleted(0, i);
		Data.setGamesWithoutIAP(3);
		StartAt(TutorialIntroState.tutorialDone);
		Do("tap " + Markers + "[4]");
		Assert.Equal(4, Data.GetLives());
		Assert.Null(Shown("AdvertisementPopUp/panelParent/titleText"));

		StartAt(TutorialIntroState.tutorialDone);
		Do("tap " + Markers + "[4]");
		Assert.Equal("\"Bonus THC!\"", Shown("AdvertisementPopUp/panelParent/titleText"));
		Assert.Equal(0, Data.getGamesWithoutIAP());
		Assert.Equal(4, Data.GetLives());
		Do("tap buttonLeft");
		Do("wait 5.1");
		Assert.Equal("level_E1_L5", EngineHost.CurrentScene);
		// With the offer shown, the life is taken only after it is declined, so lives stay at 4
		// until the level loads with 3.
		Assert.Equal(3, Data.GetLives());
	}

	[Fact]
	public void WithoutLivesTheOutOfLivesOfferLeadsToTheLivesStoreAndBack()
	{
		Start("MAIN");
		Do("tap PopUp/singleButton");
		// Taking all five lives makes the marker open the out-of-lives offer, and the six-second
		// wait shows that no level loads.
		Data.AdjustLives(-5);
		Do("tap " + Markers + "[0]");
		Assert.Equal("\"Out of Lives!\"", Shown("AdvertisementPopUp/panelParent/titleText"));
		Do("wait 6");
		Assert.Equal("MAIN", EngineHost.CurrentScene);
		Do("tap buttonRight");
		Assert.Null(Shown("AdvertisementPopUp/panelParent/titleText"));
		Assert.Equal("\"1 Life\"", Shown("IAPStore/storeItemsParent/StoreItem(Clone)[0]/itemTitleText"));
		Assert.Equal("[Button_Buy]", Shown("IAPStore/storeItemsParent/StoreItem(Clone)[1]/buyButton"));
		Do("tap IAPStore/MenuBack");
		Assert.Null(Shown("IAPStore/storeItemsParent/StoreItem(Clone)[0]/itemTitleText"));
	}

	/// <summary>
	/// Before the tutorial is done the endless button loads nothing; after it, the endless scene
	/// loads, and in neither case is a life spent.
	/// </summary>
	[Theory]
	[InlineData(TutorialIntroState.welcomeShown, "MAIN")]
	[InlineData(TutorialIntroState.tutorialDone, "level_endless_E1")]
	public void EndlessOnceTheTutorialIsDone(TutorialIntroState state, string scene)
	{
		StartAt(state);
		Do("tap StartEndlessGame");
		Do("wait 5.1");
		Assert.Equal(scene, EngineHost.CurrentScene);
		Assert.Equal(5, Data.GetLives());
	}
}

// The tutorial on the menu: arrows that blink in their step, the power-up-required hint, the
// garage opened for the laser only, then level 3.
using InfiniteRunner.Game;
using Xunit;

public class TutorialTests : Session
{
	[Fact]
	public void TutorialLeadsThroughTheGarageToTheLaserAndLevel3()
	{
		Start("MAIN");
		// Marking the first two levels of episode 0 completed and adding 150 coins, then
		// restarting MAIN, puts the tutorial at level2Completed.
		Data.setLevelCompleted(0, 0);
		Data.setLevelCompleted(0, 1);
		Data.AdjustTotalCoins(150, true);
		Start("MAIN");
		Assert.Equal(TutorialIntroState.level2Completed, Data.getTutorialIntroState());
		Do("wait 4");
		Assert.Equal("[Tutorial_Arrow]", Shown("MainMenu/episodePanel/tutorialArrowLevel3"));

		// Tapping the third map marker, which is level 3, shows the laser-required hint and moves
		// the state to level3NoticeViewed.
		Do("tap " + MapTests.Markers + "[2]");
		Assert.Equal("\"Hold it! You need the laser for this level. Buy it in the garage first.\"", Shown("MainMenu/powerUpRequiredPanel/powerUpRequiredText"));
		Assert.Equal(TutorialIntroState.level3NoticeViewed, Data.getTutorialIntroState());
		Do("wait 1");
		Assert.Equal("[Tutorial_Arrow]", Shown("MainMenu/episodePanel/tutorialArrowGarage"));

		Do("tap Store");
		Assert.Null(Shown("MainMenu/powerUpRequiredPanel/powerUpRequiredText"));
		// At this step, the garage's right-hand button is not found in the scene at all.
		Assert.Null(Scenes.Find("MainMenu/storePanel/garageButtonRight"));
		const string Rows = "MainMenu/storePanel/storePanelPickupsParent/PowerUpRow(Clone)";
		Assert.Equal("\"Laser\"", Shown(Rows + "[1]/pickupTitleText"));
		// Only the laser row, index 1, offers a buy button. Rows 0 and 2 show none.
		Assert.Null(Shown(Rows + "[0]/buyButton"));
		Assert.Null(Shown(Rows + "[2]/buyButton"));
		Do("tap " + Rows + "[1]/buyButton");
		Assert.Equal(TutorialIntroState.garageLaserBought, Data.getTutorialIntroState());
		Assert.Equal(1, Data.GetPowerUpLevel(0, (int)PowerUpTypes.Laser));
		// The laser's first level costs 100 coins, taking the balance from 150 to 50.
		Assert.Equal(50, Data.GetTotalCoins(true));
		Do("wait 1");
		Assert.Equal("[Tutorial_Arrow]", Shown("MainMenu/bottomBarPanel/tutorialArrowBottomBar"));

		Do("tap OpenEpisodes");
		Do("tap " + MapTests.Markers + "[2]");
		Do("wait 5.1");
		// Tapping the marker again now starts level 3, and the scene has switched within 5.1
		// seconds.
		Assert.Equal("level_E1_L3", UnityEngine.EngineHost.CurrentScene);
	}

	[Theory]
	[InlineData(TutorialIntroState.welcomeShown, "tutorialArrowLevel1", false)]
	[InlineData(TutorialIntroState.level1Completed, "tutorialArrowLevel2", false)]
	[InlineData(TutorialIntroState.level3NoticeViewed, "tutorialArrowGarage", true)]
	[InlineData(TutorialIntroState.tutorialDone, null, true)]
	public void EachStepBlinksItsArrowAndGatesTheGarage(TutorialIntroState step, string arrow, bool garageOpens)
	{
		// StartAt sets the step and restarts MAIN, so the menu is drawn as for a player already at
		// that step.
		StartAt(step);
		Do("wait 4");
		foreach (string a in new[] { "tutorialArrowLevel1", "tutorialArrowLevel2", "tutorialArrowLevel3", "tutorialArrowGarage" })
		{
			// Only the step's own arrow shows. At tutorialDone, none of the four arrows shows.
			Assert.Equal(a == arrow ? "[Tutorial_Arrow]" : null, Shown("MainMenu/episodePanel/" + a));
		}
		Do("tap Store");
		// The store title showing is taken to mean the garage opened. At welcomeShown and
		// level1Completed, it stays shut.
		Assert.Equal(garageOpens, Shown("MainMenu/storePanel/storeTitleText") != null);
	}
}

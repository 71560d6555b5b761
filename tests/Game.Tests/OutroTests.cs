// The level's end: the success cut-scene and counted-up panels with the rewards, the crash
// outro, the endless high score, and back to MAIN.
using InfiniteRunner.Game;
using Xunit;

public class OutroTests : LevelSession
{
	[Fact]
	public void ReachingTheGoalCountsUpTheRunBanksTheRewardAndUnlocksTheNextLevel()
	{
		Level("level_E1_L1");
		Ride();
		// After one coin, 31 seconds of riding reach the level's end, and the success cut-scene
		// replaces the run's rider model with its own.
		Hit(Next("Coin(Clone)"));
		Do("wait 31");
		Assert.Equal("<model at (0.0, 0.0, 0.0)>", Shown("OutroSuccess/biker1Object/Modo(Clone)"));
		Assert.NotNull(Shown("OutroSuccess/playerObject/Throttle(Clone)"));
		Assert.Null(Shown("Throttle(Clone)"));
		Do("wait 7");
		Assert.Equal("\"LEVEL SUCCESS\"", Shown("IntroManager/successFailImage"));
		// The panel shows 500 points and 1 coin, and the 50-coin reward is banked, so the total is
		// 1 + 50 = 51.
		Assert.Equal("\"500\"", Shown("IntroManager/panelScoreText"));
		Assert.Equal("\"1\"", Shown("IntroManager/panelCoinsText"));
		Assert.Equal("[LevelSuccess_tab_Bonus_Coins]", Shown("IntroManager/panelRewardBackground"));
		Assert.Equal("\"50\"", Shown("IntroManager/panelRewardCostText"));
		DataManager data = DataManager.instance;
		Assert.Equal(51, data.GetTotalCoins(true));
		Assert.Equal(500, data.GetHighScore(0));
		Assert.True(data.isLevelCompleted(0, 0));
		// Only the next level unlocks: level 1 of episode 0, not level 2.
		Assert.True(data.isLevelUnlocked(0, 1));
		Assert.False(data.isLevelUnlocked(0, 2));
		Do("tap nextButtonObject");
		Assert.NotNull(Scenes.Find("MainMenu"));
	}

	[Theory]
	[InlineData(false, 2)]
	[InlineData(true, 4)]
	public void ACrashBanksTheRunsCoinsOnceDoubledWithTheDoubler(bool doubler, int banked)
	{
		// The setup sets the doubler before the level's second start; two coins show 2 on the
		// panel and bank 2, or 4 with the doubler.
		Level("level_E1_L2", 1, d => BMFMIAPStoreAssets.COIN_DOUBLER.Give(doubler ? 1 : 0));
		Ride();
		Hit(Next("Coin(Clone)"));
		Hit(Next("Coin(Clone)"));
		Crash();
		Do("tap EndGameFromRevive");
		Do("wait 6");
		Assert.Equal("\"LEVEL FAILED\"", Shown("IntroManager/successFailImage"));
		Assert.Equal("\"2\"", Shown("IntroManager/panelCoinsText"));
		Assert.Null(Shown("IntroManager/panelScoreText"));
		Assert.Equal(banked, DataManager.instance.GetTotalCoins(true));
		// The crash outro still stores the run's score as the high score, but it hides the score
		// panel and leaves the level not completed.
		Assert.Equal(DataManager.instance.GetScore(), DataManager.instance.GetHighScore(0));
		Assert.False(DataManager.instance.isLevelCompleted(0, 0));
	}

	[Fact]
	public void TheFailuresPowerUpSuggestionLeadsToTheGarage()
	{
		// setCurrentLevel(5) matches the level_E1_L6 scene, whose failure shows the power-up
		// suggestion.
		Level("level_E1_L6", 1, d => d.setCurrentLevel(5));
		Ride();
		Crash();
		Do("tap EndGameFromRevive");
		Do("wait 7");
		Assert.Equal("[Outro_Suggestion]", Shown("IntroManager/failureSuggestionBackground"));
		Assert.Equal("[Outro_Charlie]", Shown("IntroManager/failureCharlieImage"));
		// Tapping the suggestion returns to MAIN with the garage open on Throttle.
		Do("tap IntroManager/failureSuggestionBackground");
		Assert.Equal("MAIN", UnityEngine.EngineHost.CurrentScene);
		Assert.Equal("\"Throttle\"", Shown("MainMenu/storePanel/storeTitleText"));
	}

	[Fact]
	public void AnEndlessRunShowsANewHighScoreOnlyWhenItBeatsTheLast()
	{
		// The first endless run sets the high score and shows the banner.
		Level("level_endless_E1");
		Do("wait 6");
		Crash();
		Do("tap EndGameFromRevive");
		Do("wait 4");
		Assert.Equal("\"NEW HIGHSCORE\"", Shown("IntroManager/successFailImage"));
		int best = DataManager.instance.GetScore();
		Assert.Equal(best.ToString(), Shown("IntroManager/panelScoreText").Trim('"'));
		Assert.Equal(best, DataManager.instance.GetHighScore(0));

		// The second run crashes sooner (4.5 s against 6 s), so it scores less, shows no banner,
		// and leaves the best score unchanged.
		Level("level_endless_E1");
		Do("wait 4.5");
		Crash();
		Do("tap EndGameFromRevive");
		Do("wait 4");
		Assert.Null(Shown("IntroManager/successFailImage"));
		Assert.Equal(best, DataManager.instance.GetHighScore(0));
	}
}

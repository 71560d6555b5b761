// Job 17: the run: countdown, score, coins, speed, the goal dialog, tutorial prompts, power-ups on the HUD.
using InfiniteRunner.Game;
using Xunit;

public class RunTests : LevelSession
{
	[Fact]
	public void TheRunScoresDistanceAndCoinsAndTellsTheGoal()
	{
		Level("level_E1_L2", 1, d => d.setCurrentLevel(1));
		Do("wait 0.3");
		Assert.Null(Shown("HUD/inGameLeftPanel/riderImage"));
		Ride();
		Assert.Equal("[HUD_Throttle]", Shown("HUD/inGameLeftPanel/riderImage"));
		Assert.Equal("\"15\"", Shown("HUD/inGameRightPanel/speedText"));
		int score = Number("HUD/inGameTopPanel/inGameScore");
		Hit(Next("Coin(Clone)"));
		Hit(Next("Coin(Clone)"));
		Assert.Equal("\"2\"", Shown("HUD/inGameTopPanel/inGameCoins"));
		Assert.Equal("\"0\"", Shown("HUD/inGameTopPanel/inGameSecondaryCoins"));
		Assert.Null(Shown("HUD/inGameAimPanel/inGameAimText"));
		Do("wait 9");
		Assert.True(Number("HUD/inGameTopPanel/inGameScore") > score + 100);
		Assert.Equal("\"Collect 50 coins!\"", Shown("HUD/inGameAimPanel/inGameAimText"));
		Do("wait 3");
		Assert.Null(Shown("HUD/inGameAimPanel/inGameAimText"));
	}

	[Fact]
	public void ATutorialPromptWaitsForTheMoveItShows()
	{
		Level("level_E1_L1");
		Ride();
		Hit(Next("TutorialswipeLeft(Clone)"));
		Assert.Equal("[Tutorial_SwipeLeft]", Shown("HUD/tutorialPanel/tutorialPanelArrowsLeft"));
		Do("send Throttle(Clone) MoveRight");
		Assert.NotNull(Shown("HUD/tutorialPanel/tutorialPanelArrowsLeft"));
		Do("send Throttle(Clone) MoveLeft");
		Assert.Null(Shown("HUD/tutorialPanel/tutorialPanelArrowsLeft"));
	}

	[Fact]
	public void ALaserPowerUpShowsItsShotsOnTheHud()
	{
		Level("level_E1_L3", 3, d => { d.setCurrentLevel(2); d.UpgradePowerUp(0, (int)PowerUpTypes.Laser); });
		Ride();
		Do("send Throttle(Clone) Attack");
		Assert.Null(Shown("PlayerLaser(Clone)"));
		Hit(Next("PowerUpLaser(Clone)"));
		Assert.Equal("[HUD_Laser]", Shown("HUD/inGameLeftPanel/inGameActivePowerUp"));
		Assert.Equal("\"x3\"", Shown("HUD/inGameLeftPanel/inGameActivePowerUpAmount"));
		Assert.Null(Shown("HUD/inGameTopPanel/inGameScore"));
		Do("send Throttle(Clone) Attack");
		Assert.Equal("\"x2\"", Shown("HUD/inGameLeftPanel/inGameActivePowerUpAmount"));
		Assert.NotNull(Shown("PlayerLaser(Clone)"));
	}
}

// The run: countdown, score, coins, speed, the goal dialog, the rider's swipes and taps with the
// tutorial's prompts, power-ups on the HUD.
using InfiniteRunner.Game;
using InfiniteRunner.Player;
using Xunit;

public class RunTests : LevelSession
{
	[Fact]
	public void TheRunScoresDistanceAndCoinsAndTellsTheGoal()
	{
		// setCurrentLevel(1) in the setup matches level_E1_L2, and seed 4 places two coins and a
		// THC pickup ahead.
		Level("level_E1_L2", 4, d => d.setCurrentLevel(1));
		Do("wait 0.3");
		// The rider portrait shows only once the countdown is over.
		Assert.Null(Shown("HUD/inGameLeftPanel/riderImage"));
		Ride();
		Assert.Equal("[HUD_Throttle]", Shown("HUD/inGameLeftPanel/riderImage"));
		Assert.Equal("\"15\"", Shown("HUD/inGameRightPanel/speedText"));
		int score = Number("HUD/inGameTopPanel/inGameScore");
		Hit(Next("Coin(Clone)"));
		Hit(Next("Coin(Clone)"));
		// Coins and THC are counted apart: two coins leave the THC counter at 0, and the THC
		// pickup raises it to 1.
		Assert.Equal("\"0\"", Shown("HUD/inGameTopPanel/inGameSecondaryCoins"));
		Hit(Next("THC(Clone)"));
		Assert.Equal("\"2\"", Shown("HUD/inGameTopPanel/inGameCoins"));
		Assert.Equal("\"1\"", Shown("HUD/inGameTopPanel/inGameSecondaryCoins"));
		Assert.Null(Shown("HUD/inGameAimPanel/inGameAimText"));
		// The goal text is absent at first, shows after nine seconds and is gone three seconds
		// later, by which time the score has gained more than 100.
		Do("wait 9");
		Assert.True(Number("HUD/inGameTopPanel/inGameScore") > score + 100);
		Assert.Equal("\"Collect 50 coins!\"", Shown("HUD/inGameAimPanel/inGameAimText"));
		Do("wait 3");
		Assert.Null(Shown("HUD/inGameAimPanel/inGameAimText"));
	}

	[Fact]
	public void TheRiderSwipesAndTapsAsTheTutorialsPromptsAsk()
	{
		const string Arrows = "HUD/tutorialPanel/tutorialPanelArrows";
		Level("level_E1_L1");
		Ride();
		Hit(Next("TutorialswipeLeft(Clone)"));
		Assert.Equal("[Tutorial_SwipeLeft]", Shown(Arrows + "Left"));
		// The prompt waits for the swipe it asks for: right leaves it up, and after two left
		// swipes it is gone and the rider settles at x -4.6, to one decimal.
		Do("swipe right");
		Assert.NotNull(Shown(Arrows + "Left"));
		Do("swipe left");
		Do("swipe left");
		Assert.Null(Shown(Arrows + "Left"));
		Do("wait 0.5");
		Assert.Equal(-4.6f, PlayerController.instance.transform.position.x, 1);

		Do("wait 4");
		Hit(Next("TutorialswipeUp(Clone)"));
		Do("swipe up");
		Assert.Null(Shown(Arrows + "Up"));
		// The jump lifts the rider above y 0.
		Assert.True(PlayerController.instance.transform.position.y > 0f);
		// No slide in the air: the prompt waits for one on the ground.
		Hit(Next("TutorialswipeDown(Clone)"));
		Do("swipe down");
		Assert.NotNull(Shown(Arrows + "Down"));
		Do("wait 1");
		Do("swipe down");
		Assert.Null(Shown(Arrows + "Down"));

		Do("wait 4");
		Hit(Next("Tutorialattack(Clone)"));
		Do("wait 5");
		// The shooting prompt shows five seconds after its trigger, and a tap clears it without
		// moving the rider sideways.
		Assert.Equal("[Tutorial_Tap]", Shown("HUD/tutorialPanel/tutorialShootPanel/tutorialShootTap"));
		Do("tap");
		Assert.Null(Shown("HUD/tutorialPanel/tutorialShootPanel/tutorialShootTap"));
		Assert.Equal(-4.6f, PlayerController.instance.transform.position.x, 1);
	}

	[Fact]
	public void ALaserPowerUpShowsItsShotsOnTheHud()
	{
		const string PowerUp = "HUD/inGameLeftPanel/inGameActivePowerUp";
		// The laser is upgraded once for rider 0 before the second start, and the level's pickup
		// gives 3 shots.
		Level("level_E1_L3", 3, d => { d.setCurrentLevel(2); d.UpgradePowerUp(0, (int)PowerUpTypes.Laser); });
		Ride();
		Do("tap");
		// A tap without the power-up fires nothing.
		Assert.Null(Shown("PlayerLaser(Clone)"));
		Hit(Next("PowerUpLaser(Clone)"));
		Assert.Equal("[HUD_Laser]", Shown(PowerUp));
		Assert.Equal("\"x3\"", Shown(PowerUp + "/inGameActivePowerUpAmount"));
		// The HUD's score is not shown while the power-up is.
		Assert.Null(Shown("HUD/inGameTopPanel/inGameScore"));
		Do("tap");
		// Each tap spends one shot (3 to 2) and fires a laser, and after the last shot the icon
		// and count go.
		Assert.Equal("\"x2\"", Shown(PowerUp + "/inGameActivePowerUpAmount"));
		Assert.NotNull(Shown("PlayerLaser(Clone)"));
		Do("tap");
		Do("tap");
		Assert.Null(Shown(PowerUp));
		Assert.Null(Shown(PowerUp + "/inGameActivePowerUpAmount"));
	}
}

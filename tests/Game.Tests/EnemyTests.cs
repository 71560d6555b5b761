// Enemies and obstacles: goons, the boss, the digger, the death, jump and coin-magnet
// triggers, cones, bullets and the shield.
using InfiniteRunner.Game;
using InfiniteRunner.Player;
using Xunit;

/// <summary>
/// Each test loads a level by name through Level, with an optional action on the data, and starts
/// riding. It then drives the scene by object path: Next gives the path of a named object, which
/// Hit, the Do commands (taps, waits, sent OnTriggerEnter messages) and Shown all take.
/// </summary>
public class EnemyTests : LevelSession
{
	[Theory]
	[InlineData("Wall(Clone)", "", true)]
	[InlineData("Pit(Clone)", "", true)]
	[InlineData("Barrier(Clone)", "/Hit", true)]
	[InlineData("Cone(Clone)", "", false)]
	[InlineData("Bend(Clone)", "", false)]
	public void WhatTheRiderRunsInto(string obstacle, string part, bool dies)
	{
		Level("level_E1_L5", 17);
		Ride();
		// Next's path plus part targets a child, so the barrier is struck at its Hit child while
		// the other obstacles are struck whole.
		Hit(Next(obstacle, true) + part);
		Do("wait 0.6");
		// The Revive pop-up's character text stands for the rider's death, and a death also ends
		// the running game.
		Assert.Equal(dies, Shown("Revive/characterText") != null);
		Assert.Equal(!dies, GameManager.instance.IsRunning);
	}

	[Fact]
	public void AGoonShotByTheLaserFliesOffAndCountsForTheGoal()
	{
		Level("level_E1_L3", 3, d => { d.setCurrentLevel(2); d.UpgradePowerUp(0, (int)PowerUpTypes.Laser); });
		Ride();
		Hit(Next("PowerUpLaser(Clone)"));
		string goon = Next("Goon(Clone)");
		Do("tap");
		// The tap fires the PlayerLaser, and its hit is delivered by sending OnTriggerEnter with
		// the goon's path as the other object.
		Do("send PlayerLaser(Clone) OnTriggerEnter " + goon);
		Assert.Null(Shown("PlayerLaser(Clone)"));
		Assert.NotNull(Shown("Explosion(Clone)"));
		// By 1.5 s the goon is gone and counted toward the level's five-goon aim. The explosion
		// outlasts the goon but is gone 0.6 s later.
		Do("wait 1.5");
		Assert.Null(Shown(goon));
		Assert.Equal("\"1/5 Goons\"", Shown("HUD/inGameAimPanel/inGameAimText"));
		Assert.Equal(1, GameManager.instance.getLevelProgressCount());
		Do("wait 0.6");
		Assert.Null(Shown("Explosion(Clone)"));
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void AGoonShootsWhenNearAndItsShotKillsUnlessTheShieldTakesIt(bool shield)
	{
		Level("level_E1_L6", 4, d => { d.setCurrentLevel(5); d.UpgradePowerUp(0, (int)PowerUpTypes.Shield); });
		Ride();
		if (shield) Hit(Next("PowerUpShield(Clone)"));
		Do("wait 3");
		string shot = Next("Laser(Clone)", true);
		Hit(shot);
		Do("wait 0.6");
		Assert.Equal(shield, GameManager.instance.IsRunning);
		Assert.Null(Shown(shot));
		Assert.Equal(shield ? "[HUD_Shield]" : null, Shown("HUD/inGameLeftPanel/inGameActivePowerUp"));
		Assert.Equal(!shield, Shown("Revive/characterText") != null);
	}

	[Fact]
	public void TheBossFallsToThreeShotsAndWinsTheBossLevelsRewards()
	{
		Level("level_E1_L12", 1, d => { d.setCurrentLevel(11); d.UpgradePowerUp(0, (int)PowerUpTypes.Laser); });
		Ride();
		Hit(Next("PowerUpLaser(Clone)"));
		for (int i = 0; i < 3; i++)
		{
			// Checked before each shot, the count stays 0 through the first two hits. After the
			// third hit, the 25 s wait reaches the success screen and its rewards.
			Assert.Equal(0, GameManager.instance.getLevelProgressCount());
			Do("tap");
			Do("send PlayerLaser(Clone) OnTriggerEnter Boss(Clone)");
		}
		Do("wait 25");
		Assert.Equal("\"LEVEL SUCCESS\"", Shown("IntroManager/successFailImage"));
		Assert.Equal("[LevelSuccess_tab_UnlockGalleryItem]", Shown("IntroManager/panelRewardBackground"));
		DataManager data = DataManager.instance;
		Assert.Equal(500, data.GetTotalCoins(true));
		Assert.Equal(5, data.GetTotalCoins(false));
		Assert.True(data.isGalleryItemUnlocked(4));
		Assert.True(data.isEpisodeUnlocked(1));
	}

	[Fact]
	public void TheDiggerKeepsAheadAndItsArmFallsToItsFifthShot()
	{
		Level("level_E1_L12", 10, d => { d.setCurrentLevel(11); d.UpgradePowerUp(0, (int)PowerUpTypes.Laser); d.UpgradePowerUp(0, (int)PowerUpTypes.Laser); d.UpgradePowerUp(0, (int)PowerUpTypes.Laser); });
		Ride();
		Hit(Next("PowerUpLaser(Clone)"));
		// It walks ahead of the rider once he comes near.
		Do("wait 8");
		// It moves on from platform to platform, so its path is read anew.
		string Digger() => Next("Digger(Clone)", true);
		// The digger must be 10 to 40 units ahead of the rider along z after the 8 s wait.
		Assert.InRange(Scenes.Find(Digger()).transform.position.z - PlayerController.instance.transform.position.z, 10f, 40f);
		Assert.Equal(0, GameManager.instance.getLevelProgressCount());
		for (int i = 0; i < 5; i++)
		{
			Assert.NotNull(Shown(Digger() + "/middleArm"));
			Do("tap");
			Do("send PlayerLaser(Clone) OnTriggerEnter " + Digger() + "/middleArm/Claw");
		}
		// Five shots at the middle arm's claw remove that arm only, and the left arm still kills a
		// rider who touches its claw.
		Assert.Null(Shown(Digger() + "/middleArm"));
		Assert.NotNull(Shown(Digger() + "/leftArm"));
		Hit(Digger() + "/leftArm/Claw");
		Do("wait 0.6");
		Assert.NotNull(Shown("Revive/characterText"));
	}

	[Fact]
	public void TheCoinMagnetCollectsTheCoinsItReachesWhileItRuns()
	{
		Level("level_E1_L5", 4, d => { d.setCurrentLevel(4); d.UpgradePowerUp(0, (int)PowerUpTypes.CoinMagnet); });
		Ride();
		Assert.Null(Scenes.Find("Throttle(Clone)/CoinMagnet"));
		Hit(Next("PowerUpCoinMagnet(Clone)"));
		Do("send Throttle(Clone)/CoinMagnet OnTriggerEnter " + Next("Coin(Clone)"));
		Assert.Equal("\"1\"", Shown("HUD/inGameTopPanel/inGameCoins"));
		// The magnet child exists only between the pickup and the magnet's end, and is gone again
		// 8.1 s later.
		Do("wait 8.1");
		Assert.Null(Scenes.Find("Throttle(Clone)/CoinMagnet"));
	}
}

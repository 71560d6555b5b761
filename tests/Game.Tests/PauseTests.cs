// Pause, resume, restart and exit through their pop-ups.
using InfiniteRunner.Game;
using Xunit;

public class PauseTests : LevelSession
{
	[Fact]
	public void PauseHoldsTheRunAndItsCarsAndShowsTheGoalUntilResumed()
	{
		// Seed 4 sets the track's random layout, and the nearest car ahead is then followed by its
		// path.
		Level("level_E1_L1", 4);
		string car = Next("Car(Clone)");
		float laid = CarZ(car);
		Do("wait 0.5");
		Do("tap skipButtonObject");
		// Cars hold still through the countdown: 3 s after the skip the car is unmoved, and by 4.3
		// s it has moved toward lower z.
		Do("wait 3");
		Assert.Equal(laid, CarZ(car));
		Do("wait 1.3");
		Assert.True(CarZ(car) < laid);

		Do("wait 9");
		Do("tap Pause");
		Assert.Equal("[Resume]", Shown("HUD/pausePanel/Resume"));
		Assert.Null(Shown("HUD/pauseButton/Pause"));
		Assert.Equal("\"Ride 500 metres without crashing!\"", Shown("HUD/pausePanel/pauseAimText"));
		int score = Number("HUD/inGameTopPanel/inGameScore");
		car = Next("Car(Clone)");
		float held = CarZ(car);
		// While the game is paused, neither the score nor the car changes for two seconds.
		Do("wait 2");
		Assert.Equal(score, Number("HUD/inGameTopPanel/inGameScore"));
		Assert.Equal(held, CarZ(car));

		Do("tap Resume");
		// After Resume, both the score and the car move again within 1.2 s.
		Do("wait 1.2");
		Assert.Null(Shown("HUD/pausePanel/pauseAimText"));
		Assert.Equal("[Pause]", Shown("HUD/pauseButton/Pause"));
		Assert.True(Number("HUD/inGameTopPanel/inGameScore") > score);
		Assert.True(CarZ(car) < held);
	}

	[Fact]
	public void RestartAsksThenStartsTheLevelAgainWithoutTheOldRunsPromptOrFigures()
	{
		Level("level_E1_L1");
		Ride();
		Hit(Next("Coin(Clone)"));
		// The swipe prompt is raised so the restart can be seen clearing it.
		Hit(Next("TutorialswipeLeft(Clone)"));
		Assert.NotNull(Shown("HUD/tutorialPanel/tutorialPanelArrowsLeft"));
		Do("tap Pause");
		Do("tap Restart");
		Assert.Equal("\"" + Text("popup.restartTitle") + "\"", Shown("PopUp/title"));
		Do("tap PopUp/leftButton");
		Assert.Null(Shown("PopUp/title"));
		// Confirming with the left button restarts the countdown at 3, with the score and coins
		// back at 0.
		Assert.Equal("\"3\"", Shown("HUD/countDownText"));
		Assert.Null(Shown("HUD/tutorialPanel/tutorialPanelArrowsLeft"));
		Assert.Equal("\"0\"", Shown("HUD/inGameTopPanel/inGameScore"));
		Assert.Equal("\"0\"", Shown("HUD/inGameTopPanel/inGameCoins"));
		Do("wait 4.3");
		Assert.Null(Shown("HUD/pausePanel/Resume"));
		Assert.True(Number("HUD/inGameTopPanel/inGameScore") > 0);
	}

	[Fact]
	public void ExitAsksThenEndsTheRunWithItsCoinsAndTHC()
	{
		// Seed 4 places a coin and a THC pickup ahead of the rider.
		Level("level_E1_L1", 4);
		Ride();
		Hit(Next("Coin(Clone)"));
		Hit(Next("THC(Clone)"));
		Do("tap Pause");
		Do("tap EndGame");
		Assert.Equal("\"" + Text("popup.exitTitle") + "\"", Shown("PopUp/title"));
		// The right button cancels the exit pop-up, and the run carries on.
		Do("tap PopUp/rightButton");
		Do("wait 1.2");
		Assert.Null(Shown("PopUp/title"));
		Assert.True(GameManager.instance.IsRunning);

		Do("tap Pause");
		Do("tap EndGame");
		Do("tap PopUp/leftButton");
		Do("wait 3");
		Assert.Equal("\"LEVEL FAILED\"", Shown("IntroManager/successFailImage"));
		Assert.Equal("\"1\"", Shown("IntroManager/panelCoinsText"));
		// Exiting banks the run's 1 coin (true) and 1 THC (false).
		Assert.Equal(1, DataManager.instance.GetTotalCoins(true));
		Assert.Equal(1, DataManager.instance.GetTotalCoins(false));
		Do("wait 2");
		Do("tap nextButtonObject");
		Assert.NotNull(Scenes.Find("MainMenu"));
	}

	/// <summary>
	/// A car's z falls as it comes toward the rider.
	/// </summary>
	static float CarZ(string path)
	{
		return Scenes.Find(path).transform.position.z;
	}

	/// <summary>
	/// Pop-up titles are compared with the localized text for the key, whatever the language.
	/// </summary>
	static string Text(string key)
	{
		return SmartLocalization.LanguageManager.Instance.GetTextValue(key);
	}
}

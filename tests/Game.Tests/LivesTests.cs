// Lives on the main menu: the count, the countdown to the next life, one life back every five minutes.
using System;
using Xunit;

public class LivesTests : Session
{
	[Fact]
	public void LivesCountDownAndComeBackOneEveryFiveMinutes()
	{
		DateTime now = new DateTime(2030, 1, 1, 12, 0, 0, DateTimeKind.Utc);
		InfiniteRunner.Game.DataManager.now = () => now;
		Start("MAIN");
		Do("tap PopUp/singleButton");
		Assert.Equal("\"5\"", Shown("MainMenu/liveText"));
		Assert.Null(Shown("MainMenu/lifeTimeText"));

		Data.AdjustLives(-2);
		now = now.AddSeconds(75);
		Do("wait 0.1");
		Assert.Equal("\"3\"", Shown("MainMenu/liveText"));
		Assert.Equal("\"03:45\"", Shown("MainMenu/lifeTimeText"));

		now = now.AddMinutes(5);
		Do("wait 0.1");
		Assert.Equal("\"4\"", Shown("MainMenu/liveText"));
		Assert.Equal("\"03:45\"", Shown("MainMenu/lifeTimeText"));

		now = now.AddMinutes(60);
		Start("MAIN");
		Assert.Equal("\"5\"", Shown("MainMenu/liveText"));
		Assert.Null(Shown("MainMenu/lifeTimeText"));
		Assert.Equal(5, Data.GetLives());
	}
}

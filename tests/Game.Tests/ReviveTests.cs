// Death and revive: the offer with its countdown, a free or paid revive, or the end of the run.
using InfiniteRunner.Game;
using Soomla.Store;
using Xunit;

public class ReviveTests : LevelSession
{
	[Fact]
	public void ADeathOffersAReviveThatCountsDownToTheCrashOutro()
	{
		Level("level_E1_L2");
		Ride();
		Crash();
		// The first of three revives costs 1 THC, and its countdown starts at 3.
		Assert.Equal("\"Revive 1 of 3\"", Shown("Revive/characterText"));
		Assert.Equal("\"1 x \"", Shown("Revive/costText"));
		Assert.Equal("\"3\"", Shown("Revive/countDownText"));
		Assert.Null(Shown("HUD/pauseButton/Pause"));
		// The score is taken at the crash, and the failed outro after the countdown shows the run
		// earned nothing while it waited.
		int score = DataManager.instance.GetScore();
		Do("wait 1.1");
		Assert.Equal("\"2\"", Shown("Revive/countDownText"));
		Do("wait 3");
		Assert.Null(Shown("Revive/characterText"));
		Assert.Equal("\"LEVEL FAILED\"", Shown("IntroManager/successFailImage"));
		Assert.Equal(score, DataManager.instance.GetScore());
	}

	[Fact]
	public void WithoutTHCTheReviveOpensTheTHCStoreWhoseBuyRevives()
	{
		Level("level_E1_L2");
		Ride();
		Crash();
		// With no THC, the revive button opens the THC store, and the countdown holds at 3 while
		// the store is open.
		Do("tap Revive/singleButton");
		Assert.Equal("\"4 THC\"", Shown("IAPStore/storeItemsParent/StoreItem(Clone)[0]/itemTitleText"));
		Do("wait 2");
		Assert.Equal("\"3\"", Shown("Revive/countDownText"));
		// Closed, the store hands back to the countdown; the revive opens it again.
		Do("tap IAPStore/closeButton");
		Do("wait 1.1");
		Assert.Equal("\"2\"", Shown("Revive/countDownText"));
		Do("tap Revive/singleButton");

		// The next market purchase is paid: the 4 THC bought pays the revive's 1 THC, leaving 3,
		// and the run goes on.
		SoomlaStore.TestPayNextMarketPurchase = true;
		Do("tap IAPStore/storeItemsParent/StoreItem(Clone)[0]/buyButton");
		Assert.Null(Shown("IAPStore/storeItemsParent/StoreItem(Clone)[0]/itemTitleText"));
		Assert.Null(Shown("Revive/characterText"));
		Assert.Equal(3, DataManager.instance.GetTotalCoins(false));
		int score = DataManager.instance.GetScore();
		Do("wait 1");
		Assert.True(DataManager.instance.GetScore() > score);
	}

	[Fact]
	public void TheThirdReviveIsTheLastAndEachCostsDouble()
	{
		// 7 THC pays the three revives exactly: 1 + 2 + 4 = 7, leaving 0.
		Level("level_E1_L2", 1, d => d.AdjustTotalCoins(7, false));
		Ride();
		// The cost doubles from 1 to 2 to 4, and the loop stops at 8, after three revives.
		for (int cost = 1; cost <= 4; cost *= 2)
		{
			Crash();
			Assert.Equal("\"" + cost + " x \"", Shown("Revive/costText"));
			Do("tap Revive/singleButton");
			Assert.Null(Shown("Revive/costText"));
			Assert.True(GameManager.instance.IsRunning);
		}
		Assert.Equal(0, DataManager.instance.GetTotalCoins(false));
		// A fourth crash offers no revive, and the failed outro follows within two seconds.
		Crash();
		Assert.Null(Shown("Revive/costText"));
		Do("wait 2");
		Assert.Equal("\"LEVEL FAILED\"", Shown("IntroManager/successFailImage"));
	}

	[Fact]
	public void TheTutorialRevivesForFree()
	{
		// Level 1 revives for free, so the THC balance stays at 0.
		Level("level_E1_L1");
		Ride();
		Crash();
		Assert.Equal("\"Free Revive\"", Shown("Revive/characterText"));
		Assert.Null(Shown("Revive/costText"));
		Do("tap Revive/singleButton");
		Assert.Null(Shown("Revive/characterText"));
		Assert.True(GameManager.instance.IsRunning);
		Assert.Equal(0, DataManager.instance.GetTotalCoins(false));
	}
}

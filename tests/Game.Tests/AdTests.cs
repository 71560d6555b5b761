// Interstitials on coming back to the main menu: paced by the player's segment and progression,
// every tenth one a no-ads offer; once no-ads is owned, none.
using Soomla.Store;
using Xunit;

/// <summary>
/// Each test sets the ad counters, spend or completed levels through Data, then calls Start("MAIN")
/// again to stand for a return to the main menu. It then reads the counters and the shown pop-up to
/// see whether an interstitial came.
/// </summary>
public class AdTests : Session
{
	[Fact]
	public void EveryTenthInterstitialOffersNoAdsAndOwningItStopsThem()
	{
		Start("MAIN");
		Do("tap PopUp/singleButton");
		Data.setNumberOfAdsShown(9);
		Data.setGamesWithoutAd(2);
		Start("MAIN");
		Assert.Equal("\"No More Ads\"", Shown("AdvertisementPopUp/panelParent/titleText"));
		Assert.Equal(10, Data.getNumberOfAdsShown());

		SoomlaStore.TestPayNextMarketPurchase = true;
		Do("tap buttonRight");
		Assert.Null(Shown("AdvertisementPopUp/panelParent/titleText"));
		Assert.True(Data.HasAdsDisabled());
		Data.setGamesWithoutAd(2);
		Start("MAIN");
		Assert.Equal(2, Data.getGamesWithoutAd());
		Assert.Equal(10, Data.getNumberOfAdsShown());
	}

	[Theory]
	[InlineData(0f, 0, 3)]
	[InlineData(0f, 4, 2)]
	[InlineData(5f, 4, 3)]
	[InlineData(5f, 12, 2)]
	[InlineData(20f, 4, 4)]
	[InlineData(60f, 0, 6)]
	public void InterstitialsArePacedBySegmentAndProgression(float spend, int completedLevels, int gamesPerAd)
	{
		Start("MAIN");
		Data.addToSpend(spend);
		for (int i = 0; i < completedLevels; i++) Data.setLevelCompleted(0, i);
		// Starting two games short of the pacing makes the first return only count a game and the
		// second show the ad and reset the count. For example, at 4 games per ad the count goes
		// from 2 to 3, then back to 0.
		Data.setGamesWithoutAd(gamesPerAd - 2);
		Start("MAIN");
		Assert.Equal(0, Data.getNumberOfAdsShown());
		Assert.Equal(gamesPerAd - 1, Data.getGamesWithoutAd());
		Start("MAIN");
		Assert.Equal(1, Data.getNumberOfAdsShown());
		Assert.Equal(0, Data.getGamesWithoutAd());
	}
}

// The IAP store: packs and goods by tab, buying with THC, buying for real money (answered on a
// later frame by the app store stand-in: unpaid unless a test pays), restoring purchases.
using InfiniteRunner.Game;
using Soomla.Store;
using Xunit;

public class StoreTests : Session
{
	/// <summary>
	/// Path of a store row. An index in brackets picks the row, and a suffix picks one of its
	/// parts.
	/// </summary>
	const string Row = "IAPStore/storeItemsParent/StoreItem(Clone)";

	/// <summary>
	/// Starts MAIN, closes the opening popup, adds THC and opens the tab. The false argument
	/// selects THC, as the GetTotalCoins(false) asserts show.
	/// </summary>
	void OpenStore(string tab, int thc)
	{
		Start("MAIN");
		Do("tap PopUp/singleButton");
		Data.AdjustTotalCoins(thc, false);
		Do("tap ShowMenuBar");
		Do("tap " + tab);
	}

	[Fact]
	public void StoreListsByTabAndBuysWithTHC()
	{
		OpenStore("MenuIAPStoreCoins", 12);
		Assert.Equal("\"500 Coins\"", Shown(Row + "[0]/itemTitleText"));
		Assert.Equal("\"2\"", Shown(Row + "[0]/pickupCostText"));
		Assert.Equal("[HeaderMenu_Bar_THCsIcon]", Shown(Row + "[0]/purchaseCurrencyIcon"));
		Do("tap " + Row + "[0]/buyButton");
		// Buying the 500-coin pack for 2 THC takes THC from 12 to 10 and coins from 0 to 500. The
		// data and the menu texts must agree, and no loading panel stays up.
		Assert.Equal(500, Data.GetTotalCoins(true));
		Assert.Equal(10, Data.GetTotalCoins(false));
		Assert.Equal("\"500\"", Shown("MainMenu/coinsText"));
		Assert.Equal("\"10\"", Shown("MainMenu/gemsText"));
		Assert.Null(Shown("MainMenu/buyingLoadingPanel"));

		Do("tap MenuIAPStoreGems");
		// The gems tab lists real-money packs priced in dollars.
		Assert.Equal("\"4 THC\"", Shown(Row + "[0]/itemTitleText"));
		Assert.Equal("\"$0.99\"", Shown(Row + "[0]/pickupCostText"));
		Do("tap MenuIAPStoreOther");
		Assert.Equal("\"No Ads\"", Shown(Row + "[0]/itemTitleText"));
		Assert.Equal("\"4 THC\"", Shown(Row + "[2]/itemTitleText"));
		Assert.Equal("\"5 Lives\"", Shown(Row + "[11]/itemTitleText"));
		// The Other tab holds exactly twelve rows, indices 0 to 11, so row 12 shows nothing.
		Assert.Null(Shown(Row + "[12]/itemTitleText"));
	}

	[Fact]
	public void TooFewTHCBuysNothing()
	{
		OpenStore("MenuIAPStoreCoins", 1);
		Do("tap " + Row + "[0]/buyButton");
		// With 1 THC against a price of 2, a popup appears and neither balance changes.
		Assert.Equal("\"Not Enough THC\"", Shown("PopUp/title"));
		Assert.Equal(0, Data.GetTotalCoins(true));
		Assert.Equal(1, Data.GetTotalCoins(false));
	}

	[Fact]
	public void MarketPurchaseFailsUnlessTheStorePays()
	{
		OpenStore("MenuIAPStoreGems", 0);
		Do("tap " + Row + "[0]/buyButton");
		// Without the pay flag, the market purchase is answered as failed, THC stays at 0 and the
		// user stays a NONPAYER.
		Assert.Equal("\"Purchase Failed\"", Shown("PopUp/title"));
		Assert.Null(Shown("MainMenu/buyingLoadingPanel"));
		Assert.Equal(0, Data.GetTotalCoins(false));
		Assert.Equal(UserSegment.NONPAYER, Data.GetUserSegment());
		// The failure popup is closed before the second purchase is tapped.
		Do("tap PopUp/singleButton");

		// The Session constructor resets this flag for every test, so only this test pays.
		SoomlaStore.TestPayNextMarketPurchase = true;
		Do("tap " + Row + "[0]/buyButton");
		Assert.Null(Shown("PopUp/title"));
		// The paid 4 THC pack also moves the user segment from NONPAYER to MINNOW.
		Assert.Equal("\"4\"", Shown("MainMenu/gemsText"));
		Assert.Equal(UserSegment.MINNOW, Data.GetUserSegment());
	}

	[Fact]
	public void RestoreGivesTheGoodsOfTheAllUpgradesPack()
	{
		OpenStore("MenuIAPStoreOther", 0);
		Do("tap DropDownMenuToggle");
		Do("tap RestorePurchases");
		Assert.Equal("\"Restore Complete\"", Shown("PopUp/title"));
		// With nothing owned, the restore still completes but grants nothing.
		Assert.False(Data.HasAdsDisabled());

		// Once the all-upgrades pack is given, the next restore hands out its goods: ads disabled
		// and one coin doubler.
		BMFMIAPStoreAssets.ALL_UPGRADES_PACK.Give(1);
		Do("tap RestorePurchases");
		Assert.True(Data.HasAdsDisabled());
		Assert.Equal(1, BMFMIAPStoreAssets.COIN_DOUBLER.GetBalance());
		// The tab is tapped again before the No Ads row is checked as owned, with its buy button
		// gone.
		Do("tap MenuIAPStoreOther");
		Assert.Equal("[Button_Owned]", Shown(Row + "[0]/ownedButton"));
		Assert.Null(Shown(Row + "[0]/buyButton"));
	}
}

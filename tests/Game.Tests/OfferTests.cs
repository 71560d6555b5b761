// The offers pop-up: each offer's texts, items and price, and what its two buttons do.
using InfiniteRunner.Game;
using Xunit;

public class OfferTests : Session
{
	const string Offer = "AdvertisementPopUp/panelParent/";

	/// <summary>
	/// Every offer is shown over MAIN after the welcome pop-up is closed, by calling showDialog
	/// directly; the 0.1 s wait comes before its texts are read.
	/// </summary>
	void ShowOffer(AdvertisementTypes type)
	{
		Start("MAIN");
		Do("tap PopUp/singleButton");
		AdvertisementPopUp.instance.showDialog(type);
		Do("wait 0.1");
	}

	/// <summary>
	/// Each row gives the type, its title, the item model under item1Parent and the price on
	/// CostMoney under item3Parent, with null where none is checked; the 50pc and 25pc rows cut the
	/// $1.99 packs to $0.99 and $1.49.
	/// </summary>
	[Theory]
	[InlineData(AdvertisementTypes.OutOfLives, "Out of Lives!", null, null)]
	[InlineData(AdvertisementTypes.NotEnoughCoinsForUpgrade, "Not Enough Coins", null, null)]
	[InlineData(AdvertisementTypes.LifeDiscountPack, "Lives Discount Pack", "5Lives", null)]
	[InlineData(AdvertisementTypes.THCStoryPack, "Story Pack", "12THC1500Coins", "$1.99")]
	[InlineData(AdvertisementTypes.THCRunnerPack, "Runner Pack", "16THC500Coins", "$1.99")]
	[InlineData(AdvertisementTypes.THCStoryPack50pc, "Story Pack", "12THC1500Coins", "$0.99")]
	[InlineData(AdvertisementTypes.THCRunnerPack50pc, "Runner Pack", "16THC500Coins", "$0.99")]
	[InlineData(AdvertisementTypes.THCStoryPack25pc, "Story Pack", "12THC1500Coins", "$1.49")]
	[InlineData(AdvertisementTypes.THCRunnerPack25pc, "Runner Pack", "16THC500Coins", "$1.49")]
	[InlineData(AdvertisementTypes.THCSale, "THC Sale!", "100THC", "$9.99")]
	[InlineData(AdvertisementTypes.THC75pc, "75% Off!", null, null)]
	[InlineData(AdvertisementTypes.LowTHCHighCoin, "Coin Pack", "4THC2000Coins", "$0.99")]
	[InlineData(AdvertisementTypes.BonusTHCPack, "Bonus THC!", "200THC", "$24.99")]
	[InlineData(AdvertisementTypes.BigBonusTHC, "Big Bonus THC!", "250THC5000coins", "$24.99")]
	[InlineData(AdvertisementTypes.AllUpgradesPack, "All Upgrades Pack", "coinDoublerNoAds", "$14.99")]
	[InlineData(AdvertisementTypes.GetModo, "Get Modo!", null, null)]
	[InlineData(AdvertisementTypes.GetVinnie, "Get Vinnie!", null, null)]
	[InlineData(AdvertisementTypes.ChampionsPack, "Champions Pack", "1000THC10000coins", "$99.99")]
	[InlineData(AdvertisementTypes.COINDOUBLER, "Runner Pack", "COINDOUBLER", "$1.99")]
	[InlineData(AdvertisementTypes.ADDONPACK, "No More Ads", "NoAds", "$2.99")]
	public void EachOfferShowsItsTextsItemAndPriceAndClosesOnDecline(AdvertisementTypes type, string title, string item, string price)
	{
		ShowOffer(type);
		Assert.Equal("\"" + title + "\"", Shown(Offer + "titleText"));
		Assert.NotNull(Shown(Offer + "descriptionText"));
		Assert.NotNull(Shown(Offer + "buttonLeft"));
		Assert.NotNull(Shown(Offer + "buttonRight"));
		// Models show as their bracketed name, and the price shows as quoted text followed by the
		// sprite's name.
		if (item != null) Assert.Equal("[" + item + "]", Shown(Offer + "item1Parent/" + item + "(Clone)"));
		if (price != null) Assert.Equal("\"" + price + "\" [CostMoney]", Shown(Offer + "item3Parent/CostMoney(Clone)"));
		// The left button declines every offer and closes the pop-up.
		Do("tap buttonLeft");
		Assert.Null(Shown(Offer + "titleText"));
	}

	[Fact]
	public void LifeDiscountPackRefillsLivesForEightTHC()
	{
		ShowOffer(AdvertisementTypes.LifeDiscountPack);
		Data.AdjustLives(-4);
		// The false flag reads and sets THC rather than coins: lives go down to 1 and 8 THC is
		// given, and buying spends all 8, leaving 0 THC and 5 lives.
		Data.AdjustTotalCoins(8, false);
		Do("tap buttonRight");
		Assert.Null(Shown(Offer + "titleText"));
		Assert.Equal(5, Data.GetLives());
		Assert.Equal(0, Data.GetTotalCoins(false));
	}

	[Fact]
	public void RiderOfferOpensTheGarageOnThatRider()
	{
		ShowOffer(AdvertisementTypes.GetVinnie);
		// Accepting a rider offer opens the garage on that rider, here Vinnie at 10000.
		Do("tap buttonRight");
		Assert.Null(Shown(Offer + "titleText"));
		Assert.Equal("\"Vinnie\"", Shown("MainMenu/storePanel/storeTitleText"));
		Assert.Equal("\"10000\"", Shown("MainMenu/storePanel/storeBuyButton/storeCost"));
	}
}

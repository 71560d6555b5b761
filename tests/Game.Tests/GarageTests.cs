// The garage: riders one by one, buying and selecting a rider, upgrading power-ups with coins.
using System.Linq;
using InfiniteRunner.Game;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test drives the garage through Do taps and reads the results two ways: what the screen
/// shows through Shown, and the saved player data straight from Data.
/// </summary>
public class GarageTests : Session
{
	const string Garage = "MainMenu/storePanel/";
	/// <summary>
	/// The index [1] picks the second cloned power-up row, which the test reads back as
	/// PowerUpTypes.Laser.
	/// </summary>
	const string Laser = Garage + "storePanelPickupsParent/PowerUpRow(Clone)[1]";

	[Fact]
	public void GarageBuysSelectsRidersAndUpgradesPowerUps()
	{
		Start("MAIN");
		// With 5300 coins, the 5000 rider leaves 300, and the first laser upgrade at 100 then
		// leaves 200.
		Data.AdjustTotalCoins(5300, true);
		StartAt(TutorialIntroState.tutorialDone);
		Do("tap Store");
		Assert.Equal("\"Throttle\"", Shown(Garage + "storeTitleText"));
		Assert.Equal("\"x1.0\"", Shown(Garage + "storeMultiplierText"));
		Assert.Equal("[Garage_Selected]", Shown(Garage + "garageSelectedButton"));
		// The rider already owned and selected has no buy button, only the Selected marker.
		Assert.Null(Shown(Garage + "storeBuyButton"));

		Do("tap garageButtonRight");
		Assert.Equal("\"Modo\"", Shown(Garage + "storeTitleText"));
		Assert.Equal("\"x1.5\"", Shown(Garage + "storeMultiplierText"));
		Assert.Equal("\"5000\"", Shown(Garage + "storeBuyButton/storeCost"));
		// The tab's tint follows the first colour of the rider on show, here rider index 1.
		Assert.Equal(Data.GetCharacterColor1(1), Scenes.Find(Garage + "storeTab1").GetComponent<tk2dSlicedSprite>().color);
		Do("tap StorePurchase");
		Assert.Equal("\"300\"", Shown("MainMenu/coinsText"));
		// A cost of -1 marks the rider as owned, and buying it also selects it.
		Assert.Equal(-1, Data.GetCharacterCost(1));
		Assert.Equal(1, Data.GetSelectedCharacter());
		Assert.Null(Shown(Garage + "storeBuyButton"));

		Do("tap garageButtonLeft");
		// Rider 0 is owned but no longer selected, so it offers Select instead of Selected.
		Assert.Equal("[Garage_Select]", Shown(Garage + "garageSelectButton"));
		Do("tap SelectCurrentBiker");
		Assert.Equal(0, Data.GetSelectedCharacter());
		Assert.Equal("[Garage_Selected]", Shown(Garage + "garageSelectedButton"));

		Do("tap " + Laser + "/buyButton");
		// Power-up levels are kept per rider, so the level is read for rider 0, the one just
		// selected.
		Assert.Equal(1, Data.GetPowerUpLevel(0, (int)PowerUpTypes.Laser));
		Assert.Equal("\"200\"", Shown("MainMenu/coinsText"));
		Assert.Equal("[ProgressBar_Solo_R]", Shown(Laser + "/pickupLevel1"));
		// After the first upgrade the row shows one filled bar segment and the next price, 300,
		// which is up from the 100 just paid.
		Assert.Equal("\"300\"", Shown(Laser + "/pickupCostText"));
	}

	[Fact]
	public void TooFewCoinsOffersTHCInsteadOfBuying()
	{
		Start("MAIN");
		// 50 coins is below the 5000 rider, so the purchase opens the not-enough-coins offer
		// instead of buying.
		Data.AdjustTotalCoins(50, true);
		StartAt(TutorialIntroState.tutorialDone);
		Do("tap Store");
		Do("tap garageButtonRight");
		Do("tap StorePurchase");
		Assert.Equal("\"Not Enough Coins\"", Shown("AdvertisementPopUp/panelParent/titleText"));
		Assert.Equal(5000, Data.GetCharacterCost(1));
		Assert.Equal(0, Data.GetSelectedCharacter());
		// Only trigger hits are sent: no command reaches what no button would.
		Assert.StartsWith("error:", Host.Execute("send DataManager PurchaseCharacter 1").Single());
		Assert.Equal(5000, Data.GetCharacterCost(1));
		// The offer's left button declines and closes it, and nothing has been bought.
		Do("tap buttonLeft");
		Assert.Null(Shown("AdvertisementPopUp/panelParent/titleText"));

		Do("tap garageButtonLeft");
		Do("tap " + Laser + "/buyButton");
		// The laser upgrade fails as well: the level stays 0 and the 50 coins stay untouched.
		Assert.Equal(0, Data.GetPowerUpLevel(0, (int)PowerUpTypes.Laser));
		Assert.Equal(50, Data.GetTotalCoins(true));
		// The offer's right button leads on to the THC store.
		Do("tap buttonRight");
		Assert.Equal("\"4 THC\"", Shown("IAPStore/storeItemsParent/StoreItem(Clone)[0]/itemTitleText"));
	}
}

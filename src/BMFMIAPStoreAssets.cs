using System;
using Soomla;
using Soomla.Store;
using UnityEngine;

/// <summary>
/// This class defines our game's economy, which is a very important aspect of a game.
/// Economy Definition includes: virtual goods, currencies, purchase types and more.
/// </summary>
public class BMFMIAPStoreAssets : IStoreAssets
{

	/// <summary>
	/// SOOMLA compares this number with the one it stored at the last start to decide whether to
	/// reload catalog metadata. It stays 0 here, so any change to items, prices or IDs below may
	/// need this raised to reach devices that already hold an older catalog.
	/// </summary>
	public int GetVersion ()
	{
		return 0;
	}

	public VirtualCurrency[] GetCurrencies ()
	{
		return new VirtualCurrency[]{COIN_CURRENCY
			, GEM_CURRENCY
		};
	}

	public VirtualGood[] GetGoods ()
	{
		// Only goods listed here are registered with SOOMLA. A good defined below but left out of
		// this array has no registered item ID, so balance and purchase calls that use that ID
		// would not find it. This list holds 17 goods.
		return new VirtualGood[]{SINGLELIFE, SINGLELIFEFREE, LIVES_REFILL, NO_ADS_LTVG, COIN_DOUBLER, LIFE_DISCOUNT_PACK, THC_STORY_PACK, THC_STORY_PACK2, THC_STORY_PACK3, THC_RUNNER_PACK, THC_RUNNER_PACK2, THC_RUNNER_PACK3, LOW_THC_HIGH_COINS_PACK, BONUS_THC_150_PACK, BIG_BONUS_THC_150_PACK, ALL_UPGRADES_PACK, CHAMPIONS_PACK}; //17 total
	}

	public VirtualCurrencyPack[] GetCurrencyPacks ()
	{
		// This list holds 16 currency packs. As with goods, only the packs listed here are
		// registered. Registration follows this array, not the order of the field definitions
		// below.
		return new VirtualCurrencyPack[]{	FIFTYCOIN_PACK, FOURGEM_PACK, TWENTYGEM_PACK, ONEHUNDREDFIFTYGEM_PACK, FOURHUNDGEM_PACK, FIVEHUNDCOIN_PACK, ONETHOUSANDFIVEHUNDCOIN_PACK, THREETHOUSANDFIVEHUNDCOIN_PACK, FIFTYTHOUSANDCOIN_PACK, THCSALE_PACK, FOURGEM_PACK_75DC, ONEHUNDREDFIFTYGEM_75DC_PACK, FOURHUNDGEM_75DC_PACK, TWENTYGEM_SALE_PACK, ONEHUNDREDFIFTYGEM_SALE_PACK, FOURHUNDGEM_SALE_PACK}; // 16 currency packs total
	}

	public VirtualCategory[] GetCategories ()
	{
		// Returns an empty array, so no good belongs to a category. Store screens use the
		// hand-built lists at the bottom of the class instead.
		return new VirtualCategory[]{};
	}

	/** Currencies **/

	public const string COIN_CURRENCY_ITEM_ID = @"currency_coin";
	/// <summary>
	/// These two IDs link every pack and every virtual-item price to a currency. Renaming one means
	/// changing every PurchaseWithVirtualItem and pack that refers to it, and stored balances kept
	/// under the old ID would no longer be read.
	/// </summary>
	public const string GEM_CURRENCY_ITEM_ID = @"currency_gem";

	/// <summary>
	/// The second argument is an empty description.
	/// </summary>
	public static VirtualCurrency COIN_CURRENCY = new VirtualCurrency (
		                                              "Coins",
		                                              "",
		                                              COIN_CURRENCY_ITEM_ID
	                                              );

	/// <summary>
	/// The purchasable form of this currency is sold for real money through the THC packs. The coin
	/// packs above spend it as their price.
	/// </summary>
	public static VirtualCurrency GEM_CURRENCY = new VirtualCurrency (
		                                             "Gems",
		                                             "",
		                                             GEM_CURRENCY_ITEM_ID
	                                             );

	/** Currency Packs **/

	/*	500 Coins	*/
	public static VirtualCurrencyPack FIVEHUNDCOIN_PACK = new VirtualCurrencyPack (
		                                                      "500 Coins", // name
		                                                      "A pack of 500 awesome coins", // description
		                                                      "coins_500", // item id
		                                                      500, // number of currencies in the pack
		                                                      COIN_CURRENCY_ITEM_ID, // the currency associated with this pack
		                                                      new PurchaseWithVirtualItem (GEM_CURRENCY_ITEM_ID, 2)// purchase Cost -> using Gem currency
	                                                      );

	/*	50 Coins	*/
	public static VirtualCurrencyPack FIFTYCOIN_PACK = new VirtualCurrencyPack (
		                                                   "50 Coins", // name
		                                                   "A pack of 50 awesome coins", // description
		                                                   "coins_50", // item id
		                                                   50, // number of currencies in the pack
		                                                   COIN_CURRENCY_ITEM_ID, // the currency associated with this pack
		                                                   new PurchaseWithVirtualItem (GEM_CURRENCY_ITEM_ID, 1)// purchase Cost -> using Gem currency
	                                                   );

	/*	1500 Coins	*/
	public static VirtualCurrencyPack ONETHOUSANDFIVEHUNDCOIN_PACK = new VirtualCurrencyPack (
		                                                                "1500 Coins", // name
		                                                                "A pack of 1500 awesome coins", // description
		                                                                "coins_1500", // item id
		                                                                1500, // number of currencies in the pack
		                                                                COIN_CURRENCY_ITEM_ID, // the currency associated with this pack
		                                                                new PurchaseWithVirtualItem (GEM_CURRENCY_ITEM_ID, 5)// purchase Cost -> using Gem currency
	                                                                );

	/*	3500 Coins	*/
	public static VirtualCurrencyPack THREETHOUSANDFIVEHUNDCOIN_PACK = new VirtualCurrencyPack (
		                                                                  "3500 Coins", // name
		                                                                  "A pack of 3500 awesome coins", // description
		                                                                  "coins_3500", // item id
		                                                                  3500, // number of currencies in the pack
		                                                                  COIN_CURRENCY_ITEM_ID, // the currency associated with this pack
		                                                                  new PurchaseWithVirtualItem (GEM_CURRENCY_ITEM_ID, 10)// purchase Cost -> using Gem currency
	                                                                  );

	/*	50000 Coins	*/
	public static VirtualCurrencyPack FIFTYTHOUSANDCOIN_PACK = new VirtualCurrencyPack (
		                                                           "50000 Coins", // name
		                                                           "A pack of 50000 awesome coins", // description
		                                                           "coins_50000", // item id
		                                                           50000, // number of currencies in the pack
		                                                           COIN_CURRENCY_ITEM_ID, // the currency associated with this pack
		                                                           new PurchaseWithVirtualItem (GEM_CURRENCY_ITEM_ID, 100)// purchase Cost -> using Gem currency
	                                                           );

	/*	4 THC	*/
	public const string FOURGEM_PACK_PRODUCT_ID = "com.caldafen.iap.thc_4"; 
	/// <summary>
	/// The same string is both the SOOMLA item ID and the market product ID, so it must match the
	/// product set up in the platform store. The 0.99 is the local price in the catalog; the
	/// store's own price list is what the buyer pays. Price per gem falls with size: 4 for 0.99 is
	/// about 0.25 each, 20 for 3.99 about 0.20, 150 for 24.99 about 0.17, and 400 for 49.99 about
	/// 0.125.
	/// </summary>
	public static VirtualCurrencyPack FOURGEM_PACK = new VirtualCurrencyPack (
		                                                   "4 THC", // name
		                                                   "A pack of 4 TetraHydroCarbons", // description
                                                            FOURGEM_PACK_PRODUCT_ID, // item id
		                                                   4, // number of currencies in the pack
		                                                   GEM_CURRENCY_ITEM_ID, // the currency associated with this pack
		                                                   new PurchaseWithMarket (FOURGEM_PACK_PRODUCT_ID, 0.99)// purchase Cost -> using market item
	                                                   );

	/*	20 THC	*/
	public const string TWENTYGEM_PACK_PRODUCT_ID = "com.caldafen.iap.thc_20";
	/// <summary>
	/// 20 gems for 3.99, about 0.20 per gem.
	/// </summary>
	public static VirtualCurrencyPack TWENTYGEM_PACK = new VirtualCurrencyPack (
		                                                   "20 THC", // name
		                                                   "A pack of 20 TetraHydroCarbons", // description
                                                            TWENTYGEM_PACK_PRODUCT_ID, // item id
		                                                   20, // number of currencies in the pack
		                                                   GEM_CURRENCY_ITEM_ID, // the currency associated with this pack
		                                                   new PurchaseWithMarket (TWENTYGEM_PACK_PRODUCT_ID, 3.99)// purchase Cost -> using market item
	                                                   );

	/*	150 THC	*/
	public const string ONEHUNDREDFIFTYGEM_PACK_PRODUCT_ID = "com.caldafen.iap.thc_150";
	/// <summary>
	/// 150 gems for 24.99, about 0.167 per gem.
	/// </summary>
	public static VirtualCurrencyPack ONEHUNDREDFIFTYGEM_PACK = new VirtualCurrencyPack (
		                                                                "150 THC", // name
		                                                                "A pack of 150 TetraHydroCarbons", // description
                                                                         ONEHUNDREDFIFTYGEM_PACK_PRODUCT_ID, // item id
		                                                                150, // number of currencies in the pack
		                                                                GEM_CURRENCY_ITEM_ID, // the currency associated with this pack
		                                                                new PurchaseWithMarket (ONEHUNDREDFIFTYGEM_PACK_PRODUCT_ID, 24.99)// purchase Cost -> using market item
	                                                                );

	/*	400 THC	*/
	public const string FOURHUNDGEM_PACK_PRODUCT_ID = "com.caldafen.iap.thc_400";
	/// <summary>
	/// 400 gems for 49.99, the best rate of the regular packs at about 0.125 per gem.
	/// </summary>
	public static VirtualCurrencyPack FOURHUNDGEM_PACK = new VirtualCurrencyPack (
		                                                         "400 THC", // name
		                                                         "A pack of 400 TetraHydroCarbons", // description
                                                                  FOURHUNDGEM_PACK_PRODUCT_ID, // item id
		                                                         400, // number of currencies in the pack
		                                                         GEM_CURRENCY_ITEM_ID, // the currency associated with this pack
		                                                         new PurchaseWithMarket (FOURHUNDGEM_PACK_PRODUCT_ID, 49.99)// purchase Cost -> using market item
	                                                         );

	/** Goods **/
	public const string LIVES_REFILL_ITEM_ID = @"com.caldafen.lives_refill";
	/// <summary>
	/// A SingleUseVG can be bought any number of times, and its balance goes up by one each time.
	/// Five lives for 10 gems costs less than five single lives at 3 gems each, which would be 15.
	/// </summary>
	public static VirtualGood LIVES_REFILL = new SingleUseVG (
		                                        "5 Lives", // name
		                                        "Lives Refill", // description
                                                 LIVES_REFILL_ITEM_ID, // item id
		                                        new PurchaseWithVirtualItem (GEM_CURRENCY_ITEM_ID, 10)// purchase Cost -> using Gem currency
	                                        );

	/// <summary>
	/// The three single-life goods below share the same name, description and price of 3 gems, and
	/// differ only in item ID. Game code tells them apart by ID alone, so these IDs must stay
	/// distinct.
	/// </summary>
	public const string SINGLELIFE_ITEM_ID = @"com.caldafen.singlelife";
	public static VirtualGood SINGLELIFE = new SingleUseVG (
		                                       "1 Life", // name
		                                       "Single Life", // description
                                                SINGLELIFE_ITEM_ID, // item id
		                                       new PurchaseWithVirtualItem (GEM_CURRENCY_ITEM_ID, 3)// purchase Cost -> using Gem currency
	                                       );

	/// <summary>
	/// A different ID from SINGLELIFE, so its balance is counted separately even though the price
	/// and text are the same.
	/// </summary>
	public const string SINGLELIFEFREE_ITEM_ID = @"com.caldafen.singlelifefree";
	public static VirtualGood SINGLELIFEFREE = new SingleUseVG (
		                                           "1 Life", // name
		                                           "Single Life", // description
                                                    SINGLELIFEFREE_ITEM_ID, // item id
		                                           new PurchaseWithVirtualItem (GEM_CURRENCY_ITEM_ID, 3)// purchase Cost -> using Gem currency
	                                           );

	/// <summary>
	/// A different ID from both life goods above, so its balance is kept apart from theirs.
	/// </summary>
	public const string SINGLELIFEFREEINVITE_ITEM_ID = @"com.caldafen.singlelifefreeinvite";
	public static VirtualGood SINGLELIFEFREEINVITE = new SingleUseVG (
		                                                 "1 Life", // name
		                                                 "Single Life", // description
                                                          SINGLELIFEFREEINVITE_ITEM_ID, // item id
		                                                 new PurchaseWithVirtualItem (GEM_CURRENCY_ITEM_ID, 3)// purchase Cost -> using Gem currency
	                                                 );

	/// <summary>
	/// A LifetimeVG is owned once, so its balance is only 0 or 1 after a purchase. The same string
	/// serves as the item ID and the market product ID. Market restore of non-consumables depends
	/// on this ID matching the store product.
	/// </summary>
	public const string NO_ADS_LIFETIME_PRODUCT_ID = @"com.caldafen.iap.no_ads";
	public static VirtualGood NO_ADS_LTVG = new LifetimeVG (
		                                        "No Ads", // name
		                                        "No More Ads!", // description
                                                 NO_ADS_LIFETIME_PRODUCT_ID, // item id
		                                        new PurchaseWithMarket (NO_ADS_LIFETIME_PRODUCT_ID, 2.99)// purchase Cost -> using market item
	                                        );

	/// <summary>
	/// A lifetime good priced at 1.99. The doubling of collected coins that the description
	/// promises has to come from game code that checks whether this good is owned.
	/// </summary>
	public const string COIN_DOUBLER_LIFETIME_PRODUCT_ID = @"com.caldafen.iap.coin_doubler";
	public static VirtualGood COIN_DOUBLER = new LifetimeVG (
		                                         "Coin Doubler", // name
		                                         "All coins collected count double. Forever!", // description
                                                  COIN_DOUBLER_LIFETIME_PRODUCT_ID, // item id
		                                         new PurchaseWithMarket (COIN_DOUBLER_LIFETIME_PRODUCT_ID, 1.99)// purchase Cost -> using market item
	                                         );

	/** Sale Currency Packs **/

	/*	4 THC	*/
	public const string FOURGEM_PACK_SALE_PRODUCT_ID = @"com.caldafen.iap.thc_4_sale";

	/*	20 THC	*/
	public const string TWENTYGEM_PACK_SALE_PRODUCT_ID = @"com.caldafen.iap.thc_20_sale";
	/// <summary>
	/// Same 20 gems as TWENTYGEM_PACK under its own product ID, priced at 2.99 instead of 3.99,
	/// about 25% off.
	/// </summary>
	public static VirtualCurrencyPack TWENTYGEM_SALE_PACK = new VirtualCurrencyPack (
		                                                            "20 THC Discounted", // name
		                                                            "A pack of 20 TetraHydroCarbons", // description
                                                                     TWENTYGEM_PACK_SALE_PRODUCT_ID, // item id
		                                                            20, // number of currencies in the pack
		                                                            GEM_CURRENCY_ITEM_ID, // the currency associated with this pack
		                                                            new PurchaseWithMarket (TWENTYGEM_PACK_SALE_PRODUCT_ID, 2.99)// purchase Cost -> using market item
	                                                            );

	/*	150 THC	*/
	public const string ONEHUNDREDFIFTYGEM_PACK_SALE_PRODUCT_ID = @"com.caldafen.iap.thc_150_sale";
	/// <summary>
	/// 150 gems at 18.99 against 24.99 regular, about 24% off.
	/// </summary>
	public static VirtualCurrencyPack ONEHUNDREDFIFTYGEM_SALE_PACK = new VirtualCurrencyPack (
		                                                                 "150 THC Discounted", // name
		                                                                 "A pack of 150 TetraHydroCarbons", // description
                                                                          ONEHUNDREDFIFTYGEM_PACK_SALE_PRODUCT_ID, // item id
		                                                                 150, // number of currencies in the pack
		                                                                 GEM_CURRENCY_ITEM_ID, // the currency associated with this pack
		                                                                 new PurchaseWithMarket (ONEHUNDREDFIFTYGEM_PACK_SALE_PRODUCT_ID, 18.99)// purchase Cost -> using market item
	                                                                 );

	/*	400 THC	*/
	public const string FOURHUNDGEM_PACK_SALE_PRODUCT_ID = @"com.caldafen.iap.thc_400_sale";
	/// <summary>
	/// 400 gems at 37.99 against 49.99 regular, about 24% off.
	/// </summary>
	public static VirtualCurrencyPack FOURHUNDGEM_SALE_PACK = new VirtualCurrencyPack (
		                                                          "400 THC Discounted", // name
		                                                          "A pack of 400 TetraHydroCarbons", // description
                                                                   FOURHUNDGEM_PACK_SALE_PRODUCT_ID, // item id
		                                                          400, // number of currencies in the pack
		                                                          GEM_CURRENCY_ITEM_ID, // the currency associated with this pack
		                                                          new PurchaseWithMarket (FOURHUNDGEM_PACK_SALE_PRODUCT_ID, 37.99)// purchase Cost -> using market item
	                                                          );

	/** products without SOOMLA store categories **/
	public const string LIFE_DISCOUNT_PACK_ID = @"com.caldafen.iap.life_discount_pack";
	public static VirtualGood LIFE_DISCOUNT_PACK = new SingleUseVG (
		                                               "5 Lives", // name
		                                               "Lives Discount Pack", // description
                                                        LIFE_DISCOUNT_PACK_ID, // item id
		                                               new PurchaseWithVirtualItem (GEM_CURRENCY_ITEM_ID, 8)// purchase Cost -> using Gem currency
	                                               );

	/// <summary>
	/// The three story packs have the same name and description and differ only in product ID and
	/// price: 1.99, 0.99 and 1.49. Which one a player is offered decides the price charged. The 12
	/// THC and 1500 coins in the name are not granted by SOOMLA here, since this is a plain
	/// SingleUseVG and not a currency pack.
	/// </summary>
	public const string THC_STORY_PACK_ID = @"com.caldafen.iap.thc_story_pack";
	public static VirtualGood THC_STORY_PACK = new SingleUseVG (
		                                           "12 THC, 1500 coins", // name
		                                           "A pack of 12 TetraHydroCarbons and 1500 coins", // description
                                                    THC_STORY_PACK_ID, // item id
		                                           new PurchaseWithMarket (THC_STORY_PACK_ID, 1.99)// purchase Cost -> using market item
	                                           );

	/// <summary>
	/// Same contents as THC_STORY_PACK, priced at 0.99.
	/// </summary>
	public const string THC_STORY_PACK2_ID = @"com.caldafen.iap.thc_story_pack2";
	public static VirtualGood THC_STORY_PACK2 = new SingleUseVG (
		                                            "12 THC, 1500 coins", // name
		                                            "A pack of 12 TetraHydroCarbons and 1500 coins", // description
                                                     THC_STORY_PACK2_ID, // item id
		                                            new PurchaseWithMarket (THC_STORY_PACK2_ID, 0.99)// purchase Cost -> using market item
	                                            );

	/// <summary>
	/// Same contents as THC_STORY_PACK, priced at 1.49.
	/// </summary>
	public const string THC_STORY_PACK3_ID = @"com.caldafen.iap.thc_story_pack3";
	public static VirtualGood THC_STORY_PACK3 = new SingleUseVG (
		                                            "12 THC, 1500 coins", // name
		                                            "A pack of 12 TetraHydroCarbons and 1500 coins", // description
                                                     THC_STORY_PACK3_ID, // item id
		                                            new PurchaseWithMarket (THC_STORY_PACK3_ID, 1.49)// purchase Cost -> using market item
	                                            );

	/// <summary>
	/// The runner packs follow the story-pack pattern: the same contents under three product IDs
	/// priced 1.99, 0.99 and 1.49. The 16 THC and 500 coins have to be granted by game code after
	/// purchase.
	/// </summary>
	public const string THC_RUNNER_PACK_ID = @"com.caldafen.iap.thc_runner_pack";
	public static VirtualGood THC_RUNNER_PACK = new SingleUseVG (
		                                            "16 THC, 500 coins", // name
		                                            "A pack of 16 TetraHydroCarbons and 500 coins", // description
                                                     THC_RUNNER_PACK_ID, // item id
		                                            new PurchaseWithMarket (THC_RUNNER_PACK_ID, 1.99)// purchase Cost -> using market item
	                                            );

	/// <summary>
	/// Same contents as THC_RUNNER_PACK, priced at 0.99.
	/// </summary>
	public const string THC_RUNNER_PACK2_ID = @"com.caldafen.iap.thc_runner_pack2";
	public static VirtualGood THC_RUNNER_PACK2 = new SingleUseVG (
		                                             "16 THC, 500 coins", // name
		                                             "A pack of 16 TetraHydroCarbons and 500 coins", // description
                                                      THC_RUNNER_PACK2_ID, // item id
		                                             new PurchaseWithMarket (THC_RUNNER_PACK2_ID, 0.99)// purchase Cost -> using market item
	                                             );

	/// <summary>
	/// Same contents as THC_RUNNER_PACK, priced at 1.49.
	/// </summary>
	public const string THC_RUNNER_PACK3_ID = @"com.caldafen.iap.thc_runner_pack3";
	public static VirtualGood THC_RUNNER_PACK3 = new SingleUseVG (
		                                             "16 THC, 500 coins", // name
		                                             "A pack of 16 TetraHydroCarbons and 500 coins", // description
                                                      THC_RUNNER_PACK3_ID, // item id
		                                             new PurchaseWithMarket (THC_RUNNER_PACK3_ID, 1.49)// purchase Cost -> using market item
	                                             );
						
	/// <summary>
	/// Unlike the bundle goods, this is a VirtualCurrencyPack, so SOOMLA itself adds 100 gems on
	/// purchase. At 9.99 that is about 0.10 per gem, cheaper per gem than any regular pack.
	/// </summary>
	public const string THCSALE_PACK_ID = @"com.caldafen.iap.thc_sale_100";
	public static VirtualCurrencyPack THCSALE_PACK = new VirtualCurrencyPack (
		                                                 "100 THC", // name
		                                                 "A pack of 100 TetraHydroCarbons", // description
                                                          THCSALE_PACK_ID, // item id
		                                                 100, // number of currencies in the pack
		                                                 GEM_CURRENCY_ITEM_ID, // the currency associated with this pack
		                                                 new PurchaseWithMarket (THCSALE_PACK_ID, 9.99)// purchase Cost -> using market item
	                                                 );
	/** upsell smart deal packs */

	public const string FOURGEM_PACK_PRODUCT_75DC_ID = "com.caldafen.iap.thc_4_75dc"; 
	/// <summary>
	/// The 75dc packs mirror the regular gem packs under separate product IDs. This one keeps the
	/// regular 0.99 price, while the larger ones match the sale prices.
	/// </summary>
	public static VirtualCurrencyPack FOURGEM_PACK_75DC = new VirtualCurrencyPack (
		"4 THC", // name
		"A pack of 4 TetraHydroCarbons", // description
		FOURGEM_PACK_PRODUCT_75DC_ID, // item id
		4, // number of currencies in the pack
		GEM_CURRENCY_ITEM_ID, // the currency associated with this pack
		new PurchaseWithMarket (FOURGEM_PACK_PRODUCT_75DC_ID, 0.99)// purchase Cost -> using market item
	);

	/// <summary>
	/// 20 gems at 2.99, the same price as TWENTYGEM_SALE_PACK.
	/// </summary>
	public const string TWENTYGEM_PACK_PRODUCT_75DC_ID = "com.caldafen.iap.thc_20_75dc";
	public static VirtualCurrencyPack TWENTYGEM_PACK_75DC = new VirtualCurrencyPack (
		"20 THC", // name
		"A pack of 20 TetraHydroCarbons", // description
		TWENTYGEM_PACK_PRODUCT_75DC_ID, // item id
		20, // number of currencies in the pack
		GEM_CURRENCY_ITEM_ID, // the currency associated with this pack
		new PurchaseWithMarket (TWENTYGEM_PACK_PRODUCT_75DC_ID, 2.99)// purchase Cost -> using market item
	);

	public const string ONEHUNDREDFIFTYGEM_PRODUCT_75DC_ID = "com.caldafen.iap.thc_150_75dc";
	/// <summary>
	/// 150 gems at 18.99, the same price as the sale pack.
	/// </summary>
	public static VirtualCurrencyPack ONEHUNDREDFIFTYGEM_75DC_PACK = new VirtualCurrencyPack (
		"150 THC", // name
		"A pack of 150 TetraHydroCarbons", // description
		ONEHUNDREDFIFTYGEM_PRODUCT_75DC_ID, // item id
		150, // number of currencies in the pack
		GEM_CURRENCY_ITEM_ID, // the currency associated with this pack
		new PurchaseWithMarket (ONEHUNDREDFIFTYGEM_PRODUCT_75DC_ID, 18.99)// purchase Cost -> using market item
	);

	public const string FOURHUNDGEM_PRODUCT_75DC_ID = "com.caldafen.iap.thc_400_75dc";
	/// <summary>
	/// 400 gems at 37.99, the same price as the sale pack.
	/// </summary>
	public static VirtualCurrencyPack FOURHUNDGEM_75DC_PACK = new VirtualCurrencyPack (
		"400 THC", // name
		"A pack of 400 TetraHydroCarbons", // description
		FOURHUNDGEM_PRODUCT_75DC_ID, // item id
		400, // number of currencies in the pack
		GEM_CURRENCY_ITEM_ID, // the currency associated with this pack
		new PurchaseWithMarket (FOURHUNDGEM_PRODUCT_75DC_ID, 37.99)// purchase Cost -> using market item
	);

	public const string LOW_THC_HIGH_COINS_PACK_ID = @"com.caldafen.iap.low_thc_high_coins";
	/// <summary>
	/// Coins and gems here are granted by game code after purchase, not by SOOMLA, because this is
	/// a SingleUseVG.
	/// </summary>
	public static VirtualGood LOW_THC_HIGH_COINS_PACK = new SingleUseVG (
		"4 THC, 2000 coins", // name
		"A pack of 4 TetraHydroCarbons and 2000 coins", // description
		LOW_THC_HIGH_COINS_PACK_ID, // item id
		new PurchaseWithMarket (LOW_THC_HIGH_COINS_PACK_ID, 0.99)// purchase Cost -> using market item
	);
						
	public const string BONUS_THC_150_PACK_ID = @"com.caldafen.iap.bonus_thc_150";
	/// <summary>
	/// The name promises 200 THC. Because this is a SingleUseVG, that amount has to be granted by
	/// game code. It costs 24.99, the same as the regular 150 pack.
	/// </summary>
	public static VirtualGood BONUS_THC_150_PACK = new SingleUseVG (
		                                               "200 THC", // name
		                                               "A pack of 200 TetraHydroCarbons", // description
                                                        BONUS_THC_150_PACK_ID, // item id
		                                               new PurchaseWithMarket (BONUS_THC_150_PACK_ID, 24.99)// purchase Cost -> using market item
	                                               );


	public const string BIG_BONUS_THC_150_PACK_ID = @"com.caldafen.iap.big_bonus_thc_150";
	/// <summary>
	/// Same 24.99 price as BONUS_THC_150_PACK. The name lists 250 THC and 5000 coins, while the
	/// description lists only the THC. Whatever is granted is decided by game code.
	/// </summary>
	public static VirtualGood BIG_BONUS_THC_150_PACK = new SingleUseVG (
		                                                   "250 THC and 5000 coins", // name
		                                                   "A pack of 250 TetraHydroCarbons", // description
                                                            BIG_BONUS_THC_150_PACK_ID, // item id
		                                                   new PurchaseWithMarket (BIG_BONUS_THC_150_PACK_ID, 24.99)// purchase Cost -> using market item
	                                                   );
						
	public const string ALL_UPGRADES_PACK_ID = @"com.caldafen.iap.all_upgrades_pack";
	/// <summary>
	/// A LifetimeVG, so it can be owned only once. The coin doubler and ad removal it describes are
	/// separate goods, so game code has to treat owning this pack as owning those too, and grant
	/// the 20,000 coins itself.
	/// </summary>
	public static VirtualGood ALL_UPGRADES_PACK = new LifetimeVG (
		                                              "All Upgrades Pack", // name
		                                              "20,000 coins, plus coin doubler and no ads", // description
                                                       ALL_UPGRADES_PACK_ID, // item id
		                                              new PurchaseWithMarket (ALL_UPGRADES_PACK_ID, 14.99)// purchase Cost -> using market item
	                                              );

	/// <summary>
	/// At 99.99 this is the highest-priced item. Its 1,000 THC and 10,000 coins come from game
	/// code, not SOOMLA.
	/// </summary>
	public const string CHAMPIONS_PACK_ID = @"com.caldafen.iap.champions_pack"; // consumable
	public static VirtualGood CHAMPIONS_PACK = new SingleUseVG (
		                                           "Champions Pack", // name
		                                           "1,000 THC and 10,000 Coins", // description
                                                    CHAMPIONS_PACK_ID, // item id
		                                           new PurchaseWithMarket (CHAMPIONS_PACK_ID, 99.99)// purchase Cost -> using market item
	                                           );


	/// <summary>
	/// Each call builds a new array, so callers can reorder or filter it without affecting other
	/// screens. The order here is the display order for the main store.
	/// </summary>
	public static PurchasableVirtualItem[] GetAllItemsForIAPStore ()
	{
		// Purchasable Assets needed by the IAPStore screen
		return	new PurchasableVirtualItem[] {
			FOURGEM_PACK,
			TWENTYGEM_PACK,
			ONEHUNDREDFIFTYGEM_PACK,
			FOURHUNDGEM_PACK,
			FIVEHUNDCOIN_PACK,
			ONETHOUSANDFIVEHUNDCOIN_PACK,
			THREETHOUSANDFIVEHUNDCOIN_PACK,
			FIFTYTHOUSANDCOIN_PACK,
			SINGLELIFE,
			LIVES_REFILL,
			NO_ADS_LTVG,
			COIN_DOUBLER
		};	 
	}

	/// <summary>
	/// Only the four regular gem packs, in ascending size.
	/// </summary>
	public static PurchasableVirtualItem[] GetAllItemsForTHCIAPStore ()
	{
		// Purchasable Assets needed by the THC IAPStore screen
		return	new PurchasableVirtualItem[] {
			FOURGEM_PACK,
			TWENTYGEM_PACK,
			ONEHUNDREDFIFTYGEM_PACK,
			FOURHUNDGEM_PACK
		};	 
	}

	/// <summary>
	/// Only three sale packs; the 4 THC sale product ID has no pack object, so no sale item of that
	/// size is shown.
	/// </summary>
	public static PurchasableVirtualItem[] GetAllItemsForTHC_SALE_IAPStore ()
	{
		// Purchasable Assets needed by the THC sale IAPStore screen
		return	new PurchasableVirtualItem[] {
			TWENTYGEM_SALE_PACK,
			ONEHUNDREDFIFTYGEM_SALE_PACK,
			FOURHUNDGEM_SALE_PACK
		};	 
	}
}

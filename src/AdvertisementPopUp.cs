/*
 * Shows a modal offer popup. The enum overload of showDialog clears the previous character and
 * item slots and fills the title, description and both button labels from localization keys. It
 * then instantiates a character and up to three item prefabs from Resources and, for offers sold
 * through the app store, writes the store's localized price into the price prefab. The store-item
 * overload only turns a product ID into an offer type and forwards it. The chosen type is kept in
 * adType for the two button handlers: the left one closes the popup and, for most offers, starts a
 * level, while the right one buys the offer, opens a store screen or does nothing. Other code
 * reaches the popup through the static instance, which is set in Start.
 */
using System;using UnityEngine;using InfiniteRunner.Game;
/// <summary>
/// Selects which texts, prefabs and store product showDialog uses and which action each button
/// takes. Several values share localization keys and prefabs and differ only in the character shown
/// and the product bought.
/// </summary>
public enum AdvertisementTypes
{
	OutOfLives,
	NotEnoughCoinsForUpgrade,
	LifeDiscountPack,
	THCStoryPack,
	THCRunnerPack,
	AllUpgradesPack,
	GetModo,
	GetVinnie,
	BonusTHCPack,
	THCStoryPack50pc,
	THCRunnerPack50pc,
	THCStoryPack25pc,
	THCRunnerPack25pc,
	THCSale,
	THC75pc,
	BigBonusTHC,
	ChampionsPack,
	COINDOUBLER,
	ADDONPACK,
	LowTHCHighCoin,
}
public class AdvertisementPopUp : MonoBehaviour
{
	/// <summary>
	/// Root object of the popup. showDialog activates it, and hideDialog and the button handlers
	/// deactivate it; the slot children stay in place while it is hidden.
	/// </summary>
	public GameObject panelParent;
	/// <summary>
	/// Slot for the single character prefab. Each showDialog destroys its old children before
	/// adding a new one.
	/// </summary>
	public GameObject characterParent;
	public tk2dTextMesh titleText;
	public tk2dTextMesh descriptionText;
	/// <summary>
	/// Label of the left button, the decline path handled by LeftButtonPressed.
	/// </summary>
	public tk2dTextMesh buttonLeft;
	/// <summary>
	/// Label of the right button, the accept path handled by RightButtonPressed.
	/// </summary>
	public tk2dTextMesh buttonRight;
	/// <summary>
	/// Slot for the main reward prefab, shown at 60% scale.
	/// </summary>
	public GameObject item1Parent;
	/// <summary>
	/// Middle slot; only OutOfLives and AllUpgradesPack put a prefab here.
	/// </summary>
	public GameObject item2Parent;
	/// <summary>
	/// Cost slot. When it holds the "CostMoney" prefab and a market item was found, its first text
	/// mesh receives the store price.
	/// </summary>
	public GameObject item3Parent;
	/// <summary>
	/// Shared handle for other scripts. It is assigned only in Start, so it stays null until this
	/// component's Start has run.
	/// </summary>
	public static AdvertisementPopUp instance;
	/// <summary>
	/// Offer currently shown. The button handlers take no arguments, so this field is their only
	/// way to know which offer the player answered.
	/// </summary>
	private AdvertisementTypes adType;
	private void Start()
	{
		// Hides the panel first, so the popup starts closed until someone calls showDialog.
		hideDialog();
		AdvertisementPopUp.instance = this;
	}
	private void Update()
	{
	}
	/// <summary>
	/// Maps a store item to its offer type by comparing its ID against fixed product IDs. An ID
	/// with no match leaves the popup untouched and shows nothing. Offers with no store ID, such as
	/// OutOfLives, GetModo, GetVinnie, THC75pc and ADDONPACK, cannot be reached through this
	/// overload. A null argument throws when ID is read.
	/// </summary>
	public void showDialog(Soomla.Store.PurchasableVirtualItem toDisplay)
	{
        if(toDisplay.ID == "com.caldafen.iap.life_discount_pack")
		{
			this.showDialog(AdvertisementTypes.LifeDiscountPack);
		}
        if(toDisplay.ID == "com.caldafen.iap.thc_story_pack")
		{
			this.showDialog(AdvertisementTypes.THCStoryPack);
		}
        if(toDisplay.ID == "com.caldafen.iap.thc_runner_pack")
		{
			this.showDialog(AdvertisementTypes.THCRunnerPack);
		}
        if(toDisplay.ID == "com.caldafen.iap.thc_story_pack2")
		{
			this.showDialog(AdvertisementTypes.THCStoryPack50pc);
		}
        if(toDisplay.ID == "com.caldafen.iap.thc_runner_pack2")
		{
			this.showDialog(AdvertisementTypes.THCRunnerPack50pc);
		}
        if(toDisplay.ID == "com.caldafen.iap.thc_story_pack3")
		{
			this.showDialog(AdvertisementTypes.THCStoryPack25pc);
		}
        if(toDisplay.ID == "com.caldafen.iap.thc_runner_pack3")
		{
			this.showDialog(AdvertisementTypes.THCRunnerPack25pc);
		}
        if(toDisplay.ID == "com.caldafen.iap.thc_sale_100")
		{
			this.showDialog(AdvertisementTypes.THCSale);
		}
        if(toDisplay.ID == "com.caldafen.iap.bonus_thc_150")
        {
            this.showDialog(AdvertisementTypes.BonusTHCPack);
        }
        if(toDisplay.ID == "com.caldafen.iap.big_bonus_thc_150")
        {
            this.showDialog(AdvertisementTypes.BigBonusTHC);
        }
        if(toDisplay.ID == "com.caldafen.iap.all_upgrades_pack")
        {
            this.showDialog(AdvertisementTypes.AllUpgradesPack);
        }
        if(toDisplay.ID == "com.caldafen.iap.champions_pack")
        {
            this.showDialog(AdvertisementTypes.ChampionsPack);
        }
        if(toDisplay.ID == "com.caldafen.iap.coin_doubler")
        {
            this.showDialog(AdvertisementTypes.COINDOUBLER);
        }
        if(toDisplay.ID == "com.caldafen.iap.low_thc_high_coins")
        {
            this.showDialog(AdvertisementTypes.LowTHCHighCoin);
        }
    }
	/// <summary>
	/// Rebuilds the whole popup for one offer and shows it. The order is: store the type, clear all
	/// four slots, pick texts and prefab names in the switch, activate the panel, then instantiate
	/// and place the prefabs.
	/// </summary>
	public void showDialog(AdvertisementTypes adType)
	{
		this.adType = adType;
		// Object.Destroy is deferred to the end of the frame, so childCount does not shrink during
		// the loop and every old child is visited. The old children still exist alongside the new
		// ones until that frame ends.
		for (int i = 0; i < this.item1Parent.transform.childCount; i++)
		{
			UnityEngine.Object.Destroy(this.item1Parent.transform.GetChild(i).gameObject);
		}
		for (int i = 0; i < this.item2Parent.transform.childCount; i++)
		{
			UnityEngine.Object.Destroy(this.item2Parent.transform.GetChild(i).gameObject);
		}
		for (int i = 0; i < this.item3Parent.transform.childCount; i++)
		{
			UnityEngine.Object.Destroy(this.item3Parent.transform.GetChild(i).gameObject);
		}
		for (int i = 0; i < this.characterParent.transform.childCount; i++)
		{
			UnityEngine.Object.Destroy(this.characterParent.transform.GetChild(i).gameObject);
		}
		// The character prefab and the three item prefabs are loaded by name from Resources.
		// characterPrefab always holds a character name, so a character is always shown. An
		// empty item name means that slot stays empty.
		string characterPrefab = "Modo1";
		string item1Prefab = string.Empty;
		string item2Prefab = string.Empty;
		string item3Prefab = string.Empty;
        // Stays null for offers not bought through the app store, such as LifeDiscountPack. The
        // price label in the cost prefab then keeps the text it was authored with.
        Soomla.Store.MarketItem marketItem = null;
        // Every enum value has a case. Each case writes all four labels, so nothing from the
        // previous offer remains, and sets the prefab names. Market-backed offers also look up
        // their store item by product ID.
        switch (adType)
		{
		case AdvertisementTypes.OutOfLives:
			this.titleText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.OutOfLivesTitle");
			this.descriptionText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.OutOfLivesDescription");
			this.buttonLeft.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.roger");
			this.buttonRight.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.OutOfLivesbuttonright");
			// Only the middle slot is filled here, so the lives icon sits centred with no price
			// shown.
			item2Prefab = "Lives";
			item3Prefab = string.Empty;
			characterPrefab = "Modo1";
			break;
		// No item prefabs are shown, so the popup shows only the character and text.
		case AdvertisementTypes.NotEnoughCoinsForUpgrade:
			this.titleText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.NotEnoughCoinsForUpgradeTitle");
			this.descriptionText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.NotEnoughCoinsForUpgradeDescription");
			this.buttonLeft.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.NotEnoughCoinsForUpgradeLoudClear");
			this.buttonRight.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.NotEnoughCoinsbuttonright");
			characterPrefab = "Modo2";
			break;
		case AdvertisementTypes.LifeDiscountPack:
			this.titleText.gameObject.SetActive(true);
			this.titleText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.LifeDiscountPackTitle");
			this.descriptionText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.LifeDiscountPackeDescription");
			this.buttonLeft.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.LifeDiscountPacNodice");
			this.buttonRight.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.LifeDiscountPackbuttonright");
			characterPrefab = "Modo2";
			// The cost slot uses a fixed prefab and marketItem stays null, so no store price is
			// written for this offer.
			item1Prefab = "5Lives";
			item2Prefab = string.Empty;
			item3Prefab = "Cost8THC";
			break;
		case AdvertisementTypes.THCStoryPack:
			this.titleText.gameObject.SetActive(true);
			this.titleText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCStoryPackTitle");
			this.descriptionText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCStoryPackDescription");
			this.buttonLeft.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCStoryPackPass");
			this.buttonRight.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCStoryPackbuttonright");
			characterPrefab = "Throttle2Rev";
			item1Prefab = "12THC1500Coins";
			item2Prefab = string.Empty;
			item3Prefab = "CostMoney";
			// The cast requires the item's purchase type to be PurchaseWithMarket; any other
			// purchase type throws InvalidCastException here, before the panel is shown.
			marketItem = ((Soomla.Store.PurchaseWithMarket)Soomla.Store.StoreInfo.GetPurchasableItemWithProductId("com.caldafen.iap.thc_story_pack").PurchaseType).MarketItem;
			break;
		case AdvertisementTypes.THCRunnerPack:
			this.titleText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCRunnerPackTitle");
			this.descriptionText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCRunnerPackDescription");
			this.buttonLeft.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCStoryPackPass");
			this.buttonRight.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCRunnerPackButtonRight");
			characterPrefab = "Throttle2Rev";
			item1Prefab = "16THC500Coins";
			item2Prefab = string.Empty;
			item3Prefab = "CostMoney";
			marketItem = ((Soomla.Store.PurchaseWithMarket)Soomla.Store.StoreInfo.GetPurchasableItemWithProductId("com.caldafen.iap.thc_runner_pack").PurchaseType).MarketItem;
			break;
		// Uses the same texts and prefabs as THCStoryPack and differs only in the character and in
		// looking up the "thc_story_pack2" product, so the price shown is that product's price.
		case AdvertisementTypes.THCStoryPack50pc:
			this.titleText.gameObject.SetActive(true);
			this.titleText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCStoryPackTitle");
			this.descriptionText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCStoryPackDescription");
			this.buttonLeft.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCStoryPackPass");
			this.buttonRight.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCStoryPackbuttonright");
			characterPrefab = "Vinnie1_ad";
			item1Prefab = "12THC1500Coins";
			item2Prefab = string.Empty;
			item3Prefab = "CostMoney";
			marketItem = ((Soomla.Store.PurchaseWithMarket)Soomla.Store.StoreInfo.GetPurchasableItemWithProductId("com.caldafen.iap.thc_story_pack2").PurchaseType).MarketItem;
			break;
		case AdvertisementTypes.THCRunnerPack50pc:
			this.titleText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCRunnerPackTitle");
			this.descriptionText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCRunnerPackDescription");
			this.buttonLeft.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCStoryPackPass");
			this.buttonRight.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCRunnerPackButtonRight");
			characterPrefab = "Vinnie1_ad";
			item1Prefab = "16THC500Coins";
			item2Prefab = string.Empty;
			item3Prefab = "CostMoney";
			marketItem = ((Soomla.Store.PurchaseWithMarket)Soomla.Store.StoreInfo.GetPurchasableItemWithProductId("com.caldafen.iap.thc_runner_pack2").PurchaseType).MarketItem;
			break;
		// Same texts and prefabs as THCStoryPack again, priced from the "thc_story_pack3" product.
		case AdvertisementTypes.THCStoryPack25pc:
			this.titleText.gameObject.SetActive(true);
			this.titleText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCStoryPackTitle");
			this.descriptionText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCStoryPackDescription");
			this.buttonLeft.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCStoryPackPass");
			this.buttonRight.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCStoryPackbuttonright");
			characterPrefab = "Vinnie1_ad";
			item1Prefab = "12THC1500Coins";
			item2Prefab = string.Empty;
			item3Prefab = "CostMoney";
			marketItem = ((Soomla.Store.PurchaseWithMarket)Soomla.Store.StoreInfo.GetPurchasableItemWithProductId("com.caldafen.iap.thc_story_pack3").PurchaseType).MarketItem;
			break;
		case AdvertisementTypes.THCRunnerPack25pc:
			this.titleText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCRunnerPackTitle");
			this.descriptionText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCRunnerPackDescription");
			this.buttonLeft.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCStoryPackPass");
			this.buttonRight.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCRunnerPackButtonRight");
			// Unlike THCRunnerPack50pc, which shows "Vinnie1_ad", this variant shows
			// "Throttle2Rev", the same character as THCRunnerPack.
			characterPrefab = "Throttle2Rev";
			item1Prefab = "16THC500Coins";
			item2Prefab = string.Empty;
			item3Prefab = "CostMoney";
			marketItem = ((Soomla.Store.PurchaseWithMarket)Soomla.Store.StoreInfo.GetPurchasableItemWithProductId("com.caldafen.iap.thc_runner_pack3").PurchaseType).MarketItem;
			break;
		case AdvertisementTypes.THCSale:
			this.titleText.gameObject.SetActive(true);
			this.titleText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCSalePackTitle");
			this.descriptionText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCSalePackDescription");
			this.buttonLeft.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCSalePackNope");
			this.buttonRight.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCSalePackButtonRight");
			characterPrefab = "Throttle2Rev";
			item1Prefab = "100THC";
			item2Prefab = string.Empty;
			item3Prefab = "CostMoney";
			marketItem = ((Soomla.Store.PurchaseWithMarket)Soomla.Store.StoreInfo.GetPurchasableItemWithProductId("com.caldafen.iap.thc_sale_100").PurchaseType).MarketItem;
			break;
		// No item prefabs and no market item are set, and RightButtonPressed takes no action for
		// this type, so only the left button closes this popup.
		case AdvertisementTypes.THC75pc:
			this.titleText.gameObject.SetActive(true);
			this.titleText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THC75pcTitle");
			this.descriptionText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THC75pcDescription");
			this.buttonLeft.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCStoryPackPass");
			this.buttonRight.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THC75pcPackButtonRight");
			characterPrefab = "Throttle2Rev";
			break;
		case AdvertisementTypes.LowTHCHighCoin:
			this.titleText.gameObject.SetActive(true);
			this.titleText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.LowTHCHighCoinTitle");
			this.descriptionText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.LowTHCHighCoinDescription");
			this.buttonLeft.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.LowTHCHighCoinButtonLeft");
			this.buttonRight.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.LowTHCHighCoinButtonRight");
			characterPrefab = "Modo2";
			item1Prefab = "4THC2000Coins";
			item2Prefab = string.Empty;
			item3Prefab = "CostMoney";
			marketItem = ((Soomla.Store.PurchaseWithMarket)Soomla.Store.StoreInfo.GetPurchasableItemWithProductId("com.caldafen.iap.low_thc_high_coins").PurchaseType).MarketItem;
			break;
		case AdvertisementTypes.BonusTHCPack:
			this.titleText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.BonusTHCPackTitle");
			this.descriptionText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.BonusTHCPackDescription");
			this.buttonLeft.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.BonusTHCPackButtonLeft");
			this.buttonRight.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.BonusTHCPackButtonRight");
			characterPrefab = "Modo2";
			item1Prefab = "200THC";
			item2Prefab = string.Empty;
			item3Prefab = "CostMoney";
			marketItem = ((Soomla.Store.PurchaseWithMarket)Soomla.Store.StoreInfo.GetPurchasableItemWithProductId("com.caldafen.iap.bonus_thc_150").PurchaseType).MarketItem;
			break;
		case AdvertisementTypes.BigBonusTHC:
			this.titleText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.BigBonusTHCTitle");
			this.descriptionText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.BigBonusTHCDescription");
			this.buttonLeft.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.BigBonusTHCButtonLeft");
			this.buttonRight.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.BigBonusTHCButtonRight");
			characterPrefab = "Modo2";
			item1Prefab = "250THC5000coins";
			item2Prefab = string.Empty;
			item3Prefab = "CostMoney";
			marketItem = ((Soomla.Store.PurchaseWithMarket)Soomla.Store.StoreInfo.GetPurchasableItemWithProductId("com.caldafen.iap.big_bonus_thc_150").PurchaseType).MarketItem;
			break;
		case AdvertisementTypes.AllUpgradesPack:
			this.titleText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.AllUpgradesPackTitle");
			this.descriptionText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.AllUpgradesPackDescription");
			this.buttonLeft.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.AllUpgradesPackButtonLeft");
			this.buttonRight.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.AllUpgradesPackButtonRight");
			characterPrefab = "Modo2";
			item1Prefab = "coinDoublerNoAds";
			item2Prefab = "20000coins";
			item3Prefab = "CostMoney";
			marketItem = ((Soomla.Store.PurchaseWithMarket)Soomla.Store.StoreInfo.GetPurchasableItemWithProductId("com.caldafen.iap.all_upgrades_pack").PurchaseType).MarketItem;
			break;
		// Character-only offer with no items or price. The right button sends the player to the
		// character store instead of buying.
		case AdvertisementTypes.GetModo:
			this.titleText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.GetModoTitle");
			this.descriptionText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.GetModoDescription");
			this.buttonLeft.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.GetModoButtonLeft");
			this.buttonRight.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.GetModoButtonRight");
			characterPrefab = "Modo2";
			break;
		case AdvertisementTypes.GetVinnie:
			this.titleText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.GetVinnieTitle");
			this.descriptionText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.GetVinnieDescription");
			this.buttonLeft.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.GetVinnieButtonLeft");
			// GetVinnie reuses the GetModo right-button key.
			this.buttonRight.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.GetModoButtonRight");
			characterPrefab = "Vinnie1_ad";
			break;
		case AdvertisementTypes.ChampionsPack:
			this.titleText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.ChampionsPackTitle");
			this.descriptionText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.ChampionsPackDescription");
			this.buttonLeft.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.ChampionsPackButtonLeft");
			this.buttonRight.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.ChampionsPackButtonRight");
			characterPrefab = "Vinnie1_ad";
			item1Prefab = "1000THC10000coins";
			item2Prefab = string.Empty;
			item3Prefab = "CostMoney";
			marketItem = ((Soomla.Store.PurchaseWithMarket)Soomla.Store.StoreInfo.GetPurchasableItemWithProductId("com.caldafen.iap.champions_pack").PurchaseType).MarketItem;
			break;
		// Reuses the runner pack title and button keys and has its own description, item prefab
		// and product.
		case AdvertisementTypes.COINDOUBLER:
			this.titleText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCRunnerPackTitle");
			this.descriptionText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.COINDOUBLERDescription");
			this.buttonLeft.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCStoryPackPass");
			this.buttonRight.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCRunnerPackButtonRight");
			characterPrefab = "Vinnie1_ad";
			item1Prefab = "COINDOUBLER";
			item2Prefab = string.Empty;
			item3Prefab = "CostMoney";
			marketItem = ((Soomla.Store.PurchaseWithMarket)Soomla.Store.StoreInfo.GetPurchasableItemWithProductId("com.caldafen.iap.coin_doubler").PurchaseType).MarketItem;
			break;
		// Sets no character, so "Modo1" from the default is shown, and leaves the middle slot
		// empty. The market item comes from the NO_ADS_LTVG asset instead of a lookup by product
		// ID.
		case AdvertisementTypes.ADDONPACK:
			this.titleText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.NoAdsTitle");
			this.descriptionText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.NoAdsDescription");
			this.buttonLeft.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCStoryPackPass");
			this.buttonRight.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.NoAdsButtonRight");
			item1Prefab = "NoAds";
			item3Prefab = "CostMoney";
			marketItem = ((Soomla.Store.PurchaseWithMarket)BMFMIAPStoreAssets.NO_ADS_LTVG.PurchaseType).MarketItem;
			break;
		}
		// The panel is active before the prefabs load. If a name is not found in Resources,
		// Resources.Load returns null and Instantiate throws, leaving the panel visible with empty
		// slots.
		this.panelParent.SetActive(true);
		GameObject character = UnityEngine.Object.Instantiate(Resources.Load(characterPrefab, typeof(GameObject))) as GameObject;
		// Both the scale and the position are read before reparenting, because setting
		// transform.parent keeps the world transform and changes the local values. Writing them
		// back afterwards places the prefab relative to its parent exactly as it was authored.
		Vector3 scale = character.transform.localScale;
		Vector3 position = character.transform.localPosition;
		character.transform.parent = this.characterParent.transform;
		character.transform.localScale = scale;
		character.transform.localPosition = position;
		// An empty name skips the slot. The slot was already cleared above, so it shows nothing.
		if (item1Prefab != string.Empty)
		{
			GameObject item1 = UnityEngine.Object.Instantiate(Resources.Load(item1Prefab, typeof(GameObject))) as GameObject;
			scale = item1.transform.localScale;
			position = item1.transform.localPosition;
			item1.transform.parent = this.item1Parent.transform;
			// Item prefabs are shown at 60% of their authored scale. For example, a scale of (1,
			// 1, 1) becomes (0.6, 0.6, 0.6). The character above keeps its full scale.
			item1.transform.localScale = scale * 0.6f;
			item1.transform.localPosition = position;
		}
		// Same placement as item1, also at 60% scale. Only OutOfLives ("Lives") and
		// AllUpgradesPack ("20000coins") fill this slot.
		if (item2Prefab != string.Empty)
		{
			GameObject item2 = UnityEngine.Object.Instantiate(Resources.Load(item2Prefab, typeof(GameObject))) as GameObject;
			scale = item2.transform.localScale;
			position = item2.transform.localPosition;
			item2.transform.parent = this.item2Parent.transform;
			item2.transform.localScale = scale * 0.6f;
			item2.transform.localPosition = position;
		}
		if (item3Prefab != string.Empty)
		{
			GameObject item3 = UnityEngine.Object.Instantiate(Resources.Load(item3Prefab, typeof(GameObject))) as GameObject;
			scale = item3.transform.localScale;
			position = item3.transform.localPosition;
			item3.transform.parent = this.item3Parent.transform;
			item3.transform.localScale = scale * 0.6f;
			item3.transform.localPosition = position;
			// Only the store-priced cost prefab gets a runtime price. For "Cost8THC", or when
			// marketItem is null, the prefab's own text is kept.
			if (item3Prefab == "CostMoney" && marketItem != null)
			{
				// GetComponentInChildren searches item3 itself and then its descendants and
				// returns the first active text mesh found, so the price prefab must have its
				// price label as that first mesh.
				tk2dTextMesh priceText = item3.GetComponentInChildren<tk2dTextMesh>();
				if (priceText != null)
				{
					// MarketPriceAndCurrency is the price string the store reports for the
					// product, already formatted with its currency.
					priceText.text = marketItem.MarketPriceAndCurrency;
				}
			}
		}
	}
	/// <summary>
	/// Deactivates the panel only if the field is assigned. It is called from Start, and Start runs
	/// even when the panel is not yet wired in the inspector. The instantiated slot children are
	/// left in place until the next showDialog clears them.
	/// </summary>
	public void hideDialog()
	{
		if (this.panelParent != null)
		{
			this.panelParent.SetActive(false);
		}
	}
	/// <summary>
	/// Decline path. Every offer closes the panel. ADDONPACK, OutOfLives, NotEnoughCoinsForUpgrade,
	/// LifeDiscountPack and THC75pc only close it, while all other offers also call
	/// EpisodeManager.instance.startLevel(), so declining those offers continues into a level.
	/// </summary>
	public void LeftButtonPressed()
	{
		switch (this.adType)
		{
		case AdvertisementTypes.ADDONPACK:
		case AdvertisementTypes.OutOfLives:
			this.panelParent.SetActive(false);
			break;
		case AdvertisementTypes.NotEnoughCoinsForUpgrade:
			this.panelParent.SetActive(false);
			break;
		case AdvertisementTypes.LifeDiscountPack:
			this.panelParent.SetActive(false);
			break;
		case AdvertisementTypes.THCStoryPack:
			this.panelParent.SetActive(false);
			// The panel is hidden before startLevel runs, so the popup is already closed when the
			// level begins.
			EpisodeManager.instance.startLevel();
			break;
		case AdvertisementTypes.THCRunnerPack:
			this.panelParent.SetActive(false);
			EpisodeManager.instance.startLevel();
			break;
		case AdvertisementTypes.THCStoryPack50pc:
			this.panelParent.SetActive(false);
			EpisodeManager.instance.startLevel();
			break;
		case AdvertisementTypes.THCRunnerPack50pc:
			this.panelParent.SetActive(false);
			EpisodeManager.instance.startLevel();
			break;
		case AdvertisementTypes.THCStoryPack25pc:
			this.panelParent.SetActive(false);
			EpisodeManager.instance.startLevel();
			break;
		case AdvertisementTypes.THCRunnerPack25pc:
			this.panelParent.SetActive(false);
			EpisodeManager.instance.startLevel();
			break;
		case AdvertisementTypes.THCSale:
			this.panelParent.SetActive(false);
			EpisodeManager.instance.startLevel();
			break;
		case AdvertisementTypes.THC75pc:
			this.panelParent.SetActive(false);
			break;
		case AdvertisementTypes.BonusTHCPack:
			this.panelParent.SetActive(false);
			EpisodeManager.instance.startLevel();
			break;
		case AdvertisementTypes.BigBonusTHC:
			this.panelParent.SetActive(false);
			EpisodeManager.instance.startLevel();
			break;
		case AdvertisementTypes.AllUpgradesPack:
			this.panelParent.SetActive(false);
			EpisodeManager.instance.startLevel();
			break;
		case AdvertisementTypes.GetModo:
			this.panelParent.SetActive(false);
			EpisodeManager.instance.startLevel();
			break;
		case AdvertisementTypes.GetVinnie:
			this.panelParent.SetActive(false);
			EpisodeManager.instance.startLevel();
			break;
		case AdvertisementTypes.ChampionsPack:
			this.panelParent.SetActive(false);
			EpisodeManager.instance.startLevel();
			break;
		case AdvertisementTypes.COINDOUBLER:
			this.panelParent.SetActive(false);
			EpisodeManager.instance.startLevel();
			break;
		case AdvertisementTypes.LowTHCHighCoin:
			this.panelParent.SetActive(false);
			EpisodeManager.instance.startLevel();
			break;
		}
	}
	/// <summary>
	/// Accept path. OutOfLives, NotEnoughCoinsForUpgrade, GetModo and GetVinnie close the panel and
	/// open a store screen. The purchase offers call Buy and leave the panel open, and THC75pc does
	/// nothing.
	/// </summary>
	public void RightButtonPressed()
	{
		switch (this.adType)
		{
		case AdvertisementTypes.OutOfLives:
			this.panelParent.SetActive(false);
			// Opens the in-app store first, then switches it to its lives page.
			// NotEnoughCoinsForUpgrade below opens the gems page the same way.
			MenuBarManager.instance.showIAPStore();
			IAPStore.instance.showLIVESStore();
			break;
		case AdvertisementTypes.NotEnoughCoinsForUpgrade:
			this.panelParent.SetActive(false);
			MenuBarManager.instance.showIAPStore();
			IAPStore.instance.showGEMSStore();
			break;
		case AdvertisementTypes.LifeDiscountPack:
			((Soomla.Store.PurchasableVirtualItem)BMFMIAPStoreAssets.LIFE_DISCOUNT_PACK).Buy("Test");
			break;
		case AdvertisementTypes.THCStoryPack:
			((Soomla.Store.PurchasableVirtualItem)BMFMIAPStoreAssets.THC_STORY_PACK).Buy("Test");
			break;
		case AdvertisementTypes.THCRunnerPack:
			((Soomla.Store.PurchasableVirtualItem)BMFMIAPStoreAssets.THC_RUNNER_PACK).Buy("Test");
			break;
		case AdvertisementTypes.THCStoryPack50pc:
			((Soomla.Store.PurchasableVirtualItem)BMFMIAPStoreAssets.THC_STORY_PACK2).Buy("Test");
			break;
		case AdvertisementTypes.THCRunnerPack50pc:
			((Soomla.Store.PurchasableVirtualItem)BMFMIAPStoreAssets.THC_RUNNER_PACK2).Buy("Test");
			break;
		case AdvertisementTypes.THCStoryPack25pc:
			((Soomla.Store.PurchasableVirtualItem)BMFMIAPStoreAssets.THC_STORY_PACK3).Buy("Test");
			break;
		case AdvertisementTypes.THCRunnerPack25pc:
			((Soomla.Store.PurchasableVirtualItem)BMFMIAPStoreAssets.THC_RUNNER_PACK3).Buy("Test");
			break;
		case AdvertisementTypes.THCSale:
			((Soomla.Store.PurchasableVirtualItem)BMFMIAPStoreAssets.THCSALE_PACK).Buy("Test");
			break;
		// No action, so the popup stays open when this button is pressed.
		case AdvertisementTypes.THC75pc:
			break;
		case AdvertisementTypes.BonusTHCPack:
			((Soomla.Store.PurchasableVirtualItem)BMFMIAPStoreAssets.BONUS_THC_150_PACK).Buy("Test");
			break;
		case AdvertisementTypes.BigBonusTHC:
			((Soomla.Store.PurchasableVirtualItem)BMFMIAPStoreAssets.BIG_BONUS_THC_150_PACK).Buy("Test");
			break;
		case AdvertisementTypes.AllUpgradesPack:
			((Soomla.Store.PurchasableVirtualItem)BMFMIAPStoreAssets.ALL_UPGRADES_PACK).Buy("Test");
			break;
		case AdvertisementTypes.GetModo:
			// GetModo selects character index 1 and GetVinnie selects index 2, then both show the
			// main-menu store GUI and close the popup.
			GUIManagerMainMenu.instance.selectedCharacterIndex = 1;
			GUIManagerMainMenu.instance.ShowGUI(GUIState.Store);
			this.panelParent.SetActive(false);
			break;
		case AdvertisementTypes.GetVinnie:
			GUIManagerMainMenu.instance.selectedCharacterIndex = 2;
			GUIManagerMainMenu.instance.ShowGUI(GUIState.Store);
			this.panelParent.SetActive(false);
			break;
		case AdvertisementTypes.ChampionsPack:
			((Soomla.Store.PurchasableVirtualItem)BMFMIAPStoreAssets.CHAMPIONS_PACK).Buy("Test");
			break;
		case AdvertisementTypes.COINDOUBLER:
			((Soomla.Store.PurchasableVirtualItem)BMFMIAPStoreAssets.COIN_DOUBLER).Buy("Test");
			break;
		case AdvertisementTypes.LowTHCHighCoin:
			((Soomla.Store.PurchasableVirtualItem)BMFMIAPStoreAssets.LOW_THC_HIGH_COINS_PACK).Buy("Test");
			break;
		case AdvertisementTypes.ADDONPACK:
			// Calls Buy on the no-ads asset directly; its purchase type was already read in
			// showDialog to show the price.
			BMFMIAPStoreAssets.NO_ADS_LTVG.Buy("Test");
			break;

		}
	}
}

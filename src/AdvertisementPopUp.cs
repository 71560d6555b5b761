using System;using UnityEngine;using InfiniteRunner.Game;
/// <summary>
/// The order of these values is the integer stored in adType. Inserting a value in the middle
/// shifts the number of every value after it.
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
/// <summary>
/// This is the single popup that shows every offer. Start publishes it through the static instance,
/// and the left and right buttons read the last type passed to showDialog.
/// </summary>
public class AdvertisementPopUp : MonoBehaviour
{
	public GameObject panelParent;
	public GameObject characterParent;
	public tk2dTextMesh titleText;
	public tk2dTextMesh descriptionText;
	public tk2dTextMesh buttonLeft;
	public tk2dTextMesh buttonRight;
	public GameObject item1Parent;
	public GameObject item2Parent;
	public GameObject item3Parent;
	public static AdvertisementPopUp instance;
	private AdvertisementTypes adType;
	private void Start()
	{
		// The panel is hidden before this object registers as the instance. The popup therefore
		// starts closed until showDialog is called.
		hideDialog();
		AdvertisementPopUp.instance = this;
	}
	private void Update()
	{
	}
	/// <summary>
	/// This maps a Soomla item ID to a popup type. The IDs are all different, so at most one branch
	/// runs. An unmatched ID shows nothing. OutOfLives, NotEnoughCoinsForUpgrade, THC75pc, GetModo
	/// and GetVinnie cannot be reached through this overload.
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
	public void showDialog(AdvertisementTypes adType)
	{
		// The type is stored first so that LeftButtonPressed and RightButtonPressed act on the
		// offer currently shown.
		this.adType = adType;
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
		// text is the character prefab, text2 to text4 are the three item prefabs, and all are
		// loaded by name from Resources. text always holds a character name, so a character is
		// always shown. An empty item name means that slot stays empty.
		string text = "Modo1";
		string text2 = string.Empty;
		string text3 = string.Empty;
		string text4 = string.Empty;
        // This stays null for offers without a store product, such as OutOfLives, GetModo and
        // THC75pc. Those offers keep the price label built into their prefab.
        Soomla.Store.MarketItem marketItem = null;
        switch (adType)
		{
		case AdvertisementTypes.OutOfLives:
			this.titleText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.OutOfLivesTitle");
			this.descriptionText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.OutOfLivesDescription");
			this.buttonLeft.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.roger");
			this.buttonRight.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.OutOfLivesbuttonright");
			text3 = "Lives";
			text4 = string.Empty;
			text = "Modo1";
			break;
		case AdvertisementTypes.NotEnoughCoinsForUpgrade:
			this.titleText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.NotEnoughCoinsForUpgradeTitle");
			this.descriptionText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.NotEnoughCoinsForUpgradeDescription");
			this.buttonLeft.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.NotEnoughCoinsForUpgradeLoudClear");
			this.buttonRight.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.NotEnoughCoinsbuttonright");
			text = "Modo2";
			break;
		case AdvertisementTypes.LifeDiscountPack:
			this.titleText.gameObject.SetActive(true);
			this.titleText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.LifeDiscountPackTitle");
			this.descriptionText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.LifeDiscountPackeDescription");
			this.buttonLeft.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.LifeDiscountPacNodice");
			this.buttonRight.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.LifeDiscountPackbuttonright");
			text = "Modo2";
			text2 = "5Lives";
			text3 = string.Empty;
			text4 = "Cost8THC";
			break;
		case AdvertisementTypes.THCStoryPack:
			this.titleText.gameObject.SetActive(true);
			this.titleText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCStoryPackTitle");
			this.descriptionText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCStoryPackDescription");
			this.buttonLeft.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCStoryPackPass");
			this.buttonRight.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCStoryPackbuttonright");
			text = "Throttle2Rev";
			text2 = "12THC1500Coins";
			text3 = string.Empty;
			text4 = "CostMoney";
			// The cast requires this product to be bought through the market. Any other purchase
			// type throws InvalidCastException here before the popup opens.
			marketItem = ((Soomla.Store.PurchaseWithMarket)Soomla.Store.StoreInfo.GetPurchasableItemWithProductId("com.caldafen.iap.thc_story_pack").PurchaseType).MarketItem;
			break;
		case AdvertisementTypes.THCRunnerPack:
			this.titleText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCRunnerPackTitle");
			this.descriptionText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCRunnerPackDescription");
			this.buttonLeft.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCStoryPackPass");
			this.buttonRight.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCRunnerPackButtonRight");
			text = "Throttle2Rev";
			text2 = "16THC500Coins";
			text3 = string.Empty;
			text4 = "CostMoney";
			marketItem = ((Soomla.Store.PurchaseWithMarket)Soomla.Store.StoreInfo.GetPurchasableItemWithProductId("com.caldafen.iap.thc_runner_pack").PurchaseType).MarketItem;
			break;
		case AdvertisementTypes.THCStoryPack50pc:
			this.titleText.gameObject.SetActive(true);
			this.titleText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCStoryPackTitle");
			this.descriptionText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCStoryPackDescription");
			this.buttonLeft.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCStoryPackPass");
			this.buttonRight.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCStoryPackbuttonright");
			text = "Vinnie1_ad";
			text2 = "12THC1500Coins";
			text3 = string.Empty;
			text4 = "CostMoney";
			marketItem = ((Soomla.Store.PurchaseWithMarket)Soomla.Store.StoreInfo.GetPurchasableItemWithProductId("com.caldafen.iap.thc_story_pack2").PurchaseType).MarketItem;
			break;
		case AdvertisementTypes.THCRunnerPack50pc:
			this.titleText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCRunnerPackTitle");
			this.descriptionText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCRunnerPackDescription");
			this.buttonLeft.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCStoryPackPass");
			this.buttonRight.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCRunnerPackButtonRight");
			text = "Vinnie1_ad";
			text2 = "16THC500Coins";
			text3 = string.Empty;
			text4 = "CostMoney";
			marketItem = ((Soomla.Store.PurchaseWithMarket)Soomla.Store.StoreInfo.GetPurchasableItemWithProductId("com.caldafen.iap.thc_runner_pack2").PurchaseType).MarketItem;
			break;
		case AdvertisementTypes.THCStoryPack25pc:
			this.titleText.gameObject.SetActive(true);
			this.titleText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCStoryPackTitle");
			this.descriptionText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCStoryPackDescription");
			this.buttonLeft.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCStoryPackPass");
			this.buttonRight.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCStoryPackbuttonright");
			text = "Vinnie1_ad";
			text2 = "12THC1500Coins";
			text3 = string.Empty;
			text4 = "CostMoney";
			marketItem = ((Soomla.Store.PurchaseWithMarket)Soomla.Store.StoreInfo.GetPurchasableItemWithProductId("com.caldafen.iap.thc_story_pack3").PurchaseType).MarketItem;
			break;
		case AdvertisementTypes.THCRunnerPack25pc:
			this.titleText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCRunnerPackTitle");
			this.descriptionText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCRunnerPackDescription");
			this.buttonLeft.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCStoryPackPass");
			this.buttonRight.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCRunnerPackButtonRight");
			text = "Throttle2Rev";
			text2 = "16THC500Coins";
			text3 = string.Empty;
			text4 = "CostMoney";
			marketItem = ((Soomla.Store.PurchaseWithMarket)Soomla.Store.StoreInfo.GetPurchasableItemWithProductId("com.caldafen.iap.thc_runner_pack3").PurchaseType).MarketItem;
			break;
		case AdvertisementTypes.THCSale:
			this.titleText.gameObject.SetActive(true);
			this.titleText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCSalePackTitle");
			this.descriptionText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCSalePackDescription");
			this.buttonLeft.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCSalePackNope");
			this.buttonRight.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCSalePackButtonRight");
			text = "Throttle2Rev";
			text2 = "100THC";
			text3 = string.Empty;
			text4 = "CostMoney";
			marketItem = ((Soomla.Store.PurchaseWithMarket)Soomla.Store.StoreInfo.GetPurchasableItemWithProductId("com.caldafen.iap.thc_sale_100").PurchaseType).MarketItem;
			break;
		// THC75pc sets no item prefabs and no market item, so only the character and the texts
		// appear.
		case AdvertisementTypes.THC75pc:
			this.titleText.gameObject.SetActive(true);
			this.titleText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THC75pcTitle");
			this.descriptionText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THC75pcDescription");
			this.buttonLeft.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCStoryPackPass");
			this.buttonRight.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THC75pcPackButtonRight");
			text = "Throttle2Rev";
			break;
		case AdvertisementTypes.LowTHCHighCoin:
			this.titleText.gameObject.SetActive(true);
			this.titleText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.LowTHCHighCoinTitle");
			this.descriptionText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.LowTHCHighCoinDescription");
			this.buttonLeft.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.LowTHCHighCoinButtonLeft");
			this.buttonRight.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.LowTHCHighCoinButtonRight");
			text = "Modo2";
			text2 = "4THC2000Coins";
			text3 = string.Empty;
			text4 = "CostMoney";
			marketItem = ((Soomla.Store.PurchaseWithMarket)Soomla.Store.StoreInfo.GetPurchasableItemWithProductId("com.caldafen.iap.low_thc_high_coins").PurchaseType).MarketItem;
			break;
		case AdvertisementTypes.BonusTHCPack:
			this.titleText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.BonusTHCPackTitle");
			this.descriptionText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.BonusTHCPackDescription");
			this.buttonLeft.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.BonusTHCPackButtonLeft");
			this.buttonRight.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.BonusTHCPackButtonRight");
			text = "Modo2";
			text2 = "200THC";
			text3 = string.Empty;
			text4 = "CostMoney";
			marketItem = ((Soomla.Store.PurchaseWithMarket)Soomla.Store.StoreInfo.GetPurchasableItemWithProductId("com.caldafen.iap.bonus_thc_150").PurchaseType).MarketItem;
			break;
		case AdvertisementTypes.BigBonusTHC:
			this.titleText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.BigBonusTHCTitle");
			this.descriptionText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.BigBonusTHCDescription");
			this.buttonLeft.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.BigBonusTHCButtonLeft");
			this.buttonRight.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.BigBonusTHCButtonRight");
			text = "Modo2";
			text2 = "250THC5000coins";
			text3 = string.Empty;
			text4 = "CostMoney";
			marketItem = ((Soomla.Store.PurchaseWithMarket)Soomla.Store.StoreInfo.GetPurchasableItemWithProductId("com.caldafen.iap.big_bonus_thc_150").PurchaseType).MarketItem;
			break;
		case AdvertisementTypes.AllUpgradesPack:
			this.titleText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.AllUpgradesPackTitle");
			this.descriptionText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.AllUpgradesPackDescription");
			this.buttonLeft.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.AllUpgradesPackButtonLeft");
			this.buttonRight.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.AllUpgradesPackButtonRight");
			text = "Modo2";
			// Only this offer fills the second item slot. Every other offer leaves item2Parent
			// empty apart from OutOfLives.
			text2 = "coinDoublerNoAds";
			text3 = "20000coins";
			text4 = "CostMoney";
			marketItem = ((Soomla.Store.PurchaseWithMarket)Soomla.Store.StoreInfo.GetPurchasableItemWithProductId("com.caldafen.iap.all_upgrades_pack").PurchaseType).MarketItem;
			break;
		case AdvertisementTypes.GetModo:
			this.titleText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.GetModoTitle");
			this.descriptionText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.GetModoDescription");
			this.buttonLeft.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.GetModoButtonLeft");
			this.buttonRight.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.GetModoButtonRight");
			text = "Modo2";
			break;
		case AdvertisementTypes.GetVinnie:
			this.titleText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.GetVinnieTitle");
			this.descriptionText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.GetVinnieDescription");
			this.buttonLeft.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.GetVinnieButtonLeft");
			this.buttonRight.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.GetModoButtonRight");
			text = "Vinnie1_ad";
			break;
		case AdvertisementTypes.ChampionsPack:
			this.titleText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.ChampionsPackTitle");
			this.descriptionText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.ChampionsPackDescription");
			this.buttonLeft.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.ChampionsPackButtonLeft");
			this.buttonRight.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.ChampionsPackButtonRight");
			text = "Vinnie1_ad";
			text2 = "1000THC10000coins";
			text3 = string.Empty;
			text4 = "CostMoney";
			marketItem = ((Soomla.Store.PurchaseWithMarket)Soomla.Store.StoreInfo.GetPurchasableItemWithProductId("com.caldafen.iap.champions_pack").PurchaseType).MarketItem;
			break;
		case AdvertisementTypes.COINDOUBLER:
			this.titleText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCRunnerPackTitle");
			this.descriptionText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.COINDOUBLERDescription");
			this.buttonLeft.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCStoryPackPass");
			this.buttonRight.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCRunnerPackButtonRight");
			text = "Vinnie1_ad";
			text2 = "COINDOUBLER";
			text3 = string.Empty;
			text4 = "CostMoney";
			marketItem = ((Soomla.Store.PurchaseWithMarket)Soomla.Store.StoreInfo.GetPurchasableItemWithProductId("com.caldafen.iap.coin_doubler").PurchaseType).MarketItem;
			break;
		case AdvertisementTypes.ADDONPACK:
			this.titleText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.NoAdsTitle");
			this.descriptionText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.NoAdsDescription");
			this.buttonLeft.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.THCStoryPackPass");
			this.buttonRight.text = SmartLocalization.LanguageManager.Instance.GetTextValue("advertisement.NoAdsButtonRight");
			text2 = "NoAds";
			text4 = "CostMoney";
			marketItem = ((Soomla.Store.PurchaseWithMarket)BMFMIAPStoreAssets.NO_ADS_LTVG.PurchaseType).MarketItem;
			break;
		}
		this.panelParent.SetActive(true);
		// If the named prefab is not in a Resources folder, Resources.Load returns null and
		// Instantiate throws. The panel is already active at that point.
		GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load(text, typeof(GameObject))) as GameObject;
		// Despite its name, localPosition holds the prefab's scale. Both the scale and the
		// position are read before reparenting, because setting transform.parent keeps the world
		// transform and changes the local values. Writing them back afterwards places the prefab
		// relative to its parent exactly as it was authored.
		Vector3 localPosition = gameObject.transform.localScale;
		Vector3 localPosition2 = gameObject.transform.localPosition;
		gameObject.transform.parent = this.characterParent.transform;
		gameObject.transform.localScale = localPosition;
		gameObject.transform.localPosition = localPosition2;
		if (text2 != string.Empty)
		{
			GameObject gameObject2 = UnityEngine.Object.Instantiate(Resources.Load(text2, typeof(GameObject))) as GameObject;
			localPosition = gameObject2.transform.localScale;
			localPosition2 = gameObject2.transform.localPosition;
			gameObject2.transform.parent = this.item1Parent.transform;
			// Item prefabs are shown at 60% of their authored scale. For example, a scale of (1,
			// 1, 1) becomes (0.6, 0.6, 0.6). The character on line 338 keeps its full scale.
			gameObject2.transform.localScale = localPosition * 0.6f;
			gameObject2.transform.localPosition = localPosition2;
		}
		if (text3 != string.Empty)
		{
			GameObject gameObject3 = UnityEngine.Object.Instantiate(Resources.Load(text3, typeof(GameObject))) as GameObject;
			localPosition = gameObject3.transform.localScale;
			localPosition2 = gameObject3.transform.localPosition;
			gameObject3.transform.parent = this.item2Parent.transform;
			gameObject3.transform.localScale = localPosition * 0.6f;
			gameObject3.transform.localPosition = localPosition2;
		}
		if (text4 != string.Empty)
		{
			GameObject gameObject4 = UnityEngine.Object.Instantiate(Resources.Load(text4, typeof(GameObject))) as GameObject;
			localPosition = gameObject4.transform.localScale;
			localPosition2 = gameObject4.transform.localPosition;
			gameObject4.transform.parent = this.item3Parent.transform;
			gameObject4.transform.localScale = localPosition * 0.6f;
			gameObject4.transform.localPosition = localPosition2;
			// The price label is replaced only for CostMoney items that have a market item. It
			// receives the store's localized price string, and the first tk2dTextMesh found under
			// the prefab is the one that gets it. If there is no text mesh, the label is left as
			// authored.
			if (text4 == "CostMoney" && marketItem != null)
			{
				tk2dTextMesh componentInChildren = gameObject4.GetComponentInChildren<tk2dTextMesh>();
				if (componentInChildren != null)
				{
					componentInChildren.text = marketItem.MarketPriceAndCurrency;
				}
			}
		}
	}
	/// <summary>
	/// The null check allows this to run from Start before panelParent is assigned.
	/// </summary>
	public void hideDialog()
	{
		if (this.panelParent != null)
		{
			this.panelParent.SetActive(false);
		}
	}
	/// <summary>
	/// This is the decline button. For every type it closes the panel. The paid pack offers and the
	/// character offers also start the level, while OutOfLives, NotEnoughCoinsForUpgrade,
	/// LifeDiscountPack and THC75pc only close.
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
	/// This is the accept button. The two shortage offers close and open the matching store tab.
	/// The pack offers start a Soomla purchase and leave the panel open. The character offers
	/// preselect a character and open the store screen.
	/// </summary>
	public void RightButtonPressed()
	{
		switch (this.adType)
		{
		case AdvertisementTypes.OutOfLives:
			this.panelParent.SetActive(false);
			// The IAP store is shown first, and then the tab is chosen inside it.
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
		// THC75pc has no purchase here, so this button does nothing for that offer.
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
			// The index chooses which character the store screen opens on: 1 for GetModo and 2 for
			// GetVinnie.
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
			BMFMIAPStoreAssets.NO_ADS_LTVG.Buy("Test");
			break;

		}
	}
}

/*
 * Fills one store entry's icon, title, description, price and buttons from a Soomla purchasable
 * item, then runs its purchase. Awake caches the tk2d components of the linked child objects. One
 * of the two view methods must run before buyItem, because each stores the shown item in pvi,
 * which buyItem reads. Prices in an in-game currency show the amount next to a currency icon.
 * Store-priced items show the market price string with the icon hidden. TryGetCurrencySymbol is a
 * standalone static helper that formats an amount for a currency symbol.
 */
using System.Linq;
using System.Globalization;
using UnityEngine;
using Soomla.Store;
using InfiniteRunner.Game;

public class IAPStoreItem : MonoBehaviour
{
	public GameObject iAPStoreItemIcon;
	tk2dSprite iAPStoreItemIconSprite;
	public GameObject quantityText;
	tk2dTextMesh quantityTextMesh;
	public GameObject quantity2Text;
	tk2dTextMesh quantity2TextMesh;
	public GameObject itemTitleText;
	tk2dTextMesh itemTitleTextMesh;
	public GameObject itemDescText;
	tk2dTextMesh itemDescTextMesh;
	public GameObject pickupCostText;
	tk2dTextMesh pickupCostTextMesh;
	public GameObject purchaseCurrencyIcon;
	tk2dSprite purchaseCurrencySprite;
	
	/// <summary>
	/// Item last passed to a view method; buyItem reads it, so it is null until a view method has
	/// run.
	/// </summary>
	PurchasableVirtualItem pvi;
	
	public GameObject buyButton;
	public GameObject shareButton;
	public GameObject ownedButton;


	/// <summary>
	/// Leftward shift applied to the price text for market-priced items, where the currency icon is
	/// hidden; it is subtracted on each such view call, so viewing twice on one entry moves the
	/// text twice.
	/// </summary>
	float PRICE_POSITION_REALCURRENCY_DIFF = 0.13f;

	static bool testingOnDevice = false;
	
	// Use this for initialization
	void Awake ()
	{
		// The title and description objects are optional and checked below, but these five must be
		// assigned or GetComponent is called on a null reference.
		iAPStoreItemIconSprite = iAPStoreItemIcon.GetComponent<tk2dSprite>();
		quantityTextMesh = quantityText.GetComponent<tk2dTextMesh>();
		quantity2TextMesh = quantity2Text.GetComponent<tk2dTextMesh>();
		pickupCostTextMesh = pickupCostText.GetComponent<tk2dTextMesh>();
		purchaseCurrencySprite = purchaseCurrencyIcon.GetComponent<tk2dSprite>();
		if(itemTitleText != null) {
			itemTitleTextMesh = itemTitleText.GetComponent<tk2dTextMesh>();
		}
		if(itemDescText != null) {
			itemDescTextMesh = itemDescText.GetComponent<tk2dTextMesh>();
		}
	}
	
	
	void Start ()
	{
		// Forces unit scale on start, whatever scale the object had when it was created.
		gameObject.transform.localScale = Vector3.one;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	//VIEWERS
	public void viewForCurrencyPack(VirtualCurrencyPack vcp){

		pvi = vcp;
		shareButton.SetActive(false);
		buyButton.SetActive(true);
		// The count is written but the text is hidden right after, so packs show their amount only
		// through the chosen icon and title.
		quantityTextMesh.text = "x" + vcp.CurrencyAmount;
		quantityText.SetActive(false);
		quantity2Text.SetActive(false);
		if(itemTitleTextMesh != null) {
			itemTitleTextMesh.text = vcp.Name;
		}
		if(itemDescTextMesh != null) {
			itemDescTextMesh.text = vcp.Description;
		}


		// Icon picked by currency and exact amount, e.g. a 1500-coin pack gets Shop_coins; any
		// other amount keeps whatever sprite the icon already had.
		if(vcp.CurrencyItemId == "currency_coin")
		{
			if(vcp.CurrencyAmount == 500)
			{
				iAPStoreItemIconSprite.SetSprite("HeaderMenu_Bar_CoinsIcon");
			}
			else if(vcp.CurrencyAmount == 1500)
			{
				iAPStoreItemIconSprite.SetSprite("Shop_coins");
			}
			else if(vcp.CurrencyAmount == 3500)
			{
				iAPStoreItemIconSprite.SetSprite("Shop_coin2");
			}
			else if(vcp.CurrencyAmount == 50000)
			{
				iAPStoreItemIconSprite.SetSprite("Shop_coins3");
			}
		}
		else if(vcp.CurrencyItemId == "currency_gem")
		{
			if(vcp.CurrencyAmount == 4)
			{
				iAPStoreItemIconSprite.SetSprite("HeaderMenu_Bar_THCsIcon");
			}
			else if(vcp.CurrencyAmount == 20)
			{
				iAPStoreItemIconSprite.SetSprite("Shop_THCs");
			}
			else if(vcp.CurrencyAmount == 150)
			{
				iAPStoreItemIconSprite.SetSprite("Shop_THCs2");
			}
			else if(vcp.CurrencyAmount == 400)
			{
				iAPStoreItemIconSprite.SetSprite("Shop_THCs3");
			}
		}

		// Virtual-currency prices show the amount with the matching currency icon; an unknown
		// target currency hides the icon but keeps the amount text.
		if(vcp.PurchaseType is PurchaseWithVirtualItem){
			//Price and currency
			PurchaseWithVirtualItem pwvi = vcp.PurchaseType as PurchaseWithVirtualItem;
			pickupCostTextMesh.text = pwvi.Amount.ToString();
			
			purchaseCurrencyIcon.SetActive(true);
			if (pwvi.TargetItemId == "currency_coin") {
				purchaseCurrencySprite.SetSprite ("HeaderMenu_Bar_CoinsIcon");
				
			} else if (pwvi.TargetItemId == "currency_gem") {
				purchaseCurrencySprite.SetSprite ("HeaderMenu_Bar_THCsIcon");
				if((DataManager.instance.GetTotalCoins(false) < pwvi.Amount) && (buyButton.GetComponentInChildren<tk2dSprite>() != null))
				{
					buyButton.GetComponentInChildren<tk2dSprite>().color = new Color(0.5f,0.5f,0.5f);
				}


			} else {
				purchaseCurrencyIcon.SetActive(false);
			}
		}
		else if (vcp.PurchaseType is PurchaseWithMarket){

			// The item is looked up again in StoreInfo by its item id and its PurchaseWithMarket
			// is read there; MarketPriceAndCurrency is the price string the store reports.
			PurchaseWithMarket pwm = StoreInfo.GetPurchasableItemWithProductId(vcp.ItemId).PurchaseType as PurchaseWithMarket;

			Vector3 costPosition = pickupCostTextMesh.transform.localPosition;
			costPosition.x -= PRICE_POSITION_REALCURRENCY_DIFF;
			pickupCostTextMesh.transform.localPosition = costPosition;


			purchaseCurrencyIcon.SetActive(false);

			pickupCostTextMesh.text = pwm.MarketItem.MarketPriceAndCurrency;
		}
	}

	/// <summary>
	/// Scans every non-neutral culture for a region whose currency symbol equals the given string,
	/// and formats cost in that culture's currency format ("c"). Cultures whose LCID cannot build a
	/// RegionInfo throw and are skipped. With no match it falls back to the amount, a space and the
	/// given string, and returns true on that path too.
	/// </summary>
	public static bool TryGetCurrencySymbol(string ISOCurrencySymbol, out string symbol, double cost)
	{
		Debug.LogWarning("ISOCurrencySymbol: " +ISOCurrencySymbol);
		CultureInfo[] cultures = CultureInfo.GetCultures(CultureTypes.AllCultures).Where(c => !c.IsNeutralCulture).ToArray();
		foreach (var culture in cultures)
		{
			try
			{
			var region = new RegionInfo(culture.LCID);
				if (region != null && region.CurrencySymbol == ISOCurrencySymbol)
				{
					symbol = cost.ToString("c", culture);
					return true;
				}
			}
			catch
			{ }
		}
		symbol = cost + " " + ISOCurrencySymbol;
		return true;
	}
	
	public void viewForVirtualGood(VirtualGood vg){
		pvi = vg;


		
		quantityText.SetActive(false);
		quantity2Text.SetActive(false);
		
		shareButton.SetActive(false);
		buyButton.SetActive(true);
		

		
		if(itemTitleTextMesh != null) {
			itemTitleTextMesh.text = vg.Name;
		}
		if(itemDescTextMesh != null) {
			itemDescTextMesh.text = vg.Description;
		}

		// Single-purchase goods: a positive balance means already owned, so Buy is swapped for the
		// owned marker.
		if(vg.ID == BMFMIAPStoreAssets.COIN_DOUBLER.ID || vg.ID == BMFMIAPStoreAssets.NO_ADS_LTVG.ID)
		{
			if(vg.GetBalance() > 0)
			{
				buyButton.SetActive(false);
				ownedButton.SetActive(true);
			}
		}

		if(vg.ID == BMFMIAPStoreAssets.LIVES_REFILL.ID || vg.ID ==  BMFMIAPStoreAssets.SINGLELIFE.ID ||  vg.ID == BMFMIAPStoreAssets.SINGLELIFEFREE.ID)
		{

			// Refill is hidden while any life remains; a single life is hidden at five or more
			// lives, e.g. 4 lives still shows Buy.
			if(vg.ID == BMFMIAPStoreAssets.LIVES_REFILL.ID && DataManager.instance.GetLives() > 0)
			{
				buyButton.SetActive(false);
			}
			if(vg.ID == BMFMIAPStoreAssets.SINGLELIFE.ID && DataManager.instance.GetLives() > 4)
			{
				buyButton.SetActive(false);
			}


			iAPStoreItemIconSprite.SetSprite("HeaderMenu_Bar_LifesIcon");

			quantity2Text.SetActive(true);
			// Only the refill sets the second quantity text; for single lives it keeps the text it
			// already had.
			if(vg.ID == BMFMIAPStoreAssets.LIVES_REFILL.ID)
			{
				quantity2TextMesh.text = "5";
			}
			
		}
		else if(vg.ID == BMFMIAPStoreAssets.COIN_DOUBLER.ID)
		{
			iAPStoreItemIconSprite.SetSprite("Shop_coindoubler");
		}
		else if(vg.ID == BMFMIAPStoreAssets.NO_ADS_LTVG.ID)
		{
			iAPStoreItemIconSprite.SetSprite("Shop_noadds");
		}

		// Checked before the purchase type, so these free goods always show FREE and the share
		// button instead of any price, and buyItem routes them to the social actions.
		if(vg.ID == BMFMIAPStoreAssets.SINGLELIFEFREE.ID || vg.ID == BMFMIAPStoreAssets.SINGLELIFEFREEINVITE.ID)
		{
			shareButton.SetActive(true);
			
			buyButton.SetActive(false);
			
			purchaseCurrencySprite.gameObject.SetActive(false);
			
			//Price symbol
			pickupCostTextMesh.text = "FREE";
		}
		else if(vg.PurchaseType is PurchaseWithVirtualItem)
		{
			
			//Price and currency
			PurchaseWithVirtualItem pwvi = vg.PurchaseType as PurchaseWithVirtualItem;
			pickupCostTextMesh.text = pwvi.Amount.ToString();
			
			purchaseCurrencyIcon.SetActive(true);
			if (pwvi.TargetItemId == "currency_coin") {
				purchaseCurrencySprite.SetSprite ("HeaderMenu_Bar_CoinsIcon");
				
			} else if (pwvi.TargetItemId == "currency_gem") {
				purchaseCurrencySprite.SetSprite ("HeaderMenu_Bar_THCsIcon");
				if((DataManager.instance.GetTotalCoins(false) < pwvi.Amount) && (buyButton.GetComponentInChildren<tk2dSprite>() != null))
				{
					buyButton.GetComponentInChildren<tk2dSprite>().color = new Color(0.5f,0.5f,0.5f);
				}

			} else {
				purchaseCurrencyIcon.SetActive(false);
			}

		}
		else if (vg.PurchaseType is PurchaseWithMarket){

			PurchaseWithMarket pwm = StoreInfo.GetPurchasableItemWithProductId(vg.ItemId).PurchaseType as PurchaseWithMarket;
			
			Vector3 costPosition = pickupCostTextMesh.transform.localPosition;
			costPosition.x -= PRICE_POSITION_REALCURRENCY_DIFF;
			pickupCostTextMesh.transform.localPosition = costPosition;
			
			
			purchaseCurrencyIcon.SetActive(false);

			pickupCostTextMesh.text = pwm.MarketItem.MarketPriceAndCurrency;
		}
	}
	
	
	public void buyItem(){

		// Order matters: the two free goods go to social sharing, a virtual price above the
		// current total opens the not-enough popup, and only the remaining cases reach Buy.
		if(pvi.ItemId == BMFMIAPStoreAssets.SINGLELIFEFREE.ID)
		{
			SocialManager.instance.shareForLifeReward();
		}
		else if(pvi.ID == BMFMIAPStoreAssets.SINGLELIFEFREEINVITE.ID)
		{
			SocialManager.instance.askForLifeFromFriends();
		}
		else if (pvi.PurchaseType is PurchaseWithVirtualItem && DataManager.instance.GetTotalCoins(false) < ((PurchaseWithVirtualItem)pvi.PurchaseType).Amount)
		{
			PopUpGUIController.instance.showPopup(PopUpType.infoScreen, "info.notenoughthcTitle", "info.notenoughthcDesc");
		}
		else{
			try {
				// The sound and loading panel follow only if Buy returns; they go to whichever
				// main-menu or in-game managers currently exist.
				pvi.Buy("Test");
				if(AudioManagerInGame.instance != null)
				{
					AudioManagerInGame.instance.PlaySoundEffect(SoundEffects.BoughtSFX);
				}
				if(AudioManagerMainMenu.instance != null)
				{
					AudioManagerMainMenu.instance.PlaySoundEffect(SoundEffectsMainMenu.BoughtSFX);
				}
				
				if(GUIManagerMainMenu.instance != null) {
					GUIManagerMainMenu.instance.buyingLoadingPanel.SetActive(true);

				}

				if(GUIManagerInGame.instance != null) {
					GUIManagerInGame.instance.buyingLoadingPanel.SetActive(true);
				}
				
			} catch (InsufficientFundsException) {
			}
		}
	}
}

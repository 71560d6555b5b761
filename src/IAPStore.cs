/*
 * Builds the in-game store list from the Soomla store assets and reacts to Soomla store events.
 * Awake attaches six handlers to the static StoreEvents, and OnDestroy removes the same six.
 * setupItemsTextures rebuilds every row: it scales the object to the screen, sizes the scroll
 * area, deletes the old rows, picks an item array by storeType, and lays out rows through addItem
 * in two ordering passes. The purchase handlers hide any loading panel and grant rewards through
 * DataManager or the store goods. They then rebuild the list without scrolling, so new balances
 * show in place.
 */
using UnityEngine;
using Soomla.Store;
using System.Collections.Generic;
using InfiniteRunner.Game;
using Soomla;
using GameAnalyticsSDK;

public class IAPStore : MonoBehaviour {

    /// <summary>
    /// The FIRST modes reorder the full list so one category leads. The two PREMIUM modes swap in a
    /// separate item array with a fixed length and scale. ALL keeps the asset order.
    /// </summary>
    public enum StoreType{
        ALL,
		PREMIUM_CURRENCY_ONLY,
        GEMSFIRST,
        COINSFIRST,
        LIVESFIRST,
        OTHERSFIRST,
		PREMIUM_CURRENCY_SALE_ONLY,
    }
    /// <summary>
    /// Vertical spacing between rows in local units, before the object is scaled; row i sits at y =
    /// i * -0.9.
    /// </summary>
    private const float LIST_ITEM_HEIGHT = 0.9f;
    /// <summary>
    /// Added to the rows' total height, before scaling, when the scroll content length is computed.
    /// </summary>
    private const float LIST_LENGTH_OFFSET = -2.9f;
public StoreType storeType = StoreType.ALL;
    public GameObject storeItemsParent;
    public GameObject storeItemsPrefab;
	public GameObject saleNotice;
    public GameObject scrollView;
    tk2dUIScrollableArea scrollArea;
    /// <summary>
    /// Screen width divided by 3.84, recomputed on every rebuild.
    /// </summary>
    float scaleFactor;
	/// <summary>
	/// Only the first store to wake is stored here; later instances still subscribe to events but
	/// leave this field alone.
	/// </summary>
	public static IAPStore instance;
	// Use this for initialization

	public void Awake(){
		if (instance == null) {
			instance = this;
		}
		
		// Handlers are attached on every instance. OnDestroy must remove exactly these, or the
		// static events keep referencing this object after it is destroyed.
		StoreEvents.OnCurrencyBalanceChanged += onCurrencyBalanceChanged;
		StoreEvents.OnItemPurchased += OnItemPurchased;
		StoreEvents.OnMarketPurchase += OnMarketPurchase;
		StoreEvents.OnMarketPurchaseCancelled += OnMarketPurchaseCancelled;
		StoreEvents.OnRestoreTransactionsFinished += OnRestoreTransactionsFinished;
		StoreEvents.OnGoodBalanceChanged += OnGoodBalanceChanged;
	}
	
	public void OnDestroy(){
		StoreEvents.OnCurrencyBalanceChanged -= onCurrencyBalanceChanged;
		StoreEvents.OnItemPurchased -= OnItemPurchased;
		StoreEvents.OnMarketPurchase -= OnMarketPurchase;
		StoreEvents.OnMarketPurchaseCancelled -= OnMarketPurchaseCancelled;
		StoreEvents.OnRestoreTransactionsFinished -= OnRestoreTransactionsFinished;
		StoreEvents.OnGoodBalanceChanged -= OnGoodBalanceChanged;
	}	
	
	void Start () {
		// Builds the list once on start, scrolled to the top, in whatever mode the inspector set.
		setupItemsTextures();
		if (saleNotice != null) {
			saleNotice.SetActive(false);
		}
	}
    #region PublicInterface
    /* IF THE STORE IS ALREADY VISIBLE IT CHANGES THE ARRAGEMENT OF STORE AND SORTS THEM IN THE REQUESTED MANNER */
    public void showGEMSStore()
    {
        // Each show method only changes the mode and rebuilds, which resets the scroll to the top;
        // the object's active state is left unchanged.
        storeType = StoreType.GEMSFIRST;
        setupItemsTextures();
    }

    public void showCOINSStore()
    {
        storeType = StoreType.COINSFIRST;
        setupItemsTextures();
    }

    public void showLIVESStore()
    {
        storeType = StoreType.LIVESFIRST;
        setupItemsTextures();
    }

    public void showOTHERSStore()
    {
        storeType = StoreType.OTHERSFIRST;
        setupItemsTextures();
    }

	/// <summary>
	/// Chooses one of the two premium-only arrays and toggles the sale notice to match. It rebuilds
	/// before activating the store, so the store opens already laid out.
	/// </summary>
	public void showTHCReviveStore(bool isSale){
		if (isSale) {
			storeType = StoreType.PREMIUM_CURRENCY_SALE_ONLY;
			saleNotice.SetActive(true);
		} else {
			storeType = StoreType.PREMIUM_CURRENCY_ONLY;
			saleNotice.SetActive(false);
		}

		setupItemsTextures();
		gameObject.SetActive (true);
	}


	#endregion
    #region StoreEvents
    /* The Purchasing is cancelled by the user */
    public void OnMarketPurchaseCancelled(PurchasableVirtualItem item)
    {
		// The loading panel can belong to either the main menu or the in-game GUI, so both are
		// checked and hidden before the failure popup.
		if (GUIManagerMainMenu.instance != null) {
			GUIManagerMainMenu.instance.buyingLoadingPanel.SetActive(false);
		}
		if (GUIManagerInGame.instance != null) {
			GUIManagerInGame.instance.buyingLoadingPanel.SetActive(false);
		}
		PopUpGUIController.instance.showPopup(PopUpType.purchaseFailed);
	}

	/// <summary>
	/// Takes the same closing steps as a cancelled purchase: it hides the loading panels and shows
	/// the failure popup.
	/// </summary>
	public void OnMarketItemsRefreshFailed(string errorMessage){
			if (GUIManagerMainMenu.instance != null) {
				GUIManagerMainMenu.instance.buyingLoadingPanel.SetActive(false);
			}
			if (GUIManagerInGame.instance != null) {
				GUIManagerInGame.instance.buyingLoadingPanel.SetActive(false);
			}
			PopUpGUIController.instance.showPopup(PopUpType.purchaseFailed);
	}
	
	/// <summary>
	/// The flag is ignored. If the all-upgrades pack is owned, its no-ads and coin-doubler goods
	/// are given again only when missing, so repeated restores never stack a second copy. The
	/// completion popup shows either way.
	/// </summary>
	public void OnRestoreTransactionsFinished(bool successIThink) {
		if (BMFMIAPStoreAssets.ALL_UPGRADES_PACK.GetBalance() > 0) {
			if(BMFMIAPStoreAssets.NO_ADS_LTVG.GetBalance() <= 0) {
				BMFMIAPStoreAssets.NO_ADS_LTVG.Give(1);
			}
			if(BMFMIAPStoreAssets.COIN_DOUBLER.GetBalance() <= 0) {
				BMFMIAPStoreAssets.COIN_DOUBLER.Give(1);
			}
		}
		PopUpGUIController.instance.showPopup(PopUpType.RestoreComplete);
	}
	
	public void OnUnexpectedStoreError(int errorCode){
		if (GUIManagerMainMenu.instance != null) {
			GUIManagerMainMenu.instance.buyingLoadingPanel.SetActive(false);
		}
		if (GUIManagerInGame.instance != null) {
			GUIManagerInGame.instance.buyingLoadingPanel.SetActive(false);
		}
		PopUpGUIController.instance.showPopup(PopUpType.purchaseFailed);
	}

    /* THE USER HAS PURCHASED AN ITEM IN THE STORE */
    public void OnMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra)
    {
		// Market purchases end here, and the loading panels are hidden first, as on the failure
		// paths.
		if (GUIManagerMainMenu.instance != null) {
			GUIManagerMainMenu.instance.buyingLoadingPanel.SetActive(false);
		}
		if (GUIManagerInGame.instance != null) {
			GUIManagerInGame.instance.buyingLoadingPanel.SetActive(false);
		}
		var pur = pvi.PurchaseType as PurchaseWithMarket;     
		// Every market purchase resets this revive count to zero through DataManager.
		DataManager.instance.setRevivesTHCWithoutPurchase(0);
		// Stays empty when the extras carry no receiptUrl entry, and is then passed as the order
		// id.
		string orderID = string.Empty;
		if(extra.ContainsKey("receiptUrl")) {
			Debug.Log ("recieptUrl key exists....getting data");
			orderID = extra["receiptUrl"];
			Debug.Log ("recieptUrl : " + orderID);
		}

		// Analytics takes the price in cents: a price string of "2.50" parses to 2.5 and becomes
		// 250.
		GameAnalytics.NewBusinessEventGooglePlay(pur.MarketItem.MarketCurrencyCode,(int)(float.Parse(pur.GetPrice())*100),"Market Purchase", pur.AssociatedItem.ItemId ,"Game",orderID);
		// Passing false keeps the current scroll position while the rows are rebuilt with the new
		// balances.
		setupItemsTextures(false);
		if (AdvertisementPopUp.instance != null) {
			AdvertisementPopUp.instance.hideDialog();
		}
		// The price is parsed again in whole units, so the spend total gets 2.5 for the example
		// above, not 250.
		float price = float.Parse(pur.GetPrice());
		DataManager.instance.addToSpend(price);

    }


    /* THE USER HAS PURCHASED AN ITEM IN THE STORE */
    public void OnItemPurchased(PurchasableVirtualItem pvi, string payload)
    {

		if (GUIManagerMainMenu.instance != null) {
			GUIManagerMainMenu.instance.buyingLoadingPanel.SetActive(false);
		}
		if (GUIManagerInGame.instance != null) {
			GUIManagerInGame.instance.buyingLoadingPanel.SetActive(false);
		}

		// Only purchases paid with another virtual item are logged here, as a design event of
		// value 1 named after the item id.
		if (pvi.PurchaseType is PurchaseWithVirtualItem) {
			GameAnalytics.NewDesignEvent("Purchased:" + pvi.ItemId,1f);
		}


	
		
		// These IDs are compared as literal strings. Any rename in the store assets must be
		// matched here, or the refill is silently skipped. Without the main menu (in a level) the
		// lives are added straight to the player's data.
		if (pvi.ItemId == "com.caldafen.lives_refill") {
			if (GUIManagerMainMenu.instance != null) GUIManagerMainMenu.instance.RefillPurchased(); else DataManager.instance.AdjustLives(5);
		}

		// A single life follows the same rule, adding one life instead of five.
		if (pvi.ItemId == "com.caldafen.singlelife") {
			if (GUIManagerMainMenu.instance != null) GUIManagerMainMenu.instance.SingleLifeRefillPurchased(); else DataManager.instance.AdjustLives(1);
		}
		
		// The discount pack grants the same as a full refill, but it is matched by its asset ID
		// rather than by a literal.
		if (pvi.ItemId == BMFMIAPStoreAssets.LIFE_DISCOUNT_PACK.ID) {
			if (GUIManagerMainMenu.instance != null) GUIManagerMainMenu.instance.RefillPurchased(); else DataManager.instance.AdjustLives(5);
		}
        // The three story pack variants give the same rewards: 12 with the flag false and 1500
        // with it true, as two separate calls.
        if (pvi.ItemId == BMFMIAPStoreAssets.THC_STORY_PACK.ID
			|| pvi.ItemId == BMFMIAPStoreAssets.THC_STORY_PACK2.ID
			|| pvi.ItemId == BMFMIAPStoreAssets.THC_STORY_PACK3.ID)
        {
            //deposit n coins
            DataManager.instance.AdjustTotalCoins(12, false);

            DataManager.instance.AdjustTotalCoins(1500, true);


        }

        // Runner packs credit 16 with the flag false and 500 with it true.
        if (pvi.ItemId == BMFMIAPStoreAssets.THC_RUNNER_PACK.ID
			|| pvi.ItemId == BMFMIAPStoreAssets.THC_RUNNER_PACK2.ID
			|| pvi.ItemId == BMFMIAPStoreAssets.THC_RUNNER_PACK3.ID)
        {
            //deposit n coins
            DataManager.instance.AdjustTotalCoins(16, false);

            DataManager.instance.AdjustTotalCoins(500, true);
        }

        // Every check is a separate if, so the ID is tested against each pack in turn; all reward
        // steps finish before the list is rebuilt.
        if (pvi.ItemId == BMFMIAPStoreAssets.LOW_THC_HIGH_COINS_PACK.ID)
        {
            //deposit n coins
            DataManager.instance.AdjustTotalCoins(4, false);

            DataManager.instance.AdjustTotalCoins(2000, true);
        }

        // This pack credits only the false-flag amount, 200.
        if (pvi.ItemId == BMFMIAPStoreAssets.BONUS_THC_150_PACK.ID)
        {
            //deposit n coins
            DataManager.instance.AdjustTotalCoins(200, false);            
        }

        if (pvi.ItemId == BMFMIAPStoreAssets.BIG_BONUS_THC_150_PACK.ID)
        {
            //deposit n coins
            DataManager.instance.AdjustTotalCoins(250, false);

            DataManager.instance.AdjustTotalCoins(5000, true);
        }

        

		// Besides 20000 on the true flag, this pack gives the same two goods that
		// OnRestoreTransactionsFinished gives again when they are missing.
		if (pvi.ItemId == BMFMIAPStoreAssets.ALL_UPGRADES_PACK.ID)
        {
            DataManager.instance.AdjustTotalCoins(20000, true);
			BMFMIAPStoreAssets.NO_ADS_LTVG.Give(1);
			BMFMIAPStoreAssets.COIN_DOUBLER.Give(1);
        }


		if (pvi.ItemId == BMFMIAPStoreAssets.CHAMPIONS_PACK.ID)
		{
			DataManager.instance.AdjustTotalCoins(10000, true);
			DataManager.instance.AdjustTotalCoins(1000, false);
		}
		// After the rewards, the list is rebuilt in place and any ad dialog is closed.
		setupItemsTextures(false);
		if (AdvertisementPopUp.instance != null) {
			AdvertisementPopUp.instance.hideDialog();
		}
			// When the revive panel is open, it is asked to check its cost again against the new
			// balances.
			if (ReviveGUIController.instance != null && ReviveGUIController.instance.gameObject.activeSelf) {
				ReviveGUIController.instance.checkForCostAvailable();
			}
		


	}
		

	/* THE CURRENCY BALANCE HAS BEEN CHANGED */
	public void onCurrencyBalanceChanged(VirtualCurrency virtualCurrency, int balance, int amountAdded){
		// A reference comparison with the coin currency asset; any other currency is passed as
		// false.
		bool isCoin = virtualCurrency == BMFMIAPStoreAssets.COIN_CURRENCY;
	// Without a main menu instance, the count display is not updated here.
	if (GUIManagerMainMenu.instance != null) {
			GUIManagerMainMenu.instance.SetCoinCount (balance, isCoin);
		}		
	}
	
	/* THE BALANCE FOR A VIRTUAL ITEM (GOOD, UPGRADE ETC) HAS CHANGED */
	public void OnGoodBalanceChanged(VirtualItem virtualItem, int balance, int amountAdded){
		

		// This free single-life good acts as a one-shot trigger. Each time a balance change finds
		// it above zero, one life refill is granted and one unit is taken back.
		if (virtualItem.ItemId == "com.caldafen.singlelifefree") {
			if(virtualItem.GetBalance() > 0) {
				GUIManagerMainMenu.instance.SingleLifeRefillPurchased();
				virtualItem.Take(1);
			}
		}
	}

    #endregion

    /// <summary>
    /// Adds one row at position i from the top using the prefab. Types are matched exactly with
    /// GetType, so a subclass not named in the list is not matched. Currency packs use a separate
    /// view method.
    /// </summary>
    void addItem(PurchasableVirtualItem pvi,int i)
    {
        if (typeof(VirtualGood) == pvi.GetType() || typeof(VirtualItem) == pvi.GetType() || typeof(SingleUsePackVG) == pvi.GetType() || typeof(SingleUseVG) == pvi.GetType() || typeof(LifetimeVG) == pvi.GetType())
        {
            GameObject newItem = (GameObject)Instantiate(storeItemsPrefab);
            IAPStoreItem newIAPitem = newItem.GetComponent<IAPStoreItem>();
            newItem.transform.parent = storeItemsParent.transform;
            // Row 3 sits at y = -2.7, before the store's scale is applied.
            newItem.transform.localPosition = new Vector3(0f, i * -LIST_ITEM_HEIGHT, 0f);
            newIAPitem.viewForVirtualGood((VirtualGood)pvi);
        }
        if (typeof(VirtualCurrencyPack) == pvi.GetType())
        {
            GameObject newItem = (GameObject)Instantiate(storeItemsPrefab);
            IAPStoreItem newIAPitem = newItem.GetComponent<IAPStoreItem>();
            newItem.transform.parent = storeItemsParent.transform;
            newItem.transform.localPosition = new Vector3(0f, i * -LIST_ITEM_HEIGHT, 0f);
            newIAPitem.viewForCurrencyPack((VirtualCurrencyPack)pvi);
        }
    }
    #region DisplayItemsForPurchase
    public void setupItemsTextures() { setupItemsTextures(true); }
    public void setupItemsTextures(bool scrollup)
    {
        // The scroll area and the scale factor are refreshed on every call rather than cached
        // once.
        scrollArea = scrollView.GetComponent<tk2dUIScrollableArea>();
        Rect screenBounds = tk2dCamera.Instance.ScreenExtents;
        float fixedBoundWidth = screenBounds.width;
        // The store is scaled to the screen: a width of 7.68 gives a factor of 2.
        scaleFactor = fixedBoundWidth / 3.84f;
        transform.localScale = new Vector3(scaleFactor, scaleFactor, scaleFactor);
		// true scrolls back to the top; the purchase handlers pass false to keep the user's place.
		if (scrollup) {
			scrollArea.Value = 0;
		}
        scaleFactor = (fixedBoundWidth / 3.84f);
        // The content length uses the full item count even in the FIRST modes: with 10 items and
        // factor 2 it is 3 + (10*0.9 - 2.9)*2 = 15.2.
        scrollArea.ContentLength = 3f + (BMFMIAPStoreAssets.GetAllItemsForIAPStore().Length * LIST_ITEM_HEIGHT + LIST_LENGTH_OFFSET) * scaleFactor;

        int objectsIndex = 0;

        // Destroy is deferred to the end of the frame, so removing children while walking the
        // transform is allowed. The old rows remain alongside the new ones until then.
        foreach (Transform child in storeItemsParent.transform)
        {
            Destroy(child.gameObject);
        }
        PurchasableVirtualItem[] items = BMFMIAPStoreAssets.GetAllItemsForIAPStore();
		// The premium modes replace the array and set a fixed length and scale, overriding the
		// values set above.
		if (storeType == StoreType.PREMIUM_CURRENCY_ONLY)
		{
			items = BMFMIAPStoreAssets.GetAllItemsForTHCIAPStore();
            scrollArea.ContentLength = 3.2f ;
            transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);

        }

		if (storeType == StoreType.PREMIUM_CURRENCY_SALE_ONLY)
		{
			items = BMFMIAPStoreAssets.GetAllItemsForTHC_SALE_IAPStore();
			scrollArea.ContentLength = 3.2f ;
			transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
			
		}
        // In the first pass, only items whose ID contains the lead category's word are added, by
        // case-sensitive substring match. A non-match decrements and then increments the index, so
        // objectsIndex counts only the rows placed. In ALL and the premium modes no branch adds,
        // and the index stays at 0.
        foreach (PurchasableVirtualItem pvi in items)
        {
            if (pvi.ID.Contains("thc") && storeType == StoreType.GEMSFIRST)
            {
                addItem(pvi, objectsIndex);
            }
            else if ((pvi.ID.Contains("coins")) && storeType == StoreType.COINSFIRST)
            {
                addItem(pvi, objectsIndex);
            }
            else if ((pvi.ID.Contains("lives") || pvi.ID.Contains("life")) && storeType == StoreType.LIVESFIRST)
            {
                addItem(pvi, objectsIndex);
            }
            else
            {
                // OTHERSFIRST leads with the items whose ID matches none of the four words.
                if (storeType == StoreType.OTHERSFIRST && !pvi.ID.Contains("thc") && !pvi.ID.Contains("coins") && !pvi.ID.Contains("lives") && !pvi.ID.Contains("life"))
                {
                    addItem(pvi, objectsIndex);
                }
                else
                {
                    objectsIndex--;
                }
            }
            objectsIndex++;
        }

        // The second pass adds the items left out of the first and continues the index. With
        // COINSFIRST and items thc_a, coins_b, life_c, pass one places coins_b at 0, and pass two
        // places thc_a at 1 and life_c at 2. In ALL mode every item reaches an adding branch,
        // which gives the asset order.
        foreach (PurchasableVirtualItem pvi in items)
        {
            if (pvi.ID.Contains("thc") && storeType != StoreType.GEMSFIRST)
            {
                addItem(pvi, objectsIndex);
            }
            else if ((pvi.ID.Contains("coins")) && storeType != StoreType.COINSFIRST)
            {
                addItem(pvi, objectsIndex);
            }
            else if ((pvi.ID.Contains("lives") || pvi.ID.Contains("life")) && storeType != StoreType.LIVESFIRST)
            {
                addItem(pvi, objectsIndex);
            }
            else if ((!pvi.ID.Contains("thc")) && (!pvi.ID.Contains("coins")) && (!pvi.ID.Contains("lives")) && (!pvi.ID.Contains("life")) && storeType != StoreType.OTHERSFIRST)
            {
                addItem(pvi, objectsIndex);
            }
            else
            {
                objectsIndex--;
            }
            objectsIndex++;
        }
    }
    #endregion
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Hides the store first, then tells the revive controller the purchase was abandoned.
	/// </summary>
	public void CloseReviveCostPanel()
    {
        gameObject.SetActive(false);

        ReviveGUIController.instance.IAPCancelled();
        //Close this game Object to show again ReviveCosts
    }
}

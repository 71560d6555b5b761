/*
 * Fills one store entry with a power-up's title, description, time text, image, level bar and
 * cost, all read from DataManager for a character and pickup pair, and handles buying an upgrade
 * for that pair. Awake caches the sprite and text components, so loadPickupItem relies on Awake
 * having run first. loadPickupItem keeps the two IDs that buyItem reuses later. A purchase
 * upgrades the power-up, deducts its cost from the coin total and asks the main menu GUI to
 * refresh the store item.
 */
using UnityEngine;

namespace InfiniteRunner.Game
{
	public class GUIStorePickup : MonoBehaviour
	{
		public GameObject pickupPreview;
		tk2dSprite pickupPreviewSprite;
		public GameObject pickupTitleText;
		tk2dTextMesh pickupTitleTextMesh;
		public GameObject pickupDescriptionText;
		tk2dTextMesh pickupDescriptionTextMesh;
		public GameObject pickupTimeText;
		tk2dTextMesh pickupTimeTextMesh;
		public GameObject pickupLevel1, pickupLevel2, pickupLevel3, pickupLevel4, pickupLevel5, pickupLevel6;
		public GameObject pickupCostText;
		tk2dTextMesh pickupCostTextMesh;
		public GameObject buyButton;
		/// <summary>
		/// Set by loadPickupItem and read by buyItem; both stay zero until an item has been loaded.
		/// </summary>
		int characterID;
		int pickupID;
		public GameObject priceBack;

		void Awake()
		{
			pickupPreviewSprite = pickupPreview.GetComponent<tk2dSprite>();
			pickupTitleTextMesh = pickupTitleText.GetComponent<tk2dTextMesh>();
			pickupDescriptionTextMesh = pickupDescriptionText.GetComponent<tk2dTextMesh>();
			pickupTimeTextMesh = pickupTimeText.GetComponent<tk2dTextMesh>();
			pickupCostTextMesh = pickupCostText.GetComponent<tk2dTextMesh>();
		}

		public void loadPickupItem(int thischaracterID, int thispickupID)
		{
			characterID = thischaracterID;
			pickupID = thispickupID;
			
			pickupTitleTextMesh.text = DataManager.instance.GetPowerUpTitle(characterID, pickupID);
			pickupDescriptionTextMesh.text = DataManager.instance.GetPowerUpDescription(characterID, pickupID);
			pickupTimeTextMesh.text = DataManager.instance.GetPowerUpTimeText(characterID, pickupID);
			pickupPreviewSprite.SetSprite(DataManager.instance.GetPowerUpImageName(characterID, pickupID));
			
			// Each level past a threshold recolours one more bar segment; for example, level 3
			// turns segments 1 and 2 red and segment 3 yellow, leaving segments 4 to 6 as they
			// were.
			var pickupLevel = DataManager.instance.GetPowerUpLevel(characterID, pickupID);
			if (pickupLevel > 0){
				pickupLevel1.GetComponent<tk2dSprite>().SetSprite("ProgressBar_Solo_R");
			}
			if (pickupLevel > 1){
				pickupLevel2.GetComponent<tk2dSprite>().SetSprite("ProgressBar_Solo_R");
			}
			if (pickupLevel > 2){
				pickupLevel3.GetComponent<tk2dSprite>().SetSprite("ProgressBar_Solo_Y");
			}
			if (pickupLevel > 3){
				pickupLevel4.GetComponent<tk2dSprite>().SetSprite("ProgressBar_Solo_Y");
			}
			if (pickupLevel > 4){
				pickupLevel5.GetComponent<tk2dSprite>().SetSprite("ProgressBar_Solo_G");
			}
			if (pickupLevel > 5){
				pickupLevel6.GetComponent<tk2dSprite>().SetSprite("ProgressBar_Solo_G");
			}
			
			var pickupCost = DataManager.instance.GetPowerUpCost(characterID, pickupID);
			// A cost of -1 hides the buy button, the price backing and the cost text instead of
			// showing a price.
			if (pickupCost == -1){
				buyButton.SetActive(false);
				priceBack.SetActive(false);
				pickupCostText.SetActive(false);
			}
			else{
				pickupCostTextMesh.text = pickupCost.ToString();
			}
			
			// At the tutorial step after the level 3 notice, only laser power-ups keep a visible
			// buy button.
			if (DataManager.instance.getTutorialIntroState()==TutorialIntroState.level3NoticeViewed){
				if (DataManager.instance.GetPowerUpType(characterID, pickupID)!=PowerUpTypes.Laser){
					buyButton.SetActive(false);
				}
			}
			transform.localScale = Vector3.one;
		}

		public void buyItem()
		{
			var pickupCost = DataManager.instance.GetPowerUpCost(characterID, pickupID);
			// Buys only when the cost is at most the coin total; otherwise a not-enough-coins
			// dialog opens.
			if (pickupCost <= DataManager.instance.GetTotalCoins(true)){
				DataManager.instance.UpgradePowerUp(characterID, pickupID);
				DataManager.instance.AdjustTotalCoins(-pickupCost, true);
				// Both the upgrade and the coin deduction finish before the store entry is
				// refreshed.
				GUIManagerMainMenu.instance.RefreshStoreItem();
				
				AudioManagerMainMenu.instance.PlaySoundEffect(SoundEffectsMainMenu.UpgradeSFX);
				
				// Buying a laser at this tutorial step moves the tutorial on to garageLaserBought.
				if (DataManager.instance.getTutorialIntroState()==TutorialIntroState.level3NoticeViewed){
					if (DataManager.instance.GetPowerUpType(characterID, pickupID) == PowerUpTypes.Laser){
						DataManager.instance.setTutorialIntroState(TutorialIntroState.garageLaserBought);
					}
				}
			}else{
				AdvertisementPopUp.instance.showDialog(AdvertisementTypes.NotEnoughCoinsForUpgrade);
			}
		}

		// Update is called once per frame
		void Update()
		{	
		}
	}
}

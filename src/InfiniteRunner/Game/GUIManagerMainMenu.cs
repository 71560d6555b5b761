/*
 * Drives the main-menu scene: the episode screen, the garage store, the top bar's lives, coins and
 * gems, the tutorial arrows, and the ad and in-app offer prompts. Awake publishes the single
 * instance, and Start then reads the other managers' singletons, scales panels to the screen width
 * and opens either the garage or the episode screen. ShowGUI is the single switch between screens
 * and records the current GUIState. The garage is rebuilt by RefreshStoreGUI and RefreshStoreItem
 * from DataManager data for selectedCharacterIndex. Update runs the button pulses, the life-refill
 * countdown and the tutorial arrow blinking from the persisted tutorial state.
 */
using UnityEngine;
using System;
using System.Collections;
using SmartLocalization;
using Soomla.Store;

namespace InfiniteRunner.Game
{
	public class GUIManagerMainMenu : MonoBehaviour {

		/// <summary>
		/// Vertical spacing between rows in the garage pickup list, used both to place each row and
		/// to grow the scroll length.
		/// </summary>
		private const float GARAGE_PICKUP_HEIGHT = 0.85f;
		private const float GARAGE_HEIGHT_BASE = 2.85f; // heights of itmes in the power up list
		/// <summary>
		/// Set in Awake; other code reaches the menu through this static, as loadLevelDelayed does.
		/// </summary>
		public static GUIManagerMainMenu instance = null;
		
		// reference to game manager
		private GameManager gameManager;
		private DataManager dataManager;
		private MissionManager missionManager;
		private CoinGUICollection coinGUICollection;
		private float deviceHeight;
		private float deviceWidth;
		
		
		/// <summary>
		/// Passed to UpgradePowerUp when the store is in power-up mode.
		/// </summary>
		private int currentCharacterId;
		
		public GameObject garageSelectedButton;
		public GameObject garageSelectButton;
		
		public GameObject buyingLoadingPanel;
		
		// GUI "Panels"
		public GameObject highScorePanel;
		public GameObject scaledPanels;
		public GameObject loadingPanel;
		public GameObject episodePanel;
		public GameObject storePanel;
		public GameObject storePanelScrollable;
		public GameObject storePanelPickupPrefab;
		public GameObject storePanelPickupsParent;

		public GameObject topPanel;
		
		public GameObject topPanelLives;
		public GameObject liveText;
		private tk2dTextMesh liveTextMesh;
		public GameObject lifeTimeText;
		private tk2dTextMesh lifeTimeTextMesh;

		public GameObject outOfLivesPanel;
		public GameObject outOfLivesPanelPlus;
		public GameObject outOfLivesPanelTimeText;
		private tk2dTextMesh outOfLivesPanelTimeTextMesh;

		public GameObject topPanelCoins;
		public GameObject coinsText;
		private tk2dTextMesh coinsTextMesh;
		public GameObject topPanelGems;
		public GameObject gemsText;
		private tk2dTextMesh gemsTextMesh;
		public GameObject topPanelMenuButton;
		
		public GameObject statsPanel;
		public GameObject missionsPanel;
		public GameObject inGameMissionsPanel;
		
		// store items
		public GameObject storeTitleText;
		private tk2dTextMesh storeTitleTextMesh;
		public GameObject storeMultiplierText;
		private tk2dTextMesh storeMultiplierTextMesh;
		
		public GameObject storeTab1;
		public GameObject storeTab2;
		
		public GameObject storeBack1;
		public GameObject storeBack2;
		public GameObject storeBack3;
		
		public GameObject storeBuyButton;
		public GameObject storeCost;
		private tk2dTextMesh storeCostTextMesh;

		/// <summary>
		/// Chooses the branch in PurchaseStoreItem; ShowGUI(Store) resets it to false each time the
		/// garage opens.
		/// </summary>
		bool storeSelectingPowerUp = false;
				
		[HideInInspector]
		public int selectedCharacterIndex = 0;
		public Transform storeCharacterPreviewTransform;
		private GameObject storeItemPreview;
		
		public GameObject menuBar;
		public Animator menuBarAnimator;

		private SocialManager social;

		
		// missions items
		public GameObject missionsBackToMainMenuButton;
		public GameObject missionsBackToEndGameButton;
		public UILabel missionsScoreMultiplier;
		public UILabel missionsActiveMission1;
		public UILabel missionsActiveMission2;
		public UILabel missionsActiveMission3;
		
		public GameObject menuButton;
		public GameObject episodeButton;
		public GameObject endlessButton;
		public GameObject extrasButton;
		public GameObject garageButton;
		public GameObject popupPanel;
		public GameObject gallerypopupPanel;	
		public GameObject iapPanel;
		public GameObject dropDownMenuPanel;
		public GameObject dropDownMenuIcon;
		public GameObject bottomBarPanel;
		
		private GUIState guiState;
		private bool tutorialShown = false;

		/// <summary>
		/// Index of the character currently instantiated in the preview; -1 means none, so the
		/// first SpawnCharacter call always builds one.
		/// </summary>
		private int activeCharacter = -1;
		private GameObject character;
		private Player.PlayerController playerController;
		
		public GameObject audioMusicOn;
		public GameObject audioMusicOff;
		public GameObject audioSFXOn;
		public GameObject audioSFXOff;
		
		public GameObject tutorialArrowLevel1;
		public GameObject tutorialArrowLevel2;
		public GameObject tutorialArrowLevel3;
		
		
		public GameObject tutorialArrowGarage;
		public GameObject tutorialArrowBottomBar;
		/// <summary>
		/// Seconds until the next tutorial-arrow toggle; starting at 4 delays the first blink by
		/// four seconds, after which Update toggles every second.
		/// </summary>
		float arrowBlinker = 4.0f;
		
		/// <summary>
		/// Pulse phase: 0 stops, 1 fades the sprite darker, 2 brightens it back.
		/// </summary>
		int pulseGalleryButton = 0;
		public tk2dSprite galleryButtonSprite;
		
		public GameObject garageButtonLeft;
		public GameObject garageButtonRight;
		public GameObject tutorialArrowInsideGarage;
		
		
		public GameObject tutorialArrowBottomBarRequiredPowerup;
		
		public GameObject powerUpRequiredPanel;
		public GameObject powerUpRequiredPanelTop;
		public GameObject powerUpRequiredPanelBottom;
		public tk2dTextMesh powerUpRequiredText;
		public GameObject powerUpRequiredCharacter;
		public tk2dSprite powerUpRequiredSpeechBox;
		public tk2dSprite powerUpRequiredSpeechTip;

		/// <summary>
		/// Same three-phase pulse as pulseGalleryButton, applied to garageButtonSprite when that
		/// sprite is set.
		/// </summary>
		int pulseGarageButton = 0;
		tk2dSprite garageButtonSprite;

		/// <summary>
		/// Guards StartEndlessGame so repeated taps start only one delayed load.
		/// </summary>
		bool levelStarting = false;
		public void OnLevelWasLoaded(int level)
		{
			// Logs only in debug builds, so release builds stay silent.
			if (Debug.isDebugBuild)
			{
				Debug.Log("Level Was Loaded");
			}
			
		}

		public GUIState getGuiState() {
			return guiState;
		}

		/// <summary>
		/// Runs before any Start, so other objects reading instance in their own Start find it set.
		/// </summary>
		public void Awake() {
			instance = this;
		}

		// Use this for initialization
		public void Start () {
	
			gameManager = GameManager.instance;
			dataManager = DataManager.instance;
			missionManager = MissionManager.instance;
			coinGUICollection = CoinGUICollection.instance;
			guiState = GUIState.Episodes;
			
			powerUpRequiredPanel.SetActive(false);
			powerUpRequiredPanelTop.SetActive(false);
			powerUpRequiredPanelBottom.SetActive(false);
			
			// Activating and then deactivating the panel runs its components' first-activation
			// callbacks while leaving it hidden.
			iapPanel.SetActive(true);
			iapPanel.SetActive(false);
			popupPanel.SetActive(true);
			gallerypopupPanel.SetActive(true);

			storePanel.SetActive(false);
			missionsPanel.SetActive(false);
			if(inGameMissionsPanel != null)
				inGameMissionsPanel.SetActive(false);
			episodePanel.SetActive(false);
			loadingPanel.SetActive(false);
			menuBar.SetActive(false);
			highScorePanel.SetActive(false);
			social = SocialManager.instance;
			
			// Screen extents come from the tk2d camera in world units, not pixels.
			Rect screenRect = tk2dCamera.Instance.ScreenExtents;
			
			deviceWidth = screenRect.width;
			deviceHeight = screenRect.height;
			
			// A width of 3.84 units gives scale 1; a width of 7.68 gives scale 2.
			float scale = deviceWidth / 3.84f;
			
			scaledPanels.transform.localScale = new Vector3 (scale, scale, 1);
			storePanel.transform.localScale = new Vector3(scale, scale, scale);
	
			topPanel.transform.localScale = new Vector3 (scale, scale, 1);
            		bottomBarPanel.transform.localScale = new Vector3 (scale, scale, scale);

            storeCharacterPreviewTransform.transform.localPosition = new Vector3(storeCharacterPreviewTransform.transform.localPosition.x, storeCharacterPreviewTransform.transform.localPosition.y, storeCharacterPreviewTransform.transform.localPosition.z);
            outOfLivesPanel.transform.localScale = new Vector3(scale, scale, scale);
            
            powerUpRequiredText.transform.localScale = new Vector3(scale, scale, 1);
            
			// The inverse scale, for example 0.5 at scale 2, is the reciprocal of the factor
			// applied to the other panels.
			powerUpRequiredPanel.transform.localScale = new Vector3(1.0f/scale, 1.0f/scale, 1);

			// Also resets the drop-down icon to its unflipped orientation.
			HideDropDownMenu();
			updateVolumes();
			

			liveTextMesh = liveText.GetComponent<tk2dTextMesh>();
			liveTextMesh.text = dataManager.GetLives().ToString();

			coinsTextMesh = coinsText.GetComponent<tk2dTextMesh>();
			lifeTimeTextMesh = lifeTimeText.GetComponent<tk2dTextMesh>();
			lifeTimeText.SetActive(false);
			
			// GetTotalCoins(true) feeds the coins label and GetTotalCoins(false) the gems label,
			// the same split SetCoinCount uses.
			coinsTextMesh.text = dataManager.GetTotalCoins(true).ToString();

			gemsTextMesh = gemsText.GetComponent<tk2dTextMesh>();
			storeTitleTextMesh = storeTitleText.GetComponent<tk2dTextMesh>();
			storeCostTextMesh =  storeCost.GetComponent<tk2dTextMesh>();
			gemsTextMesh.text = dataManager.GetTotalCoins(false).ToString();
	
			outOfLivesPanel.SetActive(false);
						
			outOfLivesPanelTimeTextMesh = outOfLivesPanelTimeText.GetComponent<tk2dTextMesh>();

			// setup store
			selectedCharacterIndex = dataManager.GetSelectedCharacter();
			storeMultiplierTextMesh = storeMultiplierText.GetComponent<tk2dTextMesh>();

			// The stored return state decides whether the garage reopens directly. Any other value
			// falls back to the episode screen, and Episodes is then written back.
			GUIState guistate = (GUIState)DataManager.instance.getGUIStateReturn();
			if(guistate == GUIState.Store) {
				ShowGUI(GUIState.Store);
			} else {
				episodePanel.SetActive(true);
				ShowGUI(GUIState.Episodes);

				DataManager.instance.setGUIStateReturn((int)GUIState.Episodes);
			}
			// These controllers are hidden only after their panels were activated above and their
			// instances read.
			PopUpGUIController.instance.gameObject.SetActive(false);
			GalleryPopUpGUIController.instance.gameObject.SetActive(false);
			
			

			// From start the welcome popup is shown once; both start and welcomeShown end as
			// welcomeShown, so a repeat visit does not show the popup again.
			TutorialIntroState tut_state = DataManager.instance.getTutorialIntroState();
			if(tut_state == TutorialIntroState.start  || tut_state == TutorialIntroState.welcomeShown){
				if(tut_state == TutorialIntroState.start) PopUpGUIController.instance.showPopup(PopUpType.welcomeToGame);
				DataManager.instance.setTutorialIntroState(TutorialIntroState.welcomeShown);
			}
			// An interstitial check runs when the menu opens, unless ads were disabled.
			if(dataManager.getGUIStateReturn() != -1 && dataManager.HasAdsDisabled() == false) {
				CheckForADDisplay();					
			}
			// Frees assets left unreferenced by the previous scene.
			Resources.UnloadUnusedAssets();
		}

		/// <summary>
		/// Hides all three parts of the power-up-required dialog together; ShowGUI calls this for
		/// the Store and Episodes screens.
		/// </summary>
		public void hidePowerUpRequiredDialog()
		{
			powerUpRequiredPanel.SetActive(false);
			powerUpRequiredPanelTop.SetActive(false);
			powerUpRequiredPanelBottom.SetActive(false);
		}
		
		/// <summary>
		/// Only six episode and level pairs set text and colours; any other pair keeps the previous
		/// text and colours and shows the default Modo2 prefab.
		/// </summary>
		public void showPowerUpRequiredDialog(int episodeID, int levelID)
		{
			ShowMenuBarBottom();
			powerUpRequiredPanel.SetActive(true);
			powerUpRequiredPanelTop.SetActive(true);
			powerUpRequiredPanelBottom.SetActive(true);
			
			string character_prefab = "Modo2";
			
			if(episodeID == 0 && levelID == 2)
			{
				powerUpRequiredText.text = LanguageManager.Instance.GetTextValue("level3.locked");
				character_prefab = "ThrottleBike2";
				powerUpRequiredSpeechBox.color = IntroManager.getColorFromEnum(TextBubbleColor.Modo_blue);
				powerUpRequiredSpeechTip.color = IntroManager.getColorFromEnum(TextBubbleColor.Modo_blue);
				// Viewing the level-3 notice advances the tutorial, which makes Update blink the
				// garage arrows and makes ShowGUI(Store) hide the character switch buttons.
				if(dataManager.getTutorialIntroState() == TutorialIntroState.level2Completed) {
					dataManager.setTutorialIntroState(TutorialIntroState.level3NoticeViewed);
				}
			}
			else if(episodeID == 0 && levelID == 6)
			{
				powerUpRequiredText.text = LanguageManager.Instance.GetTextValue("level7.locked");
				character_prefab = "ThrottleBike2";
				powerUpRequiredSpeechBox.color = IntroManager.getColorFromEnum(TextBubbleColor.Throttle_yellow);
				powerUpRequiredSpeechTip.color = IntroManager.getColorFromEnum(TextBubbleColor.Throttle_yellow);
			}
			else if(episodeID == 0 && levelID == 10)
			{
				powerUpRequiredText.text = LanguageManager.Instance.GetTextValue("level11.locked");
				character_prefab = "ThrottleBike2";
				powerUpRequiredSpeechBox.color = IntroManager.getColorFromEnum(TextBubbleColor.Throttle_yellow);
				powerUpRequiredSpeechTip.color = IntroManager.getColorFromEnum(TextBubbleColor.Throttle_yellow);
			}
			else if(episodeID == 1 && levelID == 2)
			{
				powerUpRequiredText.text = LanguageManager.Instance.GetTextValue("e2level3.locked");
				character_prefab = "VinnieBike2";
				powerUpRequiredSpeechBox.color = IntroManager.getColorFromEnum(TextBubbleColor.Vinnie_red);
				powerUpRequiredSpeechTip.color = IntroManager.getColorFromEnum(TextBubbleColor.Vinnie_red);
			}
			else if(episodeID == 1 && levelID == 6)
			{
				powerUpRequiredText.text = LanguageManager.Instance.GetTextValue("e2level7.locked");
				character_prefab = "Modo2";
				powerUpRequiredSpeechBox.color = IntroManager.getColorFromEnum(TextBubbleColor.Modo_blue);
				powerUpRequiredSpeechTip.color = IntroManager.getColorFromEnum(TextBubbleColor.Modo_blue);
			}
			else if(episodeID == 1 && levelID == 11)
			{
				powerUpRequiredText.text = LanguageManager.Instance.GetTextValue("e2level12.locked");
				character_prefab = "ThrottleBike2";
				powerUpRequiredSpeechBox.color = IntroManager.getColorFromEnum(TextBubbleColor.Throttle_yellow);
				powerUpRequiredSpeechTip.color = IntroManager.getColorFromEnum(TextBubbleColor.Throttle_yellow);
			}
			// Destroy is deferred to the end of the frame, so childCount stays fixed and the index
			// loop reaches every old child.
			for(int i = 0; i < powerUpRequiredCharacter.transform.childCount; i++) {
				Destroy(powerUpRequiredCharacter.transform.GetChild(i).gameObject);
			}
			// The prefab name is resolved from a Resources folder and parented at the local origin
			// of the dialog's character slot.
			GameObject character = Instantiate(Resources.Load(character_prefab, typeof(GameObject))) as GameObject;
			character.transform.parent = powerUpRequiredCharacter.transform;
			character.transform.localPosition = Vector3.zero;
		
		}
		
		public void HideMenuBarBottom()
		{
			bottomBarPanel.SetActive(false);
		}
		
		public void ShowMenuBarBottom()
		{
			bottomBarPanel.SetActive(true);
		}
		
		/// <summary>
		/// Closes whichever advertisement dialog is open, not only the out-of-lives one.
		/// </summary>
		public void hideOutOfLives()
		{
			AdvertisementPopUp.instance.hideDialog();
		}
					
		public void HideDropDownMenu() {
			dropDownMenuPanel.SetActive(false);
			dropDownMenuIcon.transform.localScale = new Vector3(1, 1, 1);
		}
		/// <summary>
		/// A y-scale of -1 flips the drop-down icon while the menu is open.
		/// </summary>
		public void ToggleDropDownMenu() {
			if(dropDownMenuPanel.activeSelf) {
				dropDownMenuPanel.SetActive(false);
				dropDownMenuIcon.transform.localScale = new Vector3(1, 1, 1);
			}
			else {
				// ShowGUI hides the drop-down first, so the panel must be activated after this
				// call or it would stay closed.
				ShowGUI(GUIState.Episodes);
				dropDownMenuPanel.SetActive(true);
				dropDownMenuIcon.transform.localScale = new Vector3(1, -1, 1);
				MenuBarManager.instance.Reset();
				hideLeaderboards();


			}
		}
		
		void setupTutorialStep1()
		{
			
		}
		/// <summary>
		/// Waits delay seconds of frame time, shows the loading screen, waits another 3.5 seconds,
		/// then loads the scene.
		/// </summary>
		IEnumerator loadLevelDelayed(float delay, string level) {
			float counter = 0.0f;
			while(counter < delay)
			{
				counter += Time.deltaTime;
				yield return new WaitForEndOfFrame();

			}
			// Goes through the static instance rather than this, so it acts on whichever menu set
			// instance in Awake.
			GUIManagerMainMenu.instance.ShowGUI(GUIState.Loading);
			

			counter = 0.0f;
			while(counter < 3.5f)
			{
				counter += Time.deltaTime;
				yield return new WaitForEndOfFrame();
			}
						
			// Loading a new scene ends this coroutine along with the menu, so levelStarting is
			// never reset here.
			Application.LoadLevel(level);	
		}
		
		public void StartEndlessGame() {
			if(!levelStarting) {
				levelStarting = true;
				DataManager.instance.setGUIStateReturn((int)GUIState.Episodes);
				// Episode index 0 loads scene "level_endless_E1", index 1 loads
				// "level_endless_E2".
				StartCoroutine(loadLevelDelayed(1.5f, "level_endless_E" + (dataManager.getCurrentEpisode() + 1)));
			}
		}

		
		public void SingleLifeRefillPurchased() {
			// The label then shows the stored count after the single life is added.
			DataManager.instance.AdjustLives(1);
			AdvertisementPopUp.instance.hideDialog();
			setLivesCount(DataManager.instance.GetLives());
		}
		public void RefillPurchased() {
			DataManager.instance.AdjustLives(5);
			AdvertisementPopUp.instance.hideDialog();
			// The label is set to 5 directly rather than read back from DataManager.
			setLivesCount(5);
		}

		public void setLivesCount(int lives)
		{
			// Unity's object test is false before Start assigns the mesh or after it is destroyed,
			// so early calls do nothing.
			if(liveTextMesh)
			{
				liveTextMesh.text = lives.ToString();
			}
		
		}

		/// <summary>
		/// primaryCoins true updates the coins label and false updates the gems label; missing
		/// meshes are skipped.
		/// </summary>
		public void SetCoinCount(int coins, bool primaryCoins) {
				if(primaryCoins)
				{
					if(coinsTextMesh) {
						coinsTextMesh.text = coins.ToString();
					}

				}
				else
				{
					if(gemsTextMesh) {
						gemsTextMesh.text = coins.ToString();
					}

				}
		}
		
		
		
		/// <summary>
		/// Rebuilds only when the shown index changed, so repeated refreshes keep the same preview
		/// object.
		/// </summary>
		private void SpawnCharacter() {
			if(activeCharacter == selectedCharacterIndex) {
				return;
			}
			else {
				if(character != null) {
				Destroy(character);
				}
				activeCharacter = selectedCharacterIndex;
				character = Instantiate(dataManager.GetCharacterGaragePrefab(activeCharacter)) as GameObject;
				Vector3 pos = character.transform.localPosition;
				// Setting parent keeps the world position, so the prefab's own local position is
				// saved first and restored after reparenting.
				character.transform.parent = storeCharacterPreviewTransform;
				character.transform.localPosition = pos;
				character.transform.localScale = Vector3.one;
			}
		}
		
		public void showLeaderboards()
		{
			HideDropDownMenu();
			highScorePanel.SetActive(true);
			// Leaderboards are numbered from 1, hence the episode index plus one.
			HighScorePanel.instance.showGlobal(dataManager.getCurrentEpisode()+1);
			bottomBarPanel.SetActive(true);
		}
		
		public void hideLeaderboards()
		{
			highScorePanel.SetActive(false);
			bottomBarPanel.SetActive(false);
		}
		
		/// <summary>
		/// guiState is assigned only after the switch, so each case still sees the previous screen;
		/// states without a case only record the new value.
		/// </summary>
		public void ShowGUI(GUIState state) {
			HideDropDownMenu();

			switch (state) {
			case GUIState.Loading:
				bottomBarPanel.SetActive(false);
				// Re-entering Loading from Loading skips the music, sound and animation, so they
				// fire once per load.
				if(guiState != GUIState.Loading) {
					AudioManagerMainMenu.instance.PlayBackgroundMusic(BackgroundMusicMainMenu.episode, false);
					AudioManagerMainMenu.instance.PlaySoundEffect(SoundEffectsMainMenu.TransitionSFX);


					loadingPanel.SetActive(true);
					loadingPanel.GetComponent<Animator>().SetTrigger("animate");
				}
				break;
			case GUIState.Store:
				hidePowerUpRequiredDialog();
				// During these two tutorial states the switch buttons are hidden, keeping the
				// player on the character shown.
				if(dataManager.getTutorialIntroState() == TutorialIntroState.level2Completed || dataManager.getTutorialIntroState() == TutorialIntroState.level3NoticeViewed) {
					
					garageButtonLeft.SetActive(false);
					garageButtonRight.SetActive(false);
					
				}
				else {
					tutorialArrowInsideGarage.SetActive(false);
					garageButtonLeft.SetActive(true);
					garageButtonRight.SetActive(true);
				}
				
				bottomBarPanel.SetActive(true);
				AudioManagerMainMenu.instance.PlayBackgroundMusic(BackgroundMusicMainMenu.garage, true);
				EpisodeManager.instance.hideEpisodeScreen();

				episodePanel.SetActive(false);
				storePanel.SetActive(true);
				
				// Opening the garage always returns to character mode before the panels are
				// rebuilt.
				storeSelectingPowerUp = false;
				RefreshStoreGUI();
				
				RefreshStoreItem();
				break;
			case GUIState.Episodes:
				// A new gallery item starts the pulse; otherwise the pulse stops and the sprite
				// returns to full brightness.
				if(dataManager.isGalleryNewToLookedAt()) {
					pulseGalleryButton = 1;
				}
				else {
					pulseGalleryButton = 0;
					Color originalColor = galleryButtonSprite.color;
					originalColor.r = originalColor.b = originalColor.g =originalColor.g = 1;
					galleryButtonSprite.color = originalColor;
				}
				if(dataManager.getTutorialIntroState() == TutorialIntroState.level2Completed) {
				
				
				}
				else {
					tutorialArrowGarage.SetActive(false);
				}


				MenuBarManager.instance.Reset();
				hideLeaderboards();
				hidePowerUpRequiredDialog();

				AudioManagerMainMenu.instance.PlayBackgroundMusic(BackgroundMusicMainMenu.episode, true);
				episodePanel.SetActive(true);
				EpisodeManager.instance.showEpisodeScreen();
				bottomBarPanel.SetActive(false);
				storePanel.SetActive(false);
				break;
			case GUIState.Missions:
				// The back-to-main-menu button is hidden and the back-to-end-game button shown.
				missionsBackToMainMenuButton.SetActive(false);
				missionsBackToEndGameButton.SetActive(true);
					
				// The three labels show mission slots 0, 1 and 2 through DataManager's description
				// text.
				missionsScoreMultiplier.text = String.Format("{0}x", missionManager.GetScoreMultiplier());
				missionsActiveMission1.text = dataManager.GetMissionDescription(missionManager.GetMission(0));
				missionsActiveMission2.text = dataManager.GetMissionDescription(missionManager.GetMission(1));
				missionsActiveMission3.text = dataManager.GetMissionDescription(missionManager.GetMission(2));
				break;
			case GUIState.Extras:
				PopUpGUIController.instance.showPopup(PopUpType.demoArea);
				break;
				
			}
			
			guiState = state;
		}
		
		// a custom ss3d GUI helper function that enables all components of 
		// a specific gameobject after a sepcifid amount of time has passed
		
		IEnumerator EnableComponents(float length, Component[] components) {
			yield return new WaitForSeconds (length);
			// Each entry is cast to MonoBehaviour, so any other component type makes the cast
			// throw.
			for (int i = 0; i < components.Length; i++) {
				((MonoBehaviour)components[i]).enabled = true;
			}
		}
		
		/// <summary>
		/// Wraps forward: with three characters, index 2 goes to 0.
		/// </summary>
		public void nextCharacter() {
			selectedCharacterIndex++;
			
			if (selectedCharacterIndex >= dataManager.GetCharacterCount()) {
				selectedCharacterIndex = 0;
			}
			
			RefreshStoreGUI(); 
			
			RefreshStoreItem();
			
			// A scroll Value of 0 resets the list to its start for the new character.
			storePanelScrollable.GetComponent<tk2dUIScrollableArea>().Value = 0.0f;
		}
		
		public void previousCharacter() {
			
			selectedCharacterIndex--;
			if (selectedCharacterIndex < 0) {
				// Wraps backward: with three characters, index 0 goes to 2.
				selectedCharacterIndex = dataManager.GetCharacterCount() - 1;
			}
			
			RefreshStoreGUI();
			RefreshStoreItem();
			storePanelScrollable.GetComponent<tk2dUIScrollableArea>().Value = 0.0f;
		}
		
		/// <summary>
		/// Recolours the garage from the shown character's two theme colours, refreshes both
		/// currency labels and ends by rebuilding the item area.
		/// </summary>
		public void RefreshStoreGUI() {
			gemsTextMesh.text = dataManager.GetTotalCoins(false).ToString();
			coinsTextMesh.text = dataManager.GetTotalCoins(true).ToString();

		
			tk2dSlicedSprite sprite = storeTab1.GetComponent<tk2dSlicedSprite>();
			sprite.color = dataManager.GetCharacterColor1(selectedCharacterIndex);

			
			tk2dSlicedSprite sprite2 = storeTab2.GetComponent<tk2dSlicedSprite>();
			// The second tab keeps a fixed dark grey for every character.
			sprite2.color = new Color32(23, 23, 23, 255);
			
			GameObject storeBackground = storeBack1;
			storeBackground.GetComponent<tk2dSlicedSprite>().color = dataManager.GetCharacterColor1(selectedCharacterIndex);
			
			GameObject storeBackgroundTop = storeBack2;
			storeBackgroundTop.GetComponent<tk2dSprite>().color = dataManager.GetCharacterColor2(selectedCharacterIndex);
			
			GameObject storeBackgroundBottom = storeBack3;
			storeBackgroundBottom.GetComponent<tk2dSlicedSprite>().color = dataManager.GetCharacterColor2(selectedCharacterIndex);
			
			
			int cost = dataManager.GetCharacterCost(selectedCharacterIndex);
			// A cost of -1 marks a character that can be selected without buying, so the buy
			// button is hidden and no price written.
			storeBuyButton.SetActive(!(cost == -1));
			if(cost != -1) {
				storeCostTextMesh.text = cost.ToString();
			}
			
			storeTitleTextMesh.text = dataManager.GetCharacterTitle(selectedCharacterIndex);
			RefreshStoreItem();
		}
		
		
		/// <summary>
		/// Saves the shown character as selected and swaps the select button for the selected
		/// button at once, without a full refresh.
		/// </summary>
		public void SelectCurrentBiker() {
			dataManager.SetSelectedCharacter(selectedCharacterIndex);
			garageSelectedButton.SetActive(true);
			garageSelectButton.SetActive(false);
		}
		
		/// <summary>
		/// Rebuilds the multiplier text, the select buttons, the preview and the pickup rows from
		/// scratch on each call.
		/// </summary>
		public void RefreshStoreItem() {
			if (storeItemPreview != null) {
				Destroy(storeItemPreview);
			}
			
			// One decimal place: a multiplier of 1.5 shows "x1.5" and 2 shows "x2.0".
			storeMultiplierTextMesh.text = "x" + dataManager.GetScoreMultiplier(selectedCharacterIndex).ToString("F1");
			
			if(dataManager.GetSelectedCharacter() == selectedCharacterIndex) {
				garageSelectedButton.SetActive(true);
				garageSelectButton.SetActive(false);
			}
			else {
				garageSelectedButton.SetActive(false);
				int cost = dataManager.GetCharacterCost(selectedCharacterIndex);
				// A character that still costs coins shows neither select button, leaving only the
				// buy button.
				if(cost == -1) {
					garageSelectButton.SetActive(true);
				}
				else {
					garageSelectButton.SetActive(false);
				}
			}
			
			storeCharacterPreviewTransform.gameObject.SetActive(true);
			SpawnCharacter();

			for(int i=0; i<storePanelPickupsParent.transform.childCount; i++) {
				Destroy(storePanelPickupsParent.transform.GetChild(i).gameObject);
			}

			
			int displayOffset = 0;
			// Entries with a null title are skipped without advancing displayOffset, so rows stay
			// evenly packed.
			for (int i = 0; i < dataManager.GetPowerUpCount(selectedCharacterIndex); i++) {
				if(dataManager.GetPowerUpTitle(selectedCharacterIndex, i) != null) {
					GameObject storePickupObject = Instantiate(storePanelPickupPrefab) as GameObject;
					GUIStorePickup storePickup = storePickupObject.GetComponent<GUIStorePickup>();
					storePickupObject.transform.parent = storePanelPickupsParent.transform;
					// Shown rows sit at y = 1.15, 0.30, -0.55 and so on, each 0.85 lower than the
					// last.
					storePickupObject.transform.localPosition = new Vector3(0, 1.15f - displayOffset*GARAGE_PICKUP_HEIGHT, 0);
					storePickup.loadPickupItem(selectedCharacterIndex, i);
					displayOffset++;
				}
			}
			
			float scale = deviceWidth / 3.84f;
			// The length counts the rows shown. For example, 3 rows at scale 1 give 2.85 + 3*0.85 =
			// 5.4.
			storePanelScrollable.GetComponent<tk2dUIScrollableArea>().ContentLength = GARAGE_HEIGHT_BASE + displayOffset*GARAGE_PICKUP_HEIGHT*scale;
		}

		/// <summary>
		/// Sets the layer of every descendant recursively, but not of obj itself.
		/// </summary>
		void ChangeLayers(Transform obj, int layer) {
			foreach(Transform child in obj) {
				child.gameObject.layer = layer;
				ChangeLayers(child, layer);
			}
		}

		/// <summary>
		/// In character mode the selected button is shown first; RefreshStoreGUI then resets the
		/// buttons from the saved data, which corrects them if the purchase failed.
		/// </summary>
		public void PurchaseStoreItem() {
			if(storeSelectingPowerUp) {
				dataManager.UpgradePowerUp(currentCharacterId, selectedCharacterIndex);
			}
			else {
				garageSelectedButton.SetActive(true);
				
				PurchaseCharacter(selectedCharacterIndex);
				// Runs after PurchaseCharacter, so a successful purchase is already saved as
				// selected and this call changes nothing; after a failed purchase it changes
				// selection only for a character needing no purchase.
				SelectCharacter(selectedCharacterIndex);
			}
			
			
			
			RefreshStoreGUI();
		}
		
		/// <summary>
		/// Selects only characters needing no purchase, and skips the write when the character is
		/// already selected.
		/// </summary>
		public void SelectCharacter(int character) {
			int cost = dataManager.GetCharacterCost(character);
			if( cost == -1 && dataManager.GetSelectedCharacter() != character) {
				dataManager.SetSelectedCharacter(character);
			}
			
		}
		
		public void PurchaseCharacter(int character) {
			int cost = dataManager.GetCharacterCost(character);
			
			// Equal coins suffice: 500 coins buys a character costing 500 and leaves 0.
			if (dataManager.GetTotalCoins(true) < cost) {

				AdvertisementPopUp.instance.showDialog(AdvertisementTypes.NotEnoughCoinsForUpgrade);
				return;
			}
			
			// Ownership and selection are saved before the coins are deducted.
			dataManager.PurchaseCharacter(character);
			dataManager.SetSelectedCharacter(character);
			dataManager.AdjustTotalCoins(-(cost), true);
		}
		
		
		
		public void RemoveStoreItemPreview() {
			if (storeItemPreview != null) {
				Destroy(storeItemPreview);
			}
		}
		
		/// <summary>
		/// Each setting drives a pair of icons, exactly one of which is visible.
		/// </summary>
		public void updateVolumes() {
			
			if(!dataManager.getAudioMusicOn()){
				audioMusicOn.SetActive(false);
				audioMusicOff.SetActive(true);
			}
			else {
				audioMusicOn.SetActive(true);
				audioMusicOff.SetActive(false);
			}
			
			if(!dataManager.getAudioSFXOn()){
				audioSFXOn.SetActive(false);
				audioSFXOff.SetActive(true);

			}
			else {
				audioSFXOn.SetActive(true);
				audioSFXOff.SetActive(false);
			}
		}
		// Update is called once per frame
		public void Update () {
			if(garageButtonSprite != null) {
				// Brightness falls 0.5 per second until red drops below 0.4, about 1.2 seconds
				// from full, then rises back to 1.0 and repeats.
				Color originalColor = garageButtonSprite.color;
				
				if(pulseGarageButton == 1) {
					originalColor.r = originalColor.b = originalColor.g = originalColor.g - 0.5f * Time.deltaTime;
					if(originalColor.r < 0.4f) {
						pulseGarageButton = 2;
					}
					garageButtonSprite.color = originalColor;
				}
				else if(pulseGarageButton == 2) {
					originalColor.r = originalColor.b = originalColor.g = originalColor.g + 0.5f * Time.deltaTime;
					if(originalColor.r >= 1.0f) {
						pulseGarageButton = 1;
					}
					garageButtonSprite.color = originalColor;
				}
			}
			
			if(galleryButtonSprite != null) {
				Color originalColor = galleryButtonSprite.color;
				
				if(pulseGalleryButton == 1) {
					originalColor.r = originalColor.b = originalColor.g = originalColor.g - 0.5f * Time.deltaTime;
					if(originalColor.r < 0.4f) {
						pulseGalleryButton = 2;
					}
					galleryButtonSprite.color = originalColor;
				}
				else if(pulseGalleryButton == 2) {
					originalColor.r = originalColor.b = originalColor.g = originalColor.g + 0.5f * Time.deltaTime;
					if(originalColor.r >= 1.0f) {
						pulseGalleryButton = 1;
					}
					galleryButtonSprite.color = originalColor;
				}
			}
			
			
			// With fewer than five lives the refill countdown and the plus icon are shown; at five
			// or more both are hidden.
			if(dataManager.GetLives() < 5) {
				lifeTimeText.SetActive(true);
				outOfLivesPanelPlus.SetActive(true);
				TimeSpan ts = dataManager.getTimeToLife();
				
				// Seconds under 10 get a leading zero, so 4 minutes 7 seconds shows "04:07" and 4
				// minutes 35 seconds shows "04:35".
				if(ts.Seconds < 10) {
					lifeTimeTextMesh.text = "0"+ts.Minutes.ToString()+":0"+ts.Seconds.ToString();
				}
				else {
					lifeTimeTextMesh.text = "0"+ts.Minutes.ToString()+":"+ts.Seconds.ToString();
				}
				outOfLivesPanelTimeTextMesh.text = lifeTimeTextMesh.text;
			}
			else
			{
				lifeTimeText.SetActive(false);
				outOfLivesPanelPlus.SetActive(false);
			}
			
			arrowBlinker -= Time.deltaTime;
			// Each arrow blinks only in its tutorial state and is forced off in every other state.
			if(arrowBlinker <= 0) {
				arrowBlinker = 1.0f;
				if(dataManager.getTutorialIntroState() == TutorialIntroState.level1Completed) {
					tutorialArrowLevel2.SetActive(!tutorialArrowLevel2.activeSelf);
				}
				else {
					tutorialArrowLevel2.SetActive(false);
				}
				if(dataManager.getTutorialIntroState() == TutorialIntroState.welcomeShown) {
					tutorialArrowLevel1.SetActive(!tutorialArrowLevel1.activeSelf);
				}
				else {
					tutorialArrowLevel1.SetActive(false);
				}
				if(dataManager.getTutorialIntroState() == TutorialIntroState.level3NoticeViewed) {
					tutorialArrowGarage.SetActive(!tutorialArrowGarage.activeSelf);
					tutorialArrowInsideGarage.SetActive(!tutorialArrowInsideGarage.activeSelf);
				}
				else {
					tutorialArrowGarage.SetActive(false);
					tutorialArrowInsideGarage.SetActive(false);
				}
				if(dataManager.getTutorialIntroState() == TutorialIntroState.garageLaserBought) {
					tutorialArrowBottomBar.SetActive(!tutorialArrowBottomBar.activeSelf);
				}
				else {
					tutorialArrowBottomBar.SetActive(false);
				}
				// The level-3 arrow blinks in two states, while the bottom-bar arrow blinks only
				// after the garage laser purchase.
				if(dataManager.getTutorialIntroState() == TutorialIntroState.garageLaserBought || dataManager.getTutorialIntroState() == TutorialIntroState.level2Completed) {
					tutorialArrowLevel3.SetActive(!tutorialArrowLevel3.activeSelf);
				}
				else {
					tutorialArrowLevel3.SetActive(false);
				}
				
			}


		}
	
		public void socialInitialized()
		{
			social.init();
		}
		public void ConnectToFacebook() {
			social.ConnectToFacebook();
		}
	
		
		/// <summary>
		/// Acts as a toggle: a second call hides the bar through HideMenuBar.
		/// </summary>
		public void ShowMenuBar()
		{
			if(!menuBar.activeSelf)
			{		
				menuBar.SetActive(true);
				menuBarAnimator.SetTrigger("showMenu");
			}
			else
			{
				HideMenuBar();
				
			}
		}
		
		public void HideMenuBar()
		{
			if(menuBar.activeSelf)
			{
				// The menu bar manager steps back before the bar is deactivated and the hide
				// trigger sent.
				MenuBarManager.instance.back();
				menuBar.SetActive(false);
				
				menuBarAnimator.SetTrigger("hideMenu");
				
			}
		}
		
		
		public void openOutOfLivesPanel()
		{
			AdvertisementPopUp.instance.showDialog(AdvertisementTypes.OutOfLives);
		}
		
		public void closeOutOfLivesPanel()
		{
			AdvertisementPopUp.instance.hideDialog();
		}
		
		/// <summary>
		/// Counts one more game toward a threshold of 5; below it the counter is saved and the
		/// level starts at once.
		/// </summary>
		public void CheckForIAPDisplay() {
			int numberGamesWithoutIAP = dataManager.getGamesWithoutIAP();
			
			numberGamesWithoutIAP++;
			
			bool showAD = false;
			
			UserProgression user_progression = dataManager.GetUserProgression();
			UserSegment user_segment = dataManager.GetUserSegment();
			
			int required_games = 5;
			
			// Reaching the threshold resets the counter to 0 and picks an offer from the user's
			// segment and progression.
			if(numberGamesWithoutIAP >= required_games) {
				showAD = true;
				dataManager.setGamesWithoutIAP(0);
			}
			else {
				showAD = false;
				dataManager.setGamesWithoutIAP(numberGamesWithoutIAP);
				EpisodeManager.instance.startLevel();
			}
			
			
			if(showAD) {
				PurchasableVirtualItem ad_to_show = null;
				
				// A pair with no branch, such as NONPAYER with EARLY progression, leaves the offer
				// null, so the level starts without a dialog.
				if(user_segment == UserSegment.NONPAYER && user_progression == UserProgression.MIDDLE) {
					
					ad_to_show = BMFMIAPStoreAssets.THC_STORY_PACK2;
					if(UnityEngine.Random.Range(0.0f, 1.0f) > 0.5f) {
						ad_to_show = BMFMIAPStoreAssets.COIN_DOUBLER;
					}
				}
				else if(user_segment == UserSegment.NONPAYER && user_progression == UserProgression.LATE) {
					ad_to_show = BMFMIAPStoreAssets.LOW_THC_HIGH_COINS_PACK;
				}
				else if(user_segment == UserSegment.MINNOW && user_progression == UserProgression.EARLY) {
					ad_to_show = BMFMIAPStoreAssets.THC_STORY_PACK;
					
					if(UnityEngine.Random.Range(0.0f, 1.0f) > 0.5f) {
						ad_to_show = BMFMIAPStoreAssets.THC_RUNNER_PACK;
					}
				}
				else if(user_segment == UserSegment.MINNOW && user_progression == UserProgression.MIDDLE) {
					// Three separate rolls each replace the offer with probability 0.25, so the
					// last roll that passes wins.
					ad_to_show = BMFMIAPStoreAssets.COIN_DOUBLER;
					if(UnityEngine.Random.Range(0.0f, 1.0f) > 0.75f) {
						ad_to_show = BMFMIAPStoreAssets.THC_STORY_PACK2;
					}
					if(UnityEngine.Random.Range(0.0f, 1.0f) > 0.75f) {
						ad_to_show = BMFMIAPStoreAssets.THC_RUNNER_PACK2;
					}
					if(UnityEngine.Random.Range(0.0f, 1.0f) > 0.75f) {
						ad_to_show = BMFMIAPStoreAssets.THCSALE_PACK;
					}
				}
				else if(user_segment == UserSegment.MINNOW && user_progression == UserProgression.LATE) {
					ad_to_show = BMFMIAPStoreAssets.THCSALE_PACK;
				}
				else if(user_segment == UserSegment.DOLPHIN && user_progression == UserProgression.EARLY) {
					ad_to_show = BMFMIAPStoreAssets.THC_STORY_PACK;
					
					if(UnityEngine.Random.Range(0.0f, 1.0f) > 0.5f) {
						ad_to_show = BMFMIAPStoreAssets.THC_RUNNER_PACK;
					}
				}
				else if(user_segment == UserSegment.DOLPHIN && user_progression == UserProgression.MIDDLE) {
					ad_to_show = BMFMIAPStoreAssets.BONUS_THC_150_PACK;
				}
				else if(user_segment == UserSegment.DOLPHIN && user_progression == UserProgression.LATE) {
					ad_to_show = BMFMIAPStoreAssets.BIG_BONUS_THC_150_PACK;
				}
				else if(user_segment == UserSegment.WHALE && user_progression == UserProgression.EARLY) {
					ad_to_show = BMFMIAPStoreAssets.ALL_UPGRADES_PACK;
				}
				else if(user_segment == UserSegment.WHALE && user_progression == UserProgression.MIDDLE) {
					ad_to_show = BMFMIAPStoreAssets.CHAMPIONS_PACK;
				}
				else if(user_segment == UserSegment.WHALE && user_progression == UserProgression.LATE) {
					ad_to_show = BMFMIAPStoreAssets.CHAMPIONS_PACK;
				}
				
				//check if they already bought some packs an dont show if they have
				int coin_multiplier_amount = BMFMIAPStoreAssets.COIN_DOUBLER.GetBalance();
				int no_ads_amount = BMFMIAPStoreAssets.NO_ADS_LTVG.GetBalance();
				int all_upgrades_amount = BMFMIAPStoreAssets.ALL_UPGRADES_PACK.GetBalance();

				// Offers already owned are dropped: the doubler once bought, and the all-upgrades
				// pack if the doubler, that pack or no-ads is held.
				if(ad_to_show == BMFMIAPStoreAssets.COIN_DOUBLER && coin_multiplier_amount >= 1) {
					ad_to_show = null;
				}
				if(ad_to_show == BMFMIAPStoreAssets.ALL_UPGRADES_PACK) {
					if(coin_multiplier_amount >= 1 || all_upgrades_amount >= 1 || no_ads_amount >= 1) {
						ad_to_show = null;
					}
				}
				
				if(ad_to_show != null) {
					
					// For the champions offer, a character still costing coins can be advertised
					// instead, each with a 50 percent roll, character 1 checked before character
					// 2.
					if(BMFMIAPStoreAssets.CHAMPIONS_PACK == ad_to_show) {
						
						if(dataManager.GetCharacterCost(1) != -1 && UnityEngine.Random.Range(0.0f, 1.0f) > 0.5f) {
							AdvertisementPopUp.instance.showDialog(AdvertisementTypes.GetModo);
							
						}
						else if(dataManager.GetCharacterCost(2) != -1  && UnityEngine.Random.Range(0.0f, 1.0f) > 0.5f) {
							AdvertisementPopUp.instance.showDialog(AdvertisementTypes.GetVinnie);
							
						}
						else
						{
							AdvertisementPopUp.instance.showDialog(ad_to_show);
							
						}
					}
					else {
						AdvertisementPopUp.instance.showDialog(ad_to_show);
					}					
				}
				else {
					// The level starts directly only when no offer dialog was shown.
					EpisodeManager.instance.startLevel();
				}
				
			}
		}

		/// <summary>
		/// Counts one more game, then shows a Chartboost interstitial once the count reaches the
		/// segment's threshold. The threshold starts at 3 and later checks override earlier ones,
		/// so a WHALE always waits 6 games. NONPAYER from MIDDLE waits 2, MINNOW from LATE waits 2
		/// and DOLPHIN from MIDDLE waits 4. The counter resets to 0 only when an ad is due.
		/// </summary>
		public void CheckForADDisplay() {
			int numberGamesWithoutAd = dataManager.getGamesWithoutAd();
			
			numberGamesWithoutAd++;
			
			bool showAD = false;
			
			UserProgression user_progression = dataManager.GetUserProgression();
			UserSegment user_segment = dataManager.GetUserSegment();
			
			int required_games = 3;
			if(user_segment == UserSegment.NONPAYER && user_progression >= UserProgression.MIDDLE) {
				required_games = 2;
			}
			if(user_segment == UserSegment.MINNOW && user_progression >= UserProgression.LATE) {
				required_games = 2;
			}
			if(user_segment == UserSegment.DOLPHIN && user_progression >= UserProgression.MIDDLE) {
				required_games = 4;
			}
			if(user_segment == UserSegment.WHALE) {
				required_games = 6;
			}
			if(numberGamesWithoutAd >= required_games) {
				showAD = true;
				dataManager.setGamesWithoutAd(0);
			}
			else {
				showAD = false;
				dataManager.setGamesWithoutAd(numberGamesWithoutAd);
				
			}
			if(showAD) {
				// The shown-ad count is kept apart from the games counter; every tenth ad, at 10,
				// 20 and so on, becomes the no-ads offer instead of an interstitial.
				int number_ads_shown = dataManager.getNumberOfAdsShown();
				number_ads_shown++;
				dataManager.setNumberOfAdsShown(number_ads_shown);
				if(number_ads_shown % 10 == 0) {
					showNoAdsAd();
				}
				else {
					ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.HomeScreen);
				}
				
			}
		}
		
		/// <summary>
		/// Opens the add-on pack offer through the shared advertisement dialog.
		/// </summary>
		public void showNoAdsAd() {
			AdvertisementPopUp.instance.showDialog(AdvertisementTypes.ADDONPACK);
		}
		
	}
}

// The main menu scene (MAIN), built in code: the menu's managers and panels, the episode map, the
// garage, the IAP store, the pop-ups, the gallery with its mini-games and a button for each click
// type that leads somewhere here.
using System;
using System.Collections.Generic;
using InfiniteRunner.Game;
using InfiniteRunner.Player;
using MiniGames;
using UnityEngine;

public static partial class Scenes
{
	// The map art: one map per episode with a path to each level (the static data has 2 x 12 levels).
	const int Maps = 2, PathsPerMap = 12;

	/// <summary>The managers every scene has: the player's data, the server, the static data, missions and social.</summary>
	static void Managers()
	{
		// BuildMain and BuildLevel both call this right after making the camera, so each scene
		// gets one of each manager.
		Script<ParseDataManager>("ParseDataManager");
		// StaticData gets the three rider prefabs from Riders: index 0 is Throttle, 1 is Modo and
		// 2 is Vinnie.
		Script<StaticData>("StaticData").characterPrefabs = Riders();
		Script<DataManager>("DataManager");
		Script<MissionManager>("MissionManager");
		Script<SocialManager>("SocialManager");
		Script<CoinGUICollection>("CoinGUICollection");
	}

	/// <summary>
	/// Builds MAIN in order of need. The camera and managers come first, then audio, then the
	/// pop-ups, store, offer and high scores. Next comes the main menu that links to them, then the
	/// menu bar and the episode map. Last come the click-type buttons placed by the holders table,
	/// and the store's own back button.
	/// </summary>
	static void BuildMain()
	{
		GameObject camera = Obj("Main Camera", null, typeof(Camera), typeof(tk2dCamera));
		camera.tag = "MainCamera";
		// Three AudioSources sit on the camera here. The level scene puts five on its audio
		// manager instead.
		for (int i = 0; i < 3; i++) camera.AddComponent<AudioSource>();
		Managers();
		AudioManagerMainMenu audio = Script<AudioManagerMainMenu>("AudioManagerMainMenu");
		audio.backgroundMusicVolume = audio.soundEffectsVolume = 1f;
		Clips(audio);

		PopUpGUIController popup = PopUp();
		GalleryPopUpGUIController gallery = Script<GalleryPopUpGUIController>("GalleryPopUp");
		Fill(gallery);
		Art(gallery, "singleButton", "PopUp_Button");
		Button(gallery.singleButton, gallery, "buttonOKPressed");
		// The mini-games are built as children of the gallery pop-up.
		MiniGames(gallery.transform);

		IAPStore store = Store();
		AdvertisementPopUp offer = Script<AdvertisementPopUp>("AdvertisementPopUp");
		Fill(offer);
		// buttonLeft and buttonRight are read after Fill(offer), and each sends its own message to
		// the offer script.
		Button(offer.buttonLeft.gameObject, offer, "LeftButtonPressed");
		Button(offer.buttonRight.gameObject, offer, "RightButtonPressed");
		// These offer parts go under panelParent, so they show and hide with it.
		Under(offer.panelParent, offer, "characterParent", "titleText", "descriptionText", "buttonLeft", "buttonRight", "item1Parent", "item2Parent", "item3Parent");
		OfferArt();
		HighScorePanel scores = Script<HighScorePanel>("HighScorePanel");
		scores.highScorePrefab = Prefab("HighScoreRow", typeof(HighScoreEntry));
		// The sprite is set on the row prefab's playerHighlight, not on the panel.
		Art(scores.highScorePrefab.GetComponent<HighScoreEntry>(), "playerHighlight", "HighScore_Player");
		Fill(scores);
		// Two pairs: the invite panels get their sprites after Fill(scores).
		Art(scores, "FriendsInvitePanel", "HighScore_InviteFriends", "FriendsInvitePanel2", "HighScore_InviteMore");

		GUIManagerMainMenu menu = Script<GUIManagerMainMenu>("MainMenu");
		menu.highScorePanel = scores.gameObject;
		menu.popupPanel = popup.gameObject;
		menu.gallerypopupPanel = gallery.gameObject;
		// The menu links the high scores, pop-up, gallery and store built above.
		menu.iapPanel = store.gameObject;
		menu.storePanelPickupPrefab = Prefab("PowerUpRow", typeof(GUIStorePickup));
		GUIStorePickup pickup = menu.storePanelPickupPrefab.GetComponent<GUIStorePickup>();
		Art(pickup, "buyButton", "Button_Upgrade");
		// The power-up row prefab's buy button sends buyItem to that row's own GUIStorePickup.
		Button(pickup.buyButton, pickup, "buyItem");
		// Fill comes before the Under, Art and Button calls below, and all of them read menu's
		// fields.
		Fill(menu);
		// The parts of a panel sit under it, so they show and hide with it.
		Under(menu.storePanel, menu, "garageSelectedButton", "garageSelectButton", "storePanelScrollable", "storePanelPickupsParent", "storeTitleText", "storeMultiplierText", "storeTab1", "storeTab2", "storeBack1", "storeBack2", "storeBack3", "storeBuyButton", "storeCharacterPreviewTransform", "garageButtonLeft", "garageButtonRight", "tutorialArrowInsideGarage");
		// storeCost goes under the buy button, which the line above has just put under storePanel,
		// so it ends up two levels deep.
		Under(menu.storeBuyButton, menu, "storeCost");
		Under(menu.outOfLivesPanel, menu, "outOfLivesPanelPlus", "outOfLivesPanelTimeText");
		Under(menu.powerUpRequiredPanel, menu, "powerUpRequiredPanelTop", "powerUpRequiredPanelBottom", "powerUpRequiredText", "powerUpRequiredCharacter", "powerUpRequiredSpeechBox", "powerUpRequiredSpeechTip");
		Under(menu.episodePanel, menu, "tutorialArrowLevel1", "tutorialArrowLevel2", "tutorialArrowLevel3", "tutorialArrowGarage");
		Under(menu.bottomBarPanel, menu, "tutorialArrowBottomBar", "tutorialArrowBottomBarRequiredPowerup");
		Under(menu.missionsPanel, menu, "missionsBackToMainMenuButton", "missionsBackToEndGameButton", "missionsScoreMultiplier", "missionsActiveMission1", "missionsActiveMission2", "missionsActiveMission3");
		// Eleven pairs of field and sprite. For example, audioMusicOn gets Music_On and
		// garageButtonRight gets Garage_Next.
		Art(menu, "loadingPanel", "Loading", "buyingLoadingPanel", "Loading_Buying", "garageSelectButton", "Garage_Select", "garageSelectedButton", "Garage_Selected", "storeBuyButton", "Garage_Buy",
			"audioMusicOn", "Music_On", "audioMusicOff", "Music_Off", "audioSFXOn", "SFX_On", "audioSFXOff", "SFX_Off", "garageButtonLeft", "Garage_Prev", "garageButtonRight", "Garage_Next");
		Button(menu.garageButtonLeft, menu, "previousCharacter");
		Button(menu.garageButtonRight, menu, "nextCharacter");
		// The buying overlay starts hidden. loadingPanel is left as it is.
		menu.buyingLoadingPanel.SetActive(false);
		// The tutorial arrows start hidden; each blinks in its own tutorial step.
		foreach (string arrow in new[] { "tutorialArrowLevel1", "tutorialArrowLevel2", "tutorialArrowLevel3", "tutorialArrowGarage", "tutorialArrowBottomBar", "tutorialArrowInsideGarage", "tutorialArrowBottomBarRequiredPowerup" })
		{
			// All seven arrows share the Tutorial_Arrow sprite and are then deactivated.
			Art(menu, arrow, "Tutorial_Arrow");
			Get(menu, arrow).SetActive(false);
		}
		// MenuBarManager is added onto the existing menuBar object, not onto a new one. It links
		// the same store object the menu does.
		MenuBarManager bar = menu.menuBar.AddComponent<MenuBarManager>();
		bar.iapStorePanel = store.gameObject;
		bar.galleryPanel = Obj("galleryPanel", bar.transform);
		// The hierarchy is gallery panel, then items parent, both under the bar.
		bar.galleryItemsParent = Obj("galleryItemsParent", bar.galleryPanel.transform);
		bar.galleryItemPrefab = Prefab("GalleryItem", typeof(tk2dTextMesh), typeof(tk2dButton));
		// Each gallery item made from this prefab has a tk2dButton whose message is
		// openGalleryItem.
		bar.galleryItemPrefab.GetComponent<tk2dButton>().messageName = "openGalleryItem";
		// Fill runs after the gallery fields are set and before Art reads socialPanel and
		// messagesPanel.
		Fill(bar);
		Art(bar, "socialPanel", "Menu_Social", "messagesPanel", "Menu_Messages");

		EpisodeManager episodes = Script<EpisodeManager>("EpisodeManager");
		episodes.markerPrefab = Prefab("Marker", typeof(LevelMarker), typeof(BoxCollider));
		// Each level marker made from this prefab has a BoxCollider and sends gotoLevel to its own
		// LevelMarker.
		Button(episodes.markerPrefab, episodes.markerPrefab.GetComponent<LevelMarker>(), "gotoLevel");
		episodes.episodeListPrefab = Prefab("EpisodeListItem", typeof(EpisodeListItem));
		Button(episodes.episodeListPrefab, episodes.episodeListPrefab.GetComponent<EpisodeListItem>(), "openEpisode");
		// The episode list item's lock icon and selected colour get sprites on the prefab itself.
		Art(episodes.episodeListPrefab.GetComponent<EpisodeListItem>(), "lockIcon", "Episode_Lock", "selectedColor", "Episode_Selected");
		// Map sets the map camera and its parents first, and Fill(episodes, ...) comes after them.
		Map(episodes, menu.episodePanel.transform);
		Fill(episodes, menu.episodePanel.transform);
		// The episode's banner (shown for a while on each change) and the lock notice with its text.
		Under(episodes.episodeTransitionObject, episodes, "episodeNumberTextObject", "episodeNameTextObject");
		Under(episodes.episodeLockedObject, episodes, "episodeLockedText");
		Art(episodes, "nextButton", "Map_Next", "prevButton", "Map_Prev", "episodeListHandle", "Handle_Close");
		// The next, previous and list-handle buttons all send to the episode manager.
		Button(episodes.nextButton, episodes, "nextEpisodeScreen");
		Button(episodes.prevButton, episodes, "previousEpisodeScreen");
		Button(episodes.episodeListHandle, episodes, "toggleEpisodeList");
		// The garage button gets an Icon child with a tk2dSprite, but no sprite name is set here.
		Obj("Icon", episodes.garageButton.transform, typeof(tk2dSprite));

		// The menu's table of where each click type's button goes. The Store button sits on the
		// garage button, and OpenEpisodes and ShowCurrentBikeInfo sit on the store panel.
		Dictionary<ClickTypeMainMenu, GameObject> holders = new Dictionary<ClickTypeMainMenu, GameObject>
		{
			{ ClickTypeMainMenu.StartEndlessGame, menu.endlessButton },
			{ ClickTypeMainMenu.Store, episodes.garageButton },
			{ ClickTypeMainMenu.OpenEpisodes, menu.storePanel },
			{ ClickTypeMainMenu.StorePurchase, menu.storeBuyButton },
			{ ClickTypeMainMenu.SelectCurrentBiker, menu.garageSelectButton },
			{ ClickTypeMainMenu.ShowCurrentBikeInfo, menu.storePanel },
			{ ClickTypeMainMenu.ShowMenuBar, menu.topPanelMenuButton },
			{ ClickTypeMainMenu.DropDownMenuToggle, menu.menuButton },
			{ ClickTypeMainMenu.Extras, menu.extrasButton },
			{ ClickTypeMainMenu.OutOfLivesClose, menu.outOfLivesPanel },
			{ ClickTypeMainMenu.CloseOutOfLives, menu.outOfLivesPanel },
			{ ClickTypeMainMenu.CloseOutOfLivesAndBuyLives, menu.outOfLivesPanel },
			{ ClickTypeMainMenu.HighScoresClose, scores.bottomButtons },
			{ ClickTypeMainMenu.HighScoresGlobal, scores.globalButton },
			{ ClickTypeMainMenu.HighScoresFriends, scores.friendButton },
			// A toggle shows the state it is in; tapping it switches to the other.
			{ ClickTypeMainMenu.AudioMusicOff, menu.audioMusicOn },
			{ ClickTypeMainMenu.AudioMusicOn, menu.audioMusicOff },
			{ ClickTypeMainMenu.AudioSFXOff, menu.audioSFXOn },
			{ ClickTypeMainMenu.AudioSFXOn, menu.audioSFXOff },
			{ ClickTypeMainMenu.ShowPopUpEpisodeLocked, episodes.episodeLockedObject },
		};
		foreach (ClickTypeMainMenu click in new[] { ClickTypeMainMenu.MenuSocial, ClickTypeMainMenu.MenuMessages, ClickTypeMainMenu.MenuIAPStoreGems, ClickTypeMainMenu.MenuIAPStoreLives, ClickTypeMainMenu.MenuIAPStoreCoins, ClickTypeMainMenu.MenuIAPStoreOther, ClickTypeMainMenu.MenuGallery, ClickTypeMainMenu.MenuBack })
		{
			// These are added through the indexer after the initializer, so a click type listed
			// again keeps the holder set last. This loop covers eight menu-bar types.
			holders[click] = menu.menuBar;
		}
		foreach (ClickTypeMainMenu click in new[] { ClickTypeMainMenu.HighScoresOpen, ClickTypeMainMenu.Missions, ClickTypeMainMenu.RestorePurchases, ClickTypeMainMenu.FacebookConnect })
		{
			// Four drop-down menu types.
			holders[click] = menu.dropDownMenuPanel;
		}
		foreach (ClickTypeMainMenu click in new[] { ClickTypeMainMenu.FacebookLogin, ClickTypeMainMenu.FacebookLoginOrInviteForCoins, ClickTypeMainMenu.FacebookLoginOrInviteForLives })
		{
			// Three login-or-invite types on the bar's social panel.
			holders[click] = bar.socialPanel;
		}
		// The buttons that lead back to a level's game have no place here, where there is none.
		foreach (ClickTypeMainMenu click in new[] { ClickTypeMainMenu.MainMenuRestart, ClickTypeMainMenu.MainMenuFromStore, ClickTypeMainMenu.EndGameFromStore })
		{
			// These three are stored with a null holder. TryGetValue finds them and yields null,
			// so they do not fall back to Buttons.
			holders[click] = null;
		}
		GameObject others = Obj("Buttons", menu.transform);
		// Any click type still absent from holders goes under Buttons beneath the main menu.
		Buttons<GUIClickEventReceiverMainMenu, ClickTypeMainMenu>(c => holders.TryGetValue(c, out GameObject g) ? g : others);
		// The IAP store, also opened from an offer while the menu bar is closed, has a back button of its own.
		GameObject back = Obj("MenuBack", store.transform, typeof(GUIClickEventReceiverMainMenu), typeof(tk2dSprite));
		back.GetComponent<tk2dSprite>().SetSprite("Store_Back");
		// This receiver is made after Buttons has run, so the store gets a MenuBack button besides
		// the holder given to MenuBack on the menu bar above.
		Set(back.GetComponent<GUIClickEventReceiverMainMenu>(), "clickType", ClickTypeMainMenu.MenuBack);
	}

	static void Under(GameObject parent, Component script, params string[] fields)
	{
		// Moves each named field's object under parent. Children that earlier calls already put
		// under that object move with it.
		foreach (string field in fields) Get(script, field).transform.parent = parent.transform;
	}

	/// <summary>Gives the blank objects of these fields a sprite: pairs of field and sprite name.</summary>
	static void Art(Component script, params string[] fieldsAndSprites)
	{
		// Reads the arguments two at a time, so they must come in pairs. Art(x, "a", "A", "b",
		// "B") sets sprite A on field a and sprite B on field b.
		for (int i = 0; i < fieldsAndSprites.Length; i += 2) Get(script, fieldsAndSprites[i]).GetComponent<tk2dSprite>().SetSprite(fieldsAndSprites[i + 1]);
	}

	/// <summary>The offers' price tag (loaded by name from the resources) shows the price.</summary>
	static void OfferArt()
	{
		GameObject price = (GameObject)Resources.Load("CostMoney", typeof(GameObject));
		// A tk2dTextMesh is added only when the loaded object has none, so repeat calls on the
		// same object add at most one.
		if (price.GetComponent<tk2dTextMesh>() == null) price.AddComponent<tk2dTextMesh>();
	}

	/// <summary>The map art the episode map shows: Map1.. with Path0.. for each level, and where markers go.</summary>
	static void Map(EpisodeManager episodes, Transform panel)
	{
		episodes.mapCamera = Obj("mapCamera", panel);
		episodes.mapParent = Obj("mapParent", episodes.mapCamera.transform);
		// The hierarchy is mapCamera, then mapParent, then map. Background, path and marker
		// parents sit under map, and mapUIAnchor sits directly under the camera.
		episodes.map = Obj("map", episodes.mapParent.transform);
		episodes.mapBackParent = Obj("mapBackParent", episodes.map.transform);
		episodes.pathParent = Obj("pathParent", episodes.map.transform);
		episodes.markerParent = Obj("markerParent", episodes.map.transform);
		episodes.mapUIAnchor = Obj("mapUIAnchor", episodes.mapCamera.transform);
		// m runs from 1 to Maps, and p below from 0 to PathsPerMap - 1. With 2 and 12 this makes
		// backgrounds Map1 and Map2, plus 24 path sprites, Path0 to Path11 under each map's group.
		for (int m = 1; m <= Maps; m++)
		{
			Obj("Map" + m, episodes.mapBackParent.transform, typeof(tk2dSprite)).GetComponent<tk2dSprite>().SetSprite("Map" + m);
			// This group has the same name as its background but sits under pathParent, not
			// mapBackParent.
			GameObject paths = Obj("Map" + m, episodes.pathParent.transform);
			for (int p = 0; p < PathsPerMap; p++) Obj("Path" + p, paths.transform, typeof(tk2dSprite)).GetComponent<tk2dSprite>().SetSprite("Path" + p);
		}
	}

	/// <summary>The gallery's mini-games: the two quizzes, phrase match and memory match.</summary>
	static void MiniGames(Transform gallery)
	{
		MiniGameManager games = Script<MiniGameManager>("MiniGames", gallery);
		// Sets triviaLength to 5.
		games.triviaLength = 5;
		games.trivia = Obj("trivia", games.transform);
		// The Trivia script is assigned to games.triviaGUIManager and also kept in trivia for the
		// lines below.
		TriviaGUIManager trivia = games.triviaGUIManager = Script<TriviaGUIManager>("Trivia", games.trivia.transform);
		Fill(trivia);
		Button(trivia.answer0Bkgd.gameObject, trivia, "setAnswer0");
		Button(trivia.answer1Bkgd.gameObject, trivia, "setAnswer1");
		// The three answer backgrounds send setAnswer0, setAnswer1 and setAnswer2 in that order.
		Button(trivia.answer2Bkgd.gameObject, trivia, "setAnswer2");
		GameObject next = Obj("nextQuestion", trivia.transform, typeof(tk2dSprite));
		next.GetComponent<tk2dSprite>().SetSprite("Trivia_Next");
		// The next-question button sends nextTriviaQuestion to the mini-game manager, not to the
		// trivia script.
		Button(next, games, "nextTriviaQuestion");

		games.sayingsGameManager = Script<SayingGameManager>("PhraseMatch", games.transform);
		// Fill gets a new Result child of the phrase game as its second argument.
		Fill(games.sayingsGameManager, Obj("Result", games.sayingsGameManager.transform).transform);
		string[] faces = { "Throttle", "Modo", "Vinnie", "Charlie", "Limburger", "Karbunkle" };
		GameObject faceGroup = Obj("Faces", games.sayingsGameManager.transform);
		GameObject phraseGroup = Obj("Phrases", games.sayingsGameManager.transform);
		// Face i's saying is phrase (i + 2) % 6, so each side's matchingIndex names its partner.
		for (int i = 0; i < faces.Length; i++)
		{
			SayingsButton face = Script<SayingsButton>("Face" + i, faceGroup.transform);
			face.gameObject.AddComponent<tk2dSprite>().SetSprite("Face" + faces[i]);
			// Face0 (Throttle) gets matchingIndex 2, Face4 (Limburger) gets (4 + 2) % 6 = 0.
			face.matchingIndex = (i + 2) % 6;
			Fill(face);
		}
		for (int j = 0; j < faces.Length; j++)
		{
			SayingsButton phrase = Script<SayingsButton>("Phrase" + j, phraseGroup.transform);
			// Trace for phrase 2: it shows faces[(2 + 4) % 6] = faces[0], Throttle's saying, with
			// matchingIndex 0. Face 0 has matchingIndex 2, so the two name each other. Adding 4
			// undoes adding 2 modulo 6 for every index, so this pairing holds for all six.
			phrase.gameObject.AddComponent<tk2dSprite>().SetSprite("Saying" + faces[(j + 4) % 6]);
			phrase.matchingIndex = (j + 4) % 6;
			Fill(phrase);
		}

		games.match = Obj("match", games.transform);
		games.matchManager = Script<MatchManager>("MemoryMatch", games.match.transform);
		// One pair per card type: N values in Card.CardType give 2N cards, named Card0 to
		// Card(2N-1).
		int cards = 2 * Enum.GetValues(typeof(Card.CardType)).Length;
		for (int i = 0; i < cards; i++) Fill(Obj("Card" + i, games.matchManager.transform, typeof(tk2dSprite), typeof(Card)).GetComponent<Card>());
	}

	/// <summary>The riders' prefabs, by rider index: what the level spawns and the outro shows.</summary>
	static GameObject[] Riders()
	{
		string[] names = { "Throttle", "Modo", "Vinnie" };
		GameObject[] riders = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			// Each rider prefab carries the level's controller, the outro control and a road
			// cracker side by side.
			GameObject rider = Asset(names[i], typeof(MeshRenderer), typeof(Animation), typeof(PlayerController), typeof(OutroSequencePlayerControl), typeof(RoadCracker));
			// The outro control starts disabled on every rider.
			rider.GetComponent<OutroSequencePlayerControl>().enabled = false;
			PlayerController player = rider.GetComponent<PlayerController>();
			player.laserPrefab = Asset("PlayerLaser", typeof(MeshRenderer), typeof(laserBulletScript), typeof(DeathTriggerPlayerBullet));
			// The rider's laser moves at 40 and carries DeathTriggerPlayerBullet, whose explosion
			// is a CrackedRoad model.
			player.laserPrefab.GetComponent<laserBulletScript>().speed = 40f;
			player.laserPrefab.GetComponent<DeathTriggerPlayerBullet>().explosion = Asset("Explosion", typeof(MeshRenderer), typeof(CrackedRoad));
			player.coinMagnet = Obj("CoinMagnet", rider.transform, typeof(BoxCollider), typeof(CoinMagnetTrigger));
			// The coin magnet is a child of the rider with a BoxCollider, placed on the CoinMagnet
			// layer.
			player.coinMagnet.layer = LayerMask.NameToLayer("CoinMagnet");
			RoadCracker cracker = rider.GetComponent<RoadCracker>();
			cracker.crack = Asset("RoadCrack", typeof(MeshRenderer), typeof(CrackedRoad));
			// topLevel points back at the rider itself.
			cracker.topLevel = rider;
			// FillTree runs only once the rider's own fields are set.
			FillTree(rider);
			riders[i] = rider;
		}
		return riders;
	}
}

/*
 * Drives the episode-selection map screen: it builds a slide-out list of episodes with completion
 * percentages, shows one episode's map background, paths and level markers, and starts the chosen
 * level. showEpisode is the central path. It clears the old markers, sets the title texts and the
 * transition or locked banner, then calls setupMarkers, which reads tutorial progress from
 * DataManager, turns on the matching "MapN" children and spawns one marker per level. Episode
 * changes come from the list (openEpisode), the next/previous buttons, or horizontal swipes polled
 * in Update. Update also pulses two sprites using small state codes: 0 idle, 1 darkening, 2
 * brightening. startLevel spends a life and loads the level scene asynchronously, holding
 * activation until the loading GUI has shown for a while.
 */
using UnityEngine;
using System.Collections;
using SmartLocalization;
using InfiniteRunner.Util;

namespace InfiniteRunner.Game
{
    public class EpisodeManager : MonoBehaviour
    {
        /// <summary>
        /// When true, every completion, unlock and path check here treats all episodes and levels
        /// as unlocked and completed. Awake resets it to false.
        /// </summary>
        public bool isAllUnlocked;
        /// <summary>
        /// Assigned in Awake, so it refers to the most recently awakened manager; other code
        /// reaches the screen through it.
        /// </summary>
        public static EpisodeManager instance;
        /// <summary>
        /// Episode index drawn when the application is not playing, both in Awake and on every
        /// Update.
        /// </summary>
        public int episodePreview;
        public GameObject mapParent;
        public GameObject mapBackParent;
        public GameObject pathParent;
        public GameObject mapUIAnchor;
        public GameObject mapCamera;
        public GameObject map;
        public GameObject markerParent;
        public GameObject markerPrefab;
        public GameObject nextButton;
        public GameObject prevButton;
        public GameObject levelPanel;
        public GameObject levelPanelLevelTitle;
        private tk2dTextMesh levelPanelLevelTitleTextMesh;
        public GameObject garageButton;
        private tk2dSprite garageButtonSprite;
        /// <summary>
        /// Sprite of the last unlocked marker, in level order, found by setupMarkers; Update pulses
        /// its colour.
        /// </summary>
        private tk2dSprite latestPointer;
        public GameObject episodeListPanel;
        public GameObject episodeList;
        public GameObject episodeListParent;
        public GameObject episodeListPrefab;
        public GameObject episodeNumberTextObject;
        public GameObject episodeNameTextObject;
        public GameObject episodeNameTextObject2;
        public GameObject episodeTransitionObject;
        public GameObject episodeLockedObject;
        public tk2dTextMesh episodeLockedText;
        private bool episodeListOpen;
        public GameObject episodeListHandle;
        private tk2dSprite episodeListHandleSprite;
        /// <summary>
        /// Touch position at TouchPhase.Began and the offset from it on the current frame, in
        /// screen pixels.
        /// </summary>
        private Vector3 _swipeStart, _swipeDelta;
        /// <summary>
        /// Latches after one swipe fires, so a single touch changes the episode at most once until
        /// the finger lifts.
        /// </summary>
        private bool _swipeComplete;
        public GameObject episodeListAlpha;

        /// <summary>
        /// Starts at -1, which no episode index matches, so the first showEpisode always runs the
        /// banner logic.
        /// </summary>
        private int lastEpisodeSelected = -1;

        /// <summary>
        /// Local positions the list panel moves between; Start places it at episodeListPositionOut
        /// to match episodeListOpen being false.
        /// </summary>
        private Vector3 episodeListPositionIn = new Vector3(1.20f, 0f, -5.8f);
        private Vector3 episodeListPositionOut = new Vector3(-1.76f, 0f, -5.8f);

        /// <summary>
        /// Pulse state codes read by Update: 0 leaves the colour alone, 1 fades toward 0.4, 2
        /// brightens back to 1.
        /// </summary>
        private int pulseGarageButton;
        private int pulseCurrentLevel;

        private AsyncOperation async = null; 	// When loading a level

        /// <summary>
        /// Kept so a pending hide can be stopped when another episode is shown before it finishes.
        /// </summary>
        private IEnumerator hideEpisodeTransitionCoroutine;

        void Awake()
        {
            isAllUnlocked = false;

            instance = this;

            // Runs each episode's unlock check with its index before Start reads unlock state to
            // build the list.
            for (int i = 0; i < StaticData.instance.episodes.Length; i++)
            {
                StaticData.instance.episodes[i].checkForLevelUnlocks(true, i);
            }

            // When not playing, the preview episode is drawn. In play mode the map camera stays
            // off until showEpisode turns it on.
            if (!Application.isPlaying)
            {
                showEpisode(episodePreview);
            }
            else
            {
                if (mapCamera != null)
                {
                    mapCamera.SetActive(false);
                }
            }
        }

        void Start()
        {
            episodeListAlpha.SetActive(false);

            levelPanelLevelTitleTextMesh = levelPanelLevelTitle.GetComponent<tk2dTextMesh>();

            Rect rect = tk2dCamera.Instance.ScreenExtents;
            float screenWidth = rect.width;

            // Scale is the screen width relative to 3.84 units; a width of 4.8 gives 1.25.
            float scale = screenWidth / 3.84f;

            // Shifts the list by (1 - scale) * 2.56; at scale 1.25 that is -0.64.
            episodeList.transform.localPosition = new Vector3(0f, (1f - scale) * 2.56f, 0f);
            mapParent.transform.localScale = new Vector3(scale, scale, 1f);

            Vector3 anchorPos = mapUIAnchor.transform.position;
            // Divides the anchor's world y by the scale, so y 1.0 at scale 1.25 becomes 0.8.
            anchorPos.y = anchorPos.y / scale;
            mapUIAnchor.transform.position = anchorPos;

            episodeListPanel.transform.localPosition = episodeListPositionOut;

            episodeListHandleSprite = episodeListHandle.GetComponent<tk2dSprite>();

            float scaleFactor = 1f / scale;

            for (int i = 0; i < StaticData.instance.episodes.Length; i++)
            {
                GameObject episode = Instantiate(episodeListPrefab) as GameObject;
                Vector3 pos = episode.transform.localPosition;
                // Each list item sits 0.62 below the previous one; the item at i = 3 is offset by
                // -1.86.
                pos.y += i * -0.62f;

                episode.transform.parent = episodeListParent.transform;
                episode.transform.localPosition = pos;
                // Scale is reset after parenting so the item does not inherit the prefab or parent
                // scale.
                episode.transform.localScale = new Vector3(1, 1, 1);

                EpisodeListItem script = episode.GetComponent<EpisodeListItem>();
                float completedLevels = 0f;
                float totalLevels = 0f;
                for (int j = 0; j < StaticData.instance.episodes[i].levels.Length; j++)
                {
                    totalLevels++;
                    if (DataManager.instance.isLevelCompleted(i, j) || isAllUnlocked)
                    {
                        completedLevels++;
                    }
                }

                // Turns the count into a percentage: 3 of 12 levels completed gives 25.
                completedLevels = (completedLevels / totalLevels) * 100f;

                // Episode numbers are shown 1-based, while unlock lookups use the 0-based index.
                script.setUpLevel(i + 1, StaticData.instance.episodes[i].episodeName, completedLevels, DataManager.instance.isEpisodeUnlocked(i) || isAllUnlocked);

                script.setSelected(DataManager.instance.getCurrentEpisode() == i);
            }
        }

        public void toggleEpisodeList()
        {
            // Flips the open flag, shows or hides the alpha overlay, animates the panel between
            // the two stored positions over 1 second, and swaps the handle sprite.
            if (episodeListOpen == true)
            {
                episodeListAlpha.SetActive(false);
                episodeListOpen = false;
                StartCoroutine(Util.Util.moveObject(episodeListPanel, 1.0f, episodeListPositionOut, episodeListPositionIn));
                episodeListHandleSprite.SetSprite("Handle_Close");
            }
            else
            {
                episodeListAlpha.SetActive(true);
                episodeListOpen = true;
                StartCoroutine(Util.Util.moveObject(episodeListPanel, 1.0f, episodeListPositionIn, episodeListPositionOut));
                episodeListHandleSprite.SetSprite("Handle_Open");
            }
        }

        public void openEpisode(int episodeNum)
        {
            // A locked episode is ignored completely: nothing is saved and the list stays as it
            // is.
            if (DataManager.instance.isEpisodeUnlocked(episodeNum) || isAllUnlocked)
            {
                DataManager.instance.setCurrentEpisode(episodeNum);

                BetterList<GameObject> episodeObjects = new BetterList<GameObject>();

                // Selection is matched by child order, so it relies on the children staying in the
                // episode order Start created them in.
                foreach (Transform child in episodeListParent.transform)
                {
                    episodeObjects.Add(child.gameObject);
                }

                int i = 0;
                foreach (GameObject episode in episodeObjects)
                {
                    EpisodeListItem script = episode.GetComponent<EpisodeListItem>();
                    script.setSelected(episodeNum == i);
                    i++;
                }

                showEpisode(episodeNum);
                // After the map is drawn, the list is toggled.
                toggleEpisodeList();
            }
        }

        void Update()
        {
            // Swipes are only read on the episodes screen when no popup, menu bar, high score
            // panel or store panel is visible.
            if (GUIManagerMainMenu.instance.getGuiState() == GUIState.Episodes && !GUIManagerMainMenu.instance.popupPanel.activeSelf && !MenuBarManager.instance.IsMenuActive() && !GUIManagerMainMenu.instance.highScorePanel.activeSelf && !GUIManagerMainMenu.instance.storePanel.activeSelf)
            {
                // A threshold of (100,100,100) has a squared length of 30000, so the finger must
                // travel about 173 pixels from where it started.
                OnSwipe(Vector3.one * 100);
            }

            if (latestPointer != null)
            {

                // The chained assignment lowers g by 0.5 per second and copies it to r and b. A
                // fade from 1 to 0.4 takes about 1.2 seconds before the state flips to
                // brightening.
                Color col = latestPointer.color;
                if (pulseCurrentLevel == 1)
                {
                    col.r = col.b = col.g -= 0.5f * Time.deltaTime;
                    if (col.r < 0.4f)
                    {
                        pulseCurrentLevel = 2;
                    }
                    latestPointer.color = col;
                }
                else if (pulseCurrentLevel == 2)
                {
                    col.r = col.b = col.g += 0.5f * Time.deltaTime;
                    if (col.r >= 1f)
                    {
                        pulseCurrentLevel = 1;
                    }
                    latestPointer.color = col;
                }
            }

            // Same fade-and-brighten cycle as the marker pulse, driven by pulseGarageButton.
            if (garageButtonSprite != null)
            {
                Color col = garageButtonSprite.color;
                if (pulseGarageButton == 1)
                {
                    col.r = col.b = col.g -= 0.5f * Time.deltaTime;
                    if (col.r < 0.4f)
                    {
                        pulseGarageButton = 2;
                    }
                    garageButtonSprite.color = col;
                }
                else if (pulseGarageButton == 2)
                {
                    col.r = col.b = col.g += 0.5f * Time.deltaTime;
                    if (col.r >= 1f)
                    {
                        pulseGarageButton = 1;
                    }
                    garageButtonSprite.color = col;
                }
            }

            // When not playing, the preview is redrawn every frame, so edits to episodePreview
            // show at once.
            if (!Application.isPlaying)
            {
                showEpisode(episodePreview);
            }
        }

        public void showEpisodeScreen()
        {
            showEpisode(DataManager.instance.getCurrentEpisode());
        }

        public void hideEpisodeScreen()
        {
            if (mapCamera != null)
            {
                mapCamera.SetActive(false);
            }
        }

        public void nextEpisodeScreen()
        {
            // Episode paging is blocked until the tutorial is done. The swipe path also lands
            // here, so swipes are blocked too.
            if (DataManager.instance.getTutorialIntroState() != TutorialIntroState.tutorialDone)
            {
                return;
            }

            int currentEp = DataManager.instance.getCurrentEpisode();

            // On the last episode the next button is hidden instead of moving past the end.
            if (currentEp + 1 < StaticData.instance.episodes.Length)
            {
                DataManager.instance.setCurrentEpisode(currentEp + 1);
                showEpisode(currentEp + 1);
            }
            else
            {
                nextButton.SetActive(false);
            }
        }

        public void previousEpisodeScreen()
        {
            if (DataManager.instance.getTutorialIntroState() != TutorialIntroState.tutorialDone)
            {
                return;
            }

            int currentEp = DataManager.instance.getCurrentEpisode();

            // On episode 0 the previous button is hidden instead of going below zero.
            if (currentEp > 0)
            {
                DataManager.instance.setCurrentEpisode(currentEp - 1);
                showEpisode(currentEp - 1);
            }
            else
            {
                prevButton.SetActive(false);
            }
        }

        private void setupMarkers(MapEpisode thisEpisode, int episode)
        {

            TutorialIntroState tutorialStep = DataManager.instance.getTutorialIntroState();

            // The garage button's sprite is taken from its first child and is the one Update
            // pulses.
            garageButtonSprite = garageButton.transform.GetChild(0).gameObject.GetComponent<tk2dSprite>();

            // The < comparison relies on tutorialDone being ordered after every earlier tutorial
            // state.
            if (tutorialStep < TutorialIntroState.tutorialDone)
            {
                // The branches are checked in priority order. Completing episode 0 level index 2
                // finishes the tutorial. Then come the stored level3NoticeViewed and
                // garageLaserBought states. Then level 2 or level 1 completion moves the stored
                // state forward. The garage collider is disabled until level index 1 is done.
                if (DataManager.instance.isLevelCompleted(0, 2))
                {
                    DataManager.instance.setTutorialIntroState(TutorialIntroState.tutorialDone);

                    pulseGarageButton = 0;
                    pulseCurrentLevel = 0;
                }
                else if (DataManager.instance.getTutorialIntroState() == TutorialIntroState.level3NoticeViewed)
                {
                    pulseCurrentLevel = 0;
                    pulseGarageButton = 1;
                }
                else if (DataManager.instance.getTutorialIntroState() == TutorialIntroState.garageLaserBought)
                {
                    pulseCurrentLevel = 1;
                    pulseGarageButton = 0;
                }
                else if (DataManager.instance.isLevelCompleted(0, 1))
                {
                    DataManager.instance.setTutorialIntroState(TutorialIntroState.level2Completed);
                    pulseCurrentLevel = 1;
                }
                else if (DataManager.instance.isLevelCompleted(0, 0))
                {
                    DataManager.instance.setTutorialIntroState(TutorialIntroState.level1Completed);
                    garageButton.GetComponent<BoxCollider>().enabled = false;
                    pulseCurrentLevel = 1;
                }
                else
                {
                    garageButton.GetComponent<BoxCollider>().enabled = false;
                    pulseCurrentLevel = 1;
                }
            }
            else
            {
                pulseCurrentLevel = 1;
            }

            pulseCurrentLevel = 0;

            BetterList<GameObject> episodeObjects = new BetterList<GameObject>();
            // Every background and path map is hidden first, so only the current episode's ones
            // remain active.
            foreach (Transform child in mapBackParent.transform)
            {
                episodeObjects.Add(child.gameObject);
            }

            foreach (GameObject episodeMap in episodeObjects)
            {
                episodeMap.SetActive(false);
            }

            episodeObjects = new BetterList<GameObject>();
            foreach (Transform child in pathParent.transform)
            {
                episodeObjects.Add(child.gameObject);
            }

            foreach (GameObject episodeMap in episodeObjects)
            {
                episodeMap.SetActive(false);
            }

            // Children are found by a 1-based name: episode 0 uses "Map1".
            mapBackParent.transform.FindChild("Map" + (episode + 1)).gameObject.SetActive(true);
            pathParent.transform.FindChild("Map" + (episode + 1)).gameObject.SetActive(true);

            for (int i = 0; i < thisEpisode.levels.Length; i++)
            {
                GameObject marker = Instantiate(markerPrefab) as GameObject;

                // Path "Path{i}" leads to marker i and is tinted with the selected character's
                // first colour.
                if (pathParent.transform.FindChild("Map" + (episode + 1)).FindChild("Path" + i).GetComponent<tk2dSprite>() != null)
                {
                    pathParent.transform.FindChild("Map" + (episode + 1)).FindChild("Path" + i).GetComponent<tk2dSprite>().color = DataManager.instance.GetCharacterColor1(DataManager.instance.GetSelectedCharacter());
                }

                // A path shows only when its level is unlocked, completed or everything is
                // unlocked, and never for i = 0, since the first level has no path before it.
                pathParent.transform.FindChild("Map" + (episode + 1)).FindChild("Path" + i).gameObject.SetActive((DataManager.instance.isLevelUnlocked(episode, i) || DataManager.instance.isLevelCompleted(episode, i) || isAllUnlocked) && i > 0);
                marker.SetActive(true);

                LevelMarker mScript = marker.GetComponent<LevelMarker>();

                marker.transform.parent = markerParent.transform;
                // The marker is placed at the level's map position under markerParent.
                marker.transform.localPosition = thisEpisode.levels[i].positionOnMap;
                marker.transform.localScale = new Vector3(1.33f, 1.33f, 1.0f);

                mScript.loadMarker(episode, i, thisEpisode.levels[i].levelName, thisEpisode.levels[i].levelImage);

                // Because the loop runs in level order, the last unlocked level wins. If none is
                // unlocked, the previous value is kept.
                if (DataManager.instance.isLevelUnlocked(episode, i) || isAllUnlocked)
                {
                    latestPointer = mScript.image.GetComponent<tk2dSprite>();
                }
            }

            // The arrows hidden by showEpisode are shown again only where a neighbouring episode
            // exists.
            if (episode + 1 < StaticData.instance.episodes.Length)
            {
                nextButton.SetActive(true);
            }
            if (episode > 0)
            {
                prevButton.SetActive(true);
            }
        }

        IEnumerator animateToPosAng(float delay, Vector3 posFrom, Vector3 anglesFrom, Vector3 posTo, Vector3 anglesTo, MapEpisode thisEpisode)
        {
            float counter = 0f;

            while (counter < delay)
            {
                counter += Time.deltaTime;
                // Vector3.Lerp clamps t to 1, so overshooting delay on the last frame still ends
                // exactly at posTo and anglesTo.
                map.transform.localPosition = Vector3.Lerp(posFrom, posTo, counter / delay);
                map.transform.eulerAngles = Vector3.Lerp(anglesFrom, anglesTo, counter / delay);
                yield return new WaitForEndOfFrame();
            }

            // Markers are built for the episode stored in DataManager, not for an index passed in.
            int episode = DataManager.instance.getCurrentEpisode();
            setupMarkers(thisEpisode, episode);
        }

        public void showEpisode(int episode)
        {

            // Fetched again here so the method also works in the editor preview path from Awake,
            // before Start has run.
            levelPanelLevelTitleTextMesh = levelPanelLevelTitle.GetComponent<tk2dTextMesh>();

            // Both arrows are hidden here, and setupMarkers re-enables whichever ones apply.
            levelPanel.SetActive(false);
            nextButton.SetActive(false);
            prevButton.SetActive(false);

            // There is no bounds check, so episode must be a valid index into the episodes array.
            MapEpisode thisEpisode = StaticData.instance.episodes[episode];

            BetterList<GameObject> markers = new BetterList<GameObject>();
            foreach (Transform child in markerParent.transform)
            {
                markers.Add(child.gameObject);
            }

            foreach (GameObject marker in markers)
            {
                // DestroyImmediate removes the old markers at once, so setupMarkers adds new ones
                // to an empty parent. Destroy would keep them until the end of the frame.
                DestroyImmediate(marker);
            }

            episodeNumberTextObject.GetComponent<tk2dTextMesh>().text = SmartLocalization.LanguageManager.Instance.GetTextValue("general.episode") + " " + thisEpisode.episodeNumber + ":";
            episodeNameTextObject.GetComponent<tk2dTextMesh>().text = "\"" + SmartLocalization.LanguageManager.Instance.GetTextValue(thisEpisode.episodeName) + "\"";
            episodeNameTextObject2.GetComponent<tk2dTextMesh>().text = SmartLocalization.LanguageManager.Instance.GetTextValue(thisEpisode.episodeName);

            // The banner only changes when a different episode is shown, so redraws of the same
            // episode leave it alone.
            if (lastEpisodeSelected != episode)
            {
                lastEpisodeSelected = episode;
                // The last episode takes the else branch even when it is unlocked, so it always
                // shows the coming-soon banner.
                if ((DataManager.instance.isEpisodeUnlocked(episode) || isAllUnlocked) && episode + 1 < StaticData.instance.episodes.Length)
                {
                    episodeLockedObject.SetActive(false);
                    episodeTransitionObject.SetActive(true);

                    // Any pending hide is stopped so an earlier timer cannot hide the new banner
                    // early.
                    if (hideEpisodeTransitionCoroutine != null)
                    {
                        StopCoroutine(hideEpisodeTransitionCoroutine);
                    }

                    hideEpisodeTransitionCoroutine = hideEpisodeTransition(1.5f);
                    StartCoroutine(hideEpisodeTransitionCoroutine);
                }
                else
                {
                    // The hide is stopped so the locked banner stays visible.
                    if (hideEpisodeTransitionCoroutine != null)
                    {
                        StopCoroutine(hideEpisodeTransitionCoroutine);
                    }
                    if (episode + 1 == StaticData.instance.episodes.Length)
                    {
                        episodeLockedText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("episode.comingsoontext");
                    }
                    else
                    {
                        episodeLockedText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("episode.unlocktext");
                    }
                    episodeLockedObject.SetActive(true);
                    episodeTransitionObject.SetActive(true);
                }
            }

            setupMarkers(thisEpisode, episode);
            
            if (mapCamera != null)
            {
                mapCamera.SetActive(true);
            }
        }

        public void hideLevelScreen()
        {
            levelPanel.SetActive(false);
        }

        int selectedLevel;

        /// <summary>
        /// Only records the level index that startLevel will use later.
        /// </summary>
        public void showLevelScreen(int level)
        {
            selectedLevel = level;
            GUIManagerMainMenu.instance.CheckForIAPDisplay();
        }

        IEnumerator LoadALevel(string levelName)
        {
            // The started operation is kept in the async field.
            async = Application.LoadLevelAsync(levelName);
            yield return async;
        }

        IEnumerator loadLevelDelayed(float delay, string level)
        {
            // Loading starts at once but the scene is held back. It activates after delay seconds
            // plus another 3.5 seconds with the loading GUI up, so with 1.5 it switches after
            // about 5 seconds.
            AsyncOperation async = Application.LoadLevelAsync(level);
            async.allowSceneActivation = false;

            float counter = 0f;

            while (counter < delay)
            {
                counter += Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }

            GUIManagerMainMenu.instance.ShowGUI(GUIState.Loading);

            counter = 0f;

            while (counter < 3.5f)
            {
                counter += Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }

            async.allowSceneActivation = true;

            yield return async;
        }

        IEnumerator hideEpisodeTransition(float delay)
        {
            float counter = 0f;

            // Waits delay seconds, then hides the banner.
            while (counter < delay)
            {
                counter += Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }

            episodeTransitionObject.SetActive(false);
        }

        /// <summary>
        /// Set when a level load begins so repeated taps cannot start a second load. It is not
        /// cleared in this class.
        /// </summary>
        private bool levelStarting = false;

        public void startLevel()
        {
            if (!levelStarting && GUIManagerMainMenu.instance.getGuiState() != GUIState.Loading)
            {
                // With zero lives the out-of-lives panel opens and nothing is spent.
                if (DataManager.instance.GetLives() == 0)
                {
                    GUIManagerMainMenu.instance.openOutOfLivesPanel();
                }
                else
                {
                    levelStarting = true;
                    // The return state is saved before leaving, so the episodes screen is shown
                    // again on return.
                    DataManager.instance.setGUIStateReturn((int) GUIState.Episodes);

                    // The life is spent before the scene load starts.
                    DataManager.instance.AdjustLives(-1);

                    DataManager.instance.setCurrentLevel(selectedLevel);

                    // The scene name comes from the current episode and the level stored by
                    // showLevelScreen.
                    string levelRef = StaticData.instance.episodes[DataManager.instance.getCurrentEpisode()].levels[selectedLevel].levelReference;
                    StartCoroutine(loadLevelDelayed(1.5f, levelRef));
                }
            }
        }

        public void buyLives()
        {
            // The lives refill is bought through Soomla only when no lives are left.
            if (DataManager.instance.GetLives() == 0)
            {
                Soomla.Store.PurchasableVirtualItem purchase = BMFMIAPStoreAssets.LIVES_REFILL as Soomla.Store.PurchasableVirtualItem;
                purchase.Buy("Test");
            }
        }

        public void startEndless()
        {
            if (DataManager.instance.getTutorialIntroState() != TutorialIntroState.tutorialDone)
            {
                return;
            }

            DataManager.instance.setGUIStateReturn((int) GUIState.Episodes);

            // Loads synchronously, with a 1-based suffix: episode index 1 loads
            // "level_endless_E2".
            Application.LoadLevel("level_endless_E" + (DataManager.instance.getCurrentEpisode() + 1));
        }

        public void OnSwipe(Vector3 threshold)
        {
            // With no touch there is nothing to track, and the latch is not changed.
            if (Input.touchCount <= 0)
                return;

            var finger = Input.GetTouch(0);

            // Touch just began, store starting position
            if (finger.phase == TouchPhase.Began)
                _swipeStart = new Vector3(finger.position.x, finger.position.y, 0f);

            // Calculate current, dependent swipe delta
            _swipeDelta = new Vector3(finger.position.x, finger.position.y, 0f) - _swipeStart;

            // If the delta is larger than the y/x threshold, trigger the swipe
            if (_swipeDelta.sqrMagnitude >= threshold.sqrMagnitude)
            {
                // A rightward swipe goes to the previous episode and a leftward one to the next.
                // The distance check also counts vertical travel, so a mostly vertical drag can
                // still trigger by the sign of x.
                if (_swipeDelta.x > 0 && !_swipeComplete)
                {
                    previousEpisodeScreen();
                }
                else if (_swipeDelta.x < 0 && !_swipeComplete)
                {
                    nextEpisodeScreen();
                }

                _swipeComplete = true;
            }

            // If our finger has stopped touching the screen, allow us to re-register a swipe
            if (finger.phase == TouchPhase.Ended || finger.phase == TouchPhase.Canceled)
                _swipeComplete = false;

        }
    }
}

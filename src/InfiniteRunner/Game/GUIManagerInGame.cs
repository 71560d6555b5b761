/*
 * Drives the in-game HUD of the runner: the start countdown, tutorial prompts, goal pop-ups,
 * power-up and progress indicators, and the panels for pause, revive and game end. Other scripts
 * reach it through the static instance set in Awake. They push values in through the public
 * setters and switch screens with ShowGUI. ShowGUI acts on the previous GUIState before storing
 * the new one, so each transition can depend on where it came from. Update runs the per-state
 * fades of the dark overlay, which call ShowGUI again once the overlay is fully opaque or the
 * outro wait has run down. Start has to run before any of this, because it caches the text meshes,
 * fills and sorts the tutorial sprite lists and hides every panel.
 */
using UnityEngine;
using System.Collections;
using InfiniteRunner.Util;
using InfiniteRunner;
using InfiniteRunner.Game;
using SmartLocalization;
using System.Collections.Generic;
using InfiniteRunner.Player;

namespace InfiniteRunner.Game
{
    public class GUIManagerInGame : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake; if a second instance wakes later, it replaces the first, so only the
        /// newest one is reachable.
        /// </summary>
        public static GUIManagerInGame instance;
        public GameObject buyingLoadingPanel;

        public GameObject countDownText;
        /// <summary>
        /// Cached in Start and parsed back to an int on every countdown step, so its text must
        /// always be a plain integer while the countdown runs.
        /// </summary>
        private tk2dTextMesh countDownTextMesh;

        public GameObject inGameDarkPanel;

        public GameObject inGameLeftPanel;
        public GameObject inGameTopPanel;
        public GameObject inGameRightPanel;

        public GameObject revivePanel;
        public GameObject endGamePanel;
        public GameObject inGameMissionsPanel;
        public GameObject pausePanel;
        public GameObject pauseButton;
        public GameObject iapPanel;

        public UILabel tutorialLabel;

        public GameObject inGameScore;
        public GameObject inGameCoins;
        public GameObject inGameSecondaryCoins; 
        public GameObject inGameDebug;
        /// <summary>
        /// Each of these stays null when its GameObject is not assigned, and the setters below
        /// check for that before writing.
        /// </summary>
        private tk2dTextMesh inGameScore_text, inGameCoins_text, inGameSecondaryCoins_text, inGameDebug_text;
        public tk2dSprite inGameActivePowerUp;
        public Material inGameActivePowerUpCutoffMaterial;
        public tk2dTextMesh inGameActivePowerUpAmount;

        public Animation[] inGamePlayAnimation;
        public string inGamePlayAnimationName;


        /// <summary>
        /// Paired with inGamePowerUpData by GamePaused, which stops and restarts the named power-up
        /// coroutine around a pause.
        /// </summary>
        private WaitForSeconds inGamePowerUpProgressWaitForSeconds;
        private CoroutineData inGamePowerUpData;
        /// <summary>
        /// Decides whether the active power-up icon is shown when ShowGUI returns to InGame, and
        /// whether GamePaused does anything at all.
        /// </summary>
        private bool powerUpActive = false;

        public GameObject pauseScore;
        public tk2dTextMesh pauseScore_text;
        public GameObject pauseCoins;
        public tk2dTextMesh pauseCoins_text;
        public GameObject pauseSecondaryCoins;
        public tk2dTextMesh pauseSecondaryCoins_text;
        public GameObject pauseAimText;
        tk2dTextMesh pauseAimTextTextMesh;

        public GameObject pauseAimInstanceParent;
        public GameObject pauseAlpha;

        public GameObject reviveDescriptionText;
        public tk2dTextMesh reviveDescriptionTextMesh;
        public Animation revivePlayAnimation;
        public string revivePlayAnimationName;
        public GameObject reviveYesButton;

        public GameObject endGameScore;
        public GameObject endGameCoins;
        public GameObject endGameSecondaryCoins;
        private tk2dTextMesh endGameScore_text;
        private tk2dTextMesh endGameCoins_text;
        private tk2dTextMesh endGameSecondaryCoins_text;

        public Animator endGamePlayAnimator;
        public string endGamePlayAnimationName;
        public string startGamePlayAnimationName;

        public GameObject progressImage, progressPointer, speedText;

        private tk2dTextMesh speedTextMesh;

        public GameObject tutorialPanel;
        public GameObject tutorialPanelArrowsLeft;
        /// <summary>
        /// Filled in Start with every tk2dSprite under the arrow object, inactive ones included,
        /// and sorted by name so that list index i matches the i-th step of the pulse wave in
        /// Update.
        /// </summary>
        private BetterList<tk2dSprite> tutorialPanelArrowsLeftSprites = null;
        public GameObject tutorialPanelArrowsRight;
        private BetterList<tk2dSprite> tutorialPanelArrowsRightSprites = null;
        public GameObject tutorialPanelArrowsUp;
        private BetterList<tk2dSprite> tutorialPanelArrowsUpSprites = null;
        public GameObject tutorialPanelArrowsDown;
        private BetterList<tk2dSprite> tutorialPanelArrowsDownSprites = null;
        public GameObject tutorialPanelFinger;
        private BetterList<tk2dSprite> tutorialPanelTapSprites = null;

        public GameObject tutorialShootPanel;
        public tk2dSprite tutorialShootArrow;
        public GameObject tutorialShootText1;
        public GameObject tutorialShootText2;
        public GameObject tutorialShootText3;
        public GameObject tutorialShootTap;

        public GameObject tutorialGoonPanel;
        public GameObject tutorialGoonText1;
        public GameObject tutorialGoonText2;
        public GameObject tutorialGoonTap;
        private BetterList<tk2dSprite> tutorialPanelGoonTapSprites = null;

        public GameObject inGameMissionsMissionComplete;
        private tk2dTextMesh inGameMissionsMissionCompleteTextMesh;
        public Animation inGameMissionsPlayAnimation;
        public string inGameMissionsPlayAnimationName;

        /// <summary>
        /// Screen currently on show. ShowGUI compares it with the requested state before
        /// overwriting it, and Update switches on it every frame.
        /// </summary>
        private GUIState guiState;

        /// <summary>
        /// True while a labelled tutorial from ShowTutorial is on screen. While it is false, Update
        /// animates the arrow and tap prompts, and ShowGUI reopens the tutorial panel when play
        /// resumes.
        /// </summary>
        private bool tutorialShown = false;
        /// <summary>
        /// Set once the first goal dialog has been started from Update, so that dialog appears only
        /// once per run.
        /// </summary>
        private bool aimShown = false;
        private bool aimHidden = false;

        private GameManager gameManager;
        private DataManager dataManager;
        private MissionManager missionManager;

        private CoinGUICollection coinGUICollection;

        private tk2dSprite inGameDarkPanelSprite;

        public GameObject inGameAimPanel;
        public GameObject inGameAimText;
        private tk2dTextMesh inGameAimTextMesh;
        public GameObject inGameAimItemPreview;

        public GameObject popupScreen;

        public GameObject riderImage;

        // Boss GUI

        public GameObject bossHealth1;
        public GameObject bossHealth1Icon;
        public GameObject bossHealth1HealthBar;

        public GameObject bossHealth2;
        public GameObject bossHealth2Icon;
        public GameObject bossHealth2HealthBar;

        public GameObject bossHealth3;
        public GameObject bossHealth3Icon;
        public GameObject bossHealth3HealthBar;

        /// <summary>
        /// Ratio of the camera width to 3.84 world units, computed in Start. For example, a width
        /// of 7.68 gives 2, which doubles both the pause and popup scale and the pause tween
        /// offsets.
        /// </summary>
        private float scaleFactor;
        /// <summary>
        /// Counts down each frame in the GameFadeToOutro2 state; the outro starts once it reaches 1
        /// or less.
        /// </summary>
        private float fadeWaitTimeOutro;

        /// <summary>
        /// Last distance value for which a distance dialog was shown, compared in blocks of 500.
        /// </summary>
        private int lastCountShown = 0;

        /// <summary>
        /// Offsets for the pause panel tween. ShowGUI multiplies them by scaleFactor before use.
        /// </summary>
        Vector2 PausePanelOutPosition = new Vector2(0f, -2.13f);
        Vector2 PausePanelInPosition = new Vector2(0f, 0.8f);

        private Vector3 inGameAimPositionOut = new Vector3(1.18f, -1.45f, 0f);
        private Vector3 inGameAimPositionIn = new Vector3(-0.56f, -1.45f, 0f);

        /// <summary>
        /// Starts at 1 and is reset to 0 while a timed power-up shows. Because 0 never equals a
        /// valid id (1 to 6), the revs sprite is set again once the timer ends.
        /// </summary>
        private int lastprogressImageId = 1;

        public void Awake()
        {
            instance = this;
        }

        /// <summary>
        /// Orders sprites by GameObject name using string comparison, so children must be named in
        /// sorting order; for instance "Arrow10" sorts before "Arrow2".
        /// </summary>
        static int SortByName(tk2dSprite o1, tk2dSprite o2)
        {
            return o1.gameObject.name.CompareTo(o2.gameObject.name);
        }

        // Use this for initialization
        public void Start()
        {
            // Start runs after every Awake in the scene, so these singleton instances are expected
            // to be set by now.
            gameManager = GameManager.instance;
            dataManager = DataManager.instance;
            missionManager = MissionManager.instance;
            coinGUICollection = CoinGUICollection.instance;

            tutorialShown = false;

            guiState = GUIState.Episodes;
            inGamePowerUpData = new CoroutineData();
            // Keeps the power-up progress coroutine in step with pausing; see GamePaused.
            gameManager.OnPauseGame += GamePaused;

            // Boss

            bossHealth1.SetActive(false);
            bossHealth2.SetActive(false);
            bossHealth3.SetActive(false);

            inGameAimPanel.SetActive(false);
            inGameAimPanel.transform.localPosition = inGameAimPositionOut;

            inGameLeftPanel.SetActive(false);
            inGameTopPanel.SetActive(false);
            inGameRightPanel.SetActive(false);
            pauseButton.SetActive(false);

            // Activated and immediately deactivated, so the panel's objects have been enabled
            // once, and their Awake has run, before play begins.
            iapPanel.SetActive(true);
            iapPanel.SetActive(false);

            if (revivePanel != null)
                revivePanel.SetActive(false);

            endGamePanel.SetActive(false);

            if (inGameMissionsPanel != null)
                inGameMissionsPanel.SetActive(false);
            
            pausePanel.SetActive(false);
            tutorialPanel.SetActive(false);

            if (inGameScore != null)
                inGameScore_text = inGameScore.GetComponent<tk2dTextMesh>();

            if (inGameCoins != null)
                inGameCoins_text = inGameCoins.GetComponent<tk2dTextMesh>();

            if (inGameSecondaryCoins != null)
                inGameSecondaryCoins_text = inGameSecondaryCoins.GetComponent<tk2dTextMesh>();

            if (inGameDebug != null)
                inGameDebug_text = inGameDebug.GetComponent<tk2dTextMesh>();

            // The popup screen and revive panel are switched on before their children are looked
            // up. The revive panel is switched off again further down, once the arrow setup is
            // done.
            popupScreen.SetActive(true);
            revivePanel.SetActive(true);
            speedTextMesh = speedText.GetComponent<tk2dTextMesh>();
            endGameScore_text = endGameScore.GetComponent<tk2dTextMesh>();
            endGameCoins_text = endGameCoins.GetComponent<tk2dTextMesh>();
            endGameSecondaryCoins_text = endGameSecondaryCoins.GetComponent<tk2dTextMesh>();
            pauseScore_text = pauseScore.GetComponent<tk2dTextMesh>();
            pauseCoins_text = pauseCoins.GetComponent<tk2dTextMesh>();
            pauseSecondaryCoins_text = pauseSecondaryCoins.GetComponent<tk2dTextMesh>();
            pauseAimTextTextMesh = pauseAimText.GetComponent<tk2dTextMesh>();

            inGameActivePowerUp.gameObject.SetActive(false);

            // Scales the pause and popup screens to the camera width, using 3.84 units as the
            // reference width.
            Rect cameraExtents = tk2dCamera.Instance.ScreenExtents;
            scaleFactor = cameraExtents.width / 3.84f;
            pausePanel.transform.localScale = new Vector3(scaleFactor, scaleFactor, scaleFactor);
            popupScreen.transform.localScale = new Vector3(scaleFactor, scaleFactor, scaleFactor); 

            // The popup screen stays active, but its content is hidden here until something asks
            // for it.
            PopUpGUIController.instance.hidePopUp();

            inGameAimTextMesh = inGameAimText.GetComponent<tk2dTextMesh>();

            countDownTextMesh = countDownText.GetComponent<tk2dTextMesh>();
            countDownText.SetActive(false);

            inGameMissionsMissionCompleteTextMesh = inGameMissionsMissionComplete.GetComponent<tk2dTextMesh>();

            inGameDarkPanel.SetActive(false);
            inGameDarkPanelSprite = inGameDarkPanel.GetComponent<tk2dSprite>();

            // The five blocks below copy each prompt's child sprites, inactive ones included, into
            // a list and sort it by name, which gives Update a fixed order for its alpha wave.
            if (tutorialPanelArrowsLeft != null)
            {
                tk2dSprite[] sprites = tutorialPanelArrowsLeft.GetComponentsInChildren<tk2dSprite>(true);
                tutorialPanelArrowsLeftSprites = new BetterList<tk2dSprite>();
                for (int i = 0; i < sprites.Length; i++)
                {
                    tutorialPanelArrowsLeftSprites.Add(sprites[i]);
                }
                tutorialPanelArrowsLeftSprites.Sort(SortByName);
            }
            tutorialPanelArrowsLeft.SetActive(false);

            revivePanel.SetActive(false);
            
            if (tutorialPanelArrowsRight != null)
            {
                tk2dSprite[] sprites = tutorialPanelArrowsRight.GetComponentsInChildren<tk2dSprite>(true);
                tutorialPanelArrowsRightSprites = new BetterList<tk2dSprite>();
                for (int i = 0; i < sprites.Length; i++)
                {
                    tutorialPanelArrowsRightSprites.Add(sprites[i]);
                }
                tutorialPanelArrowsRightSprites.Sort(SortByName);
            }
            // Shows the image of the currently chosen character in the HUD.
            riderImage.GetComponent<tk2dSprite>().SetSprite(dataManager.GetCurrentCharacterImageInGame());
            tutorialPanelArrowsRight.SetActive(false);

            if (tutorialPanelArrowsUp != null)
            {
                tk2dSprite[] sprites = tutorialPanelArrowsUp.GetComponentsInChildren<tk2dSprite>(true);
                tutorialPanelArrowsUpSprites = new BetterList<tk2dSprite>();
                for (int i = 0; i < sprites.Length; i++)
                {
                    tutorialPanelArrowsUpSprites.Add(sprites[i]);
                }
                tutorialPanelArrowsUpSprites.Sort(SortByName);
                tutorialPanelArrowsUp.SetActive(false);
            }

            if (tutorialPanelArrowsDown != null)
            {
                tk2dSprite[] sprites = tutorialPanelArrowsDown.GetComponentsInChildren<tk2dSprite>(true);
                tutorialPanelArrowsDownSprites = new BetterList<tk2dSprite>();
                for (int i = 0; i < sprites.Length; i++)
                {
                    tutorialPanelArrowsDownSprites.Add(sprites[i]);
                }
                tutorialPanelArrowsDownSprites.Sort(SortByName);
                tutorialPanelArrowsDown.SetActive(false);
            }

            if (tutorialShootTap != null)
            {
                tk2dSprite[] sprites = tutorialShootTap.GetComponentsInChildren<tk2dSprite>(true);
                tutorialPanelTapSprites = new BetterList<tk2dSprite>();
                for (int i = 0; i < sprites.Length; i++)
                {
                    tutorialPanelTapSprites.Add(sprites[i]);
                }
                tutorialPanelTapSprites.Sort(SortByName);
                tutorialShootTap.SetActive(false);
            }

            if (tutorialGoonTap != null)
            {
                tk2dSprite[] sprites = tutorialGoonTap.GetComponentsInChildren<tk2dSprite>(true);
                tutorialPanelGoonTapSprites = new BetterList<tk2dSprite>();
                for (int i = 0; i < sprites.Length; i++)
                {
                    tutorialPanelGoonTapSprites.Add(sprites[i]);
                }
                tutorialPanelGoonTapSprites.Sort(SortByName);
                tutorialGoonTap.SetActive(false);
            }

            tutorialPanelFinger.SetActive(false);

            // Frees assets that nothing references any more after the scene setup.
            Resources.UnloadUnusedAssets();
        }
        /// <summary>
        /// One countdown step, called through DelayCall with an unused bool. Starting from "3", the
        /// text shows 2 after 1.3 s and 1 after 2.6 s, and it is hidden on the next step at 3.9 s,
        /// where the value 1 ends the chain instead of being rescheduled.
        /// </summary>
        public void countDown(bool dummy)
        {
            int currentCount = int.Parse(countDownTextMesh.text);
            if (currentCount == 1)
            {
                countDownText.SetActive(false);
                return;
            }
            currentCount--;
            countDownTextMesh.text = currentCount.ToString();
            StartCoroutine(Util.Util.DelayCall(countDown, 1.3f, true));
        }

        /// <summary>
        /// Works the same way as countDown but reschedules itself after 1 s instead of 1.3 s, so a
        /// countdown started at 3 hides after 3 s.
        /// </summary>
        public void countDownSlow(bool dummy)
        {
            int currentCount = int.Parse(countDownTextMesh.text);
            if (currentCount == 1)
            {
                countDownText.SetActive(false);
                return;
            }
            currentCount--;
            countDownTextMesh.text = currentCount.ToString();
            StartCoroutine(Util.Util.DelayCall(countDownSlow, 1f, true));
        }

        /// <summary>
        /// Shows "3" and schedules the first countDown step 1.3 s later; the fromRestart flag is
        /// not read here.
        /// </summary>
        public void StartIntoAnim(bool fromRestart)
        {
            countDownText.SetActive(true);
            countDownTextMesh.text = "3";

            StartCoroutine(Util.Util.DelayCall(countDown, 1.3f, true));
        }

        /// <summary>
        /// Switches from whatever screen was shown to the normal in-game HUD.
        /// </summary>
        public void StartGame()
        {            
            ShowGUI(GUIState.InGame);
        }

        /// <summary>
        /// Opens the tutorial panel and the prompt for one step. The attack and goon steps also run
        /// timed coroutines, which move the game's tutorial step forward when they finish. Steps
        /// with no case here only open the panel.
        /// </summary>
        public void showTutorial(TutorialStep step)
        {
            tutorialPanel.SetActive(true);
            switch(step)
            {
                case TutorialStep.swipeLeft:
                    tutorialPanelArrowsLeft.SetActive(true);
                    break;
                case TutorialStep.swipeRight:
                    tutorialPanelArrowsRight.SetActive(true);
                    break;
                case TutorialStep.swipeUp:
                    tutorialPanelArrowsUp.SetActive(true);
                    break;
                case TutorialStep.swipeDown:
                    tutorialPanelArrowsDown.SetActive(true);
                    break;
                case TutorialStep.attack:
                    tutorialShootPanel.SetActive(true);
                    StartCoroutine(attacktutorial());
                    break;
                case TutorialStep.goon:
                    tutorialGoonPanel.SetActive(true);
                    StartCoroutine(goontutorial());
                    break;
            }
        }

        /// <summary>
        /// After 0.3 s shows the first goon text, waits another 3 s, then shows the tap prompt and
        /// tells the game manager to advance to goon2.
        /// </summary>
        public IEnumerator goontutorial()
        {
            yield return new WaitForSeconds(0.3f);
            tutorialGoonText1.SetActive(true);
            yield return new WaitForSeconds(3f);
            tutorialGoonTap.gameObject.SetActive(true);
            gameManager.setTutorialStep(TutorialStep.goon2);
        }

        /// <summary>
        /// Plays the attack lesson as a timed sequence. The first text shows for 1.3 s, the second
        /// text comes with the arrow blinking twice at 0.5 s intervals, then the third text and the
        /// tap prompt appear. About 4.6 s after the start, the tutorial step is set to attack2.
        /// </summary>
        public IEnumerator attacktutorial()
        {
            yield return new WaitForSeconds(0.3f);
            tutorialShootText1.SetActive(true);
            yield return new WaitForSeconds(1.3f);
            tutorialShootText1.SetActive(false);
            yield return new WaitForSeconds(0.3f);
            tutorialShootText2.SetActive(true);
            yield return new WaitForSeconds(0.3f);
            tutorialShootArrow.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            tutorialShootArrow.gameObject.SetActive(false);
            yield return new WaitForSeconds(0.5f);
            tutorialShootArrow.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            tutorialShootArrow.gameObject.SetActive(false);
            tutorialShootText2.SetActive(false);
            yield return new WaitForSeconds(0.3f);
            tutorialShootText3.SetActive(true);
            yield return new WaitForSeconds(0.3f);
            tutorialShootTap.gameObject.SetActive(true);
            gameManager.setTutorialStep(TutorialStep.attack2);
        }

        /// <summary>
        /// Hides every prompt whatever the step is; the step argument is not read. The tutorial
        /// panel itself is left as it is.
        /// </summary>
        public void hideTutorial(TutorialStep step)
        {
            tutorialPanelArrowsLeft.SetActive(false);
            tutorialPanelArrowsRight.SetActive(false);
            if (tutorialPanelArrowsUp != null)
            {
                tutorialPanelArrowsUp.SetActive(false);
            }
            if (tutorialPanelArrowsDown != null)
            {
                tutorialPanelArrowsDown.SetActive(false);
            }
            tutorialPanelFinger.SetActive(false);
            tutorialShootPanel.SetActive(false);
            tutorialGoonPanel.SetActive(false);
            tutorialShootArrow.gameObject.SetActive(false);
        }

        // Update is called once per frame
        public void Update()
        {
            switch (guiState)
            {
                case GUIState.InGame:
                    {
                        // While no labelled tutorial is shown, each prompt sprite's alpha follows
                        // (sin(4t - 0.8i) + 1) / 2, which stays between 0 and 1 and repeats about
                        // every 1.57 s. Each child lags the previous one by 0.8 rad, so the
                        // brightness travels along the sorted sprites.
                        if (!tutorialShown)
                        {
                            Color spriteColor = Color.white;
                            if (tutorialPanelArrowsLeft != null)
                            {
                                // The loop runs to the direct child count while indexing the list
                                // built from all descendant sprites. This needs the list to hold
                                // at least one sprite per direct child.
                                for (int i = 0; i < tutorialPanelArrowsLeft.transform.childCount; i++)
                                {
                                    spriteColor = tutorialPanelArrowsLeftSprites[i].color;
                                    spriteColor.a = (Mathf.Sin(Time.time * 4 - i * 0.8f) + 1f) / 2;
                                    tutorialPanelArrowsLeftSprites[i].color = spriteColor;
                                }
                            }
                            if (tutorialPanelArrowsRight != null)
                            {
                                for (int i = 0; i < tutorialPanelArrowsRight.transform.childCount; i++)
                                {
                                    spriteColor = tutorialPanelArrowsRightSprites[i].color;
                                    spriteColor.a = (Mathf.Sin(Time.time * 4 - i * 0.8f) + 1f) / 2;
                                    tutorialPanelArrowsRightSprites[i].color = spriteColor;
                                }
                            }
                            if (tutorialPanelArrowsUp != null)
                            {
                                for (int i = 0; i < tutorialPanelArrowsUp.transform.childCount; i++)
                                {
                                    spriteColor = tutorialPanelArrowsUpSprites[i].color;
                                    spriteColor.a = (Mathf.Sin(Time.time * 4 - i * 0.8f) + 1f) / 2;
                                    tutorialPanelArrowsUpSprites[i].color = spriteColor;
                                }
                            }
                            if (tutorialPanelTapSprites != null)
                            {
                                for (int i = 0; i < tutorialShootTap.transform.childCount; i++)
                                {
                                    spriteColor = tutorialPanelTapSprites[i].color;
                                    // The tap prompts use -Time.time, so their wave runs in the
                                    // opposite direction to the arrows.
                                    spriteColor.a = (Mathf.Sin(-Time.time * 4 - i * 0.8f) + 1f) / 2;
                                    tutorialPanelTapSprites[i].color = spriteColor;
                                }
                            }
                            if (tutorialPanelGoonTapSprites != null)
                            {
                                for (int i = 0; i < tutorialGoonTap.transform.childCount; i++)
                                {
                                    spriteColor = tutorialPanelGoonTapSprites[i].color;
                                    spriteColor.a = (Mathf.Sin(-Time.time * 4 - i * 0.8f) + 1f) / 2;
                                    tutorialPanelGoonTapSprites[i].color = spriteColor;
                                }
                            }
                            if (tutorialPanelArrowsDown != null)
                            {
                                for (int i = 0; i < tutorialPanelArrowsDown.transform.childCount; i++)
                                {
                                    spriteColor = tutorialPanelArrowsDownSprites[i].color;
                                    spriteColor.a = (Mathf.Sin(Time.time * 4 - i * 0.8f) + 1f) / 2;
                                    tutorialPanelArrowsDownSprites[i].color = spriteColor;
                                }
                            }
                        }
                    }
                    break;
                case GUIState.GameFadeToOutro:
                    {
                        // Goes straight to the end screen on the first frame in this state.
                        // ShowGUI changes guiState to EndGame, so the outro is started only once.
                        ShowGUI(GUIState.EndGame);
                        GameManager.instance.startOutroSequence();
                        PlayerController.instance.gameObject.SetActive(false);
                    }
                    break;
                case GUIState.GameFadeToOutro2:
                    {
                        // Waits until the remaining time is 1 s or less, then does the same switch
                        // to EndGame as above, once, since the state changes.
                        fadeWaitTimeOutro -= Time.deltaTime;
                        if (fadeWaitTimeOutro <= 1f)
                        {
                            ShowGUI(GUIState.EndGame);
                            GameManager.instance.startOutroSequence();
                            PlayerController.instance.gameObject.SetActive(false);
                        }
                    }
                    break;
                case GUIState.IntroFadeToGame:
                    {
                        Color inGameDarkPanelSpriteColor = inGameDarkPanelSprite.color;
                        // Raises the overlay alpha by 2 per second, so it goes from 0 to fully
                        // opaque in about 0.5 s. Then it hides the intro behind it and starts
                        // fading back out.
                        inGameDarkPanelSpriteColor.a += 2 * Time.deltaTime;
                        inGameDarkPanelSprite.color = inGameDarkPanelSpriteColor;

                        if (inGameDarkPanelSpriteColor.a >= 1f)
                        {
                            guiState = GUIState.IntroFadeToGame2;
                            IntroManager.instance.hideIntro();
                        }
                    }
                    break;
                case GUIState.IntroFadeToGame2:
                    {
                        Color inGameDarkPanelSpriteColor = inGameDarkPanelSprite.color;
                        // Keeps lowering the alpha each frame; the state does not change here, so
                        // this continues until something calls ShowGUI.
                        inGameDarkPanelSpriteColor.a -= 2*Time.deltaTime;
                        inGameDarkPanelSprite.color = inGameDarkPanelSpriteColor;
                    }
                    break;
                case GUIState.FadeToRevive:
                    {
                      Color inGameDarkPanelSpriteColor = inGameDarkPanelSprite.color;
                      // Fades the overlay in, starting from the transparent white set by ShowGUI.
                      // Once it is opaque, the player is offered a revive if the data manager
                      // allows one; otherwise the run ends. Either path changes guiState, so this
                      // check fires only once.
                      inGameDarkPanelSpriteColor.a += 2 * Time.deltaTime;
                      inGameDarkPanelSprite.color = inGameDarkPanelSpriteColor;

                      if (inGameDarkPanelSpriteColor.a >= 1f)
                      {
                            if (dataManager.CanRevive())
                            {
                                ShowGUI(GUIState.Revive);
                            }
                            else
                            {
                                endGame();
                            }
                      }
                    }
                    break;
                case GUIState.Revive:
                case GUIState.EndGame:
                    {
                        Color inGameDarkPanelSpriteColor = inGameDarkPanelSprite.color;
                        // Fades the overlay out at 2 alpha per second. The step that would take
                        // alpha below zero is not written; instead the panel is disabled, which
                        // ends the fade.
                        inGameDarkPanelSpriteColor.a -= 2 * Time.deltaTime;
                        if (inGameDarkPanelSpriteColor.a >= 0f)
                        {
                            inGameDarkPanelSprite.color = inGameDarkPanelSpriteColor;
                        }
                        else
                        {
                            inGameDarkPanel.SetActive(false);
                        }
                    }
                    break;
                default:
                    break;
            }

            // Turns the goal item preview by 2 degrees per second around its y axis.
            if (!aimShown || !aimHidden)
            {
                Vector3 panelRotation = inGameAimItemPreview.transform.localRotation.eulerAngles;
                panelRotation.y += 2 * Time.deltaTime;
                Quaternion newRotation = new Quaternion();
                newRotation.eulerAngles = panelRotation;
                inGameAimItemPreview.transform.localRotation = newRotation;

                float firstAimScore = 130f;

                // The first goal dialog appears once the score passes 130. It uses the game
                // manager's localized goal text, the goal prefab and the longer 2 s hold.
                if (!aimShown && dataManager.GetScore() > firstAimScore)
                {
                    StartCoroutine(showAimDialog(SmartLocalization.LanguageManager.Instance.GetTextValue(gameManager.aimText), gameManager.aimPrefab, true));
                    aimShown = true;
                }
            }
        }

        /// <summary>
        /// Shows a pickup count such as "3/10 Hotdogs", but only while level progress is at most 1
        /// and the goal is CollectItems.
        /// </summary>
        public void showAimDialogOnPickup(int count)
        {
            if (gameManager.getLevelProgress() <= 1 && gameManager.gaimAim == GameAim.CollectItems)
            {
                StartCoroutine(showAimDialog(count + "/" + gameManager.gaimAimNumber + " Hotdogs", gameManager.aimPrefab));
            }
        }

        /// <summary>
        /// Picks the wording from the goal type, for example "2/5 Goons". Any other goal type, or
        /// level progress above 1, shows nothing.
        /// </summary>
        public void showAimDialogOnEnemyDefeat(int count)
        {
            if (gameManager.getLevelProgress() <= 1)
            {
                if (gameManager.gaimAim == GameAim.DefeatOpponents)
                {
                    StartCoroutine(showAimDialog(count + "/" + gameManager.gaimAimNumber + " Goons", gameManager.aimPrefab));
                }
                else if (gameManager.gaimAim == GameAim.DefeatOpponentsYellow)
                {
                    StartCoroutine(showAimDialog(count + "/" + gameManager.gaimAimNumber + " Yellow Goons", gameManager.aimPrefab));
                }
                else if (gameManager.gaimAim == GameAim.DefeatOpponentsNewsVans)
                {
                    StartCoroutine(showAimDialog(count + "/" + gameManager.gaimAimNumber + " News Vans", gameManager.aimPrefab));
                }
                else if (gameManager.gaimAim == GameAim.DestroyBillboards)
                {
                    StartCoroutine(showAimDialog(count + "/" + gameManager.gaimAimNumber + " Billboards", gameManager.aimPrefab));
                }
            }
        }

        /// <summary>
        /// Compares counts in whole blocks of 500 using integer division. With lastCountShown at 0,
        /// a count of 499 shows nothing, 1234 shows "Driven 1000", 1400 then shows nothing, and
        /// 1500 shows "Driven 1500".
        /// </summary>
        public void showAimDialogOnDistance(int count)
        {
            if (count / 500 > lastCountShown / 500)
            {
                lastCountShown = count;
                StartCoroutine(showAimDialog("Driven " + (count / 500 * 500) + " / " + gameManager.gaimAimNumber + " distance", gameManager.aimPrefab));
            }
        }

        /// <summary>
        /// Writes the text to both the HUD and the pause screen. It swaps the 3D preview for a
        /// fresh copy of the named prefab, loaded from Resources, unless the name is "none". The
        /// panel slides up from y -1.82 to -1 over 0.5 s, holds for 2 s on the initial call or 1 s
        /// otherwise, slides down to -1.32 while fading, and is disabled 0.5 s later.
        /// </summary>
        private IEnumerator showAimDialog(string description, string prefabName, bool initial = false)
        {
            pauseAimTextTextMesh.text = description;

            inGameAimPanel.SetActive(true);
            inGameAimTextMesh.text = description;

            // Only the first existing preview child is removed. Unity destroys it at the end of
            // the frame, so the new preview is parented next to it until then.
            if (inGameAimItemPreview.transform.childCount > 0)
                Destroy(inGameAimItemPreview.transform.GetChild(0).gameObject);
            if (prefabName != "none")
            {
                GameObject newPreview = (GameObject)Instantiate((GameObject)Resources.Load(prefabName, typeof(GameObject)));
                newPreview.transform.parent = inGameAimItemPreview.transform;
                newPreview.transform.localPosition = new Vector3(0, 0, 0);
                newPreview.transform.localScale = new Vector3(1, 1, 1);
            }

            
            StartCoroutine(Util.Util.moveObject(inGameAimPanel, 0.5f, new Vector2(0, -1.82f), new Vector2(0, -1f)));
            StartCoroutine(Util.Util.FadeIn(inGameAimPanel.GetComponentsInChildren<tk2dSlicedSprite>(), 0.5f, 1f));
            if (initial)
                yield return new WaitForSeconds(2);
            else
                yield return new WaitForSeconds(1);
            StartCoroutine(Util.Util.moveObject(inGameAimPanel, 0.5f, new Vector2(0, -1f), new Vector2(0, -1.32f)));
            StartCoroutine(Util.Util.FadeOut(inGameAimPanel.GetComponentsInChildren<tk2dSlicedSprite>(), 0.5f, 1f));

            yield return new WaitForSeconds(0.5f);
            inGameAimPanel.SetActive(false);
        }

        /// <summary>
        /// Takes the unused bool so it can be scheduled through DelayCall; ShowGUI uses this to
        /// hide the pause panel after its slide-out.
        /// </summary>
        public void deactivatePausePanel(bool dummy)
        {
            pausePanel.SetActive(false);
        }

        public void showBossGUI(bool health1, bool health2, bool health3)
        {
           
        }

        public void updateBossGUI(float health1, float health2, float health3)
        {
        }


        /// <summary>
        /// Lets other scripts check which screen is showing before they act.
        /// </summary>
        public GUIState GetGUIState()
        {
            return guiState;
        }

        /// <summary>
        /// Each case reads the old guiState, which is only replaced at the end, so the same target
        /// state can act differently depending on the screen it replaces. Calling it with the
        /// current state repeats that case's setup.
        /// </summary>
        public void ShowGUI(GUIState state)
        {
            switch (state)
            {
                case GUIState.IntroFadeToGame:
                    {
                        // The dark overlay is fetched again and set to transparent black, so
                        // Update's IntroFadeToGame fade starts from alpha 0.
                        inGameDarkPanel.SetActive(true);
                        inGameDarkPanelSprite = inGameDarkPanel.GetComponent<tk2dSprite>();
                        inGameDarkPanelSprite.color = new Color(0, 0, 0, 0);
                    }
                    break;
                case GUIState.FadeToRevive:
                    {
                        // Hides the HUD through the animator and starts a white overlay at alpha
                        // 0, which Update fades in before deciding between revive and game over.
                        endGamePlayAnimator.SetTrigger("hideGUI");
                        inGameDarkPanel.SetActive(true);
                        inGameDarkPanelSprite.color = new Color(1, 1, 1, 0);
                    }
                    break;
                case GUIState.GameFadeToOutro:
                    {
                        inGameDarkPanel.SetActive(true);
                        inGameDarkPanelSprite.color = new Color(1, 1, 1, 0);
                        endGamePlayAnimator.SetTrigger("hideGUI");
                    }
                    break;
                case GUIState.InGame:
                    {
                        // Disable the panel if we are just switingg from another GUI
                        if (guiState != GUIState.InGame)
                        {
                            inGameDarkPanel.SetActive(false);

                            // Arrow prompts reopen the tutorial panel while no labelled tutorial is
                            // running; a labelled one reopens it after the pause that hid it.
                            if (!tutorialShown || guiState == GUIState.Pause)
                            { 
                                tutorialPanel.SetActive(true); 
                            }

                            inGameActivePowerUp.gameObject.SetActive(powerUpActive);

                            // Show the normal in game gui
                            inGameLeftPanel.SetActive(true);
                            inGameTopPanel.SetActive(true);
                            inGameRightPanel.SetActive(true);
                            pauseButton.SetActive(true);

                            endGamePlayAnimator.SetTrigger("showGUI");
                        }

                        // Resuming from pause slides the panel back over 1 s, fades out the
                        // backing alpha and disables the panel once the slide is done.
                        if (guiState == GUIState.Pause)
                        {
                            StartCoroutine(Util.Util.moveObject(pausePanel, 1, PausePanelOutPosition * scaleFactor, PausePanelInPosition * scaleFactor));
                            StartCoroutine(Util.Util.FadeOut(pauseAlpha.GetComponent<tk2dSprite>(), 1, 0.3f));
                            StartCoroutine(Util.Util.DelayCall(deactivatePausePanel, 1, true));
                        }
                        break;
                    }
                case GUIState.EndGame:
                    {
                        // Stops the coin display and the background music and hides the result
                        // texts. The end panel is opened only when coming from InGame, Revive or
                        // Pause.
                        CoinGUICollection.instance.GameOver();
                        pausePanel.SetActive(false);
                        pauseButton.SetActive(false);
                        revivePanel.SetActive(false);
                        AudioManagerInGame.instance.PlayBackgroundMusic(false);

                        endGameScore.SetActive(false);
                        endGameCoins.SetActive(false);
                        endGameSecondaryCoins.SetActive(false);

                        if (guiState == GUIState.InGame  ||
                            guiState == GUIState.Revive  ||
                            guiState == GUIState.Pause)
                        {
                            endGamePanel.SetActive(true);
                            endGamePlayAnimator.SetTrigger("hideGUI");
                        }

                        break;
                    }
                case GUIState.Pause:
                    {
                        endGamePlayAnimator.SetTrigger("hideGUI");
                        pauseButton.SetActive(false);

                        // A labelled tutorial is hidden behind the pause screen; ShowGUI reopens
                        // it when play resumes.
                        if (tutorialShown)
                        {
                            tutorialPanel.SetActive(false);
                        }

                        pausePanel.SetActive(true);
                        // Slides the pause panel from y 0.8 to y -2.13, scaled by scaleFactor,
                        // over 1 s and fades in the backing alpha at the same time.
                        StartCoroutine(Util.Util.moveObject(pausePanel, 1, PausePanelInPosition * scaleFactor, PausePanelOutPosition * scaleFactor));
                        StartCoroutine(Util.Util.FadeIn(pauseAlpha.GetComponent<tk2dSprite>(), 1, 0.3f));
                      break;
                    }
                case GUIState.Revive:
                    {
                        pauseButton.SetActive(false);
                        pausePanel.SetActive(false);

                        revivePanel.SetActive(true);

                        CoinGUICollection.instance.GameOver();

                        // Opens the revive popup and switches to revive music once the overlay has
                        // covered the screen.
                        ReviveGUIController.instance.showPopup();
                        AudioManagerInGame.instance.StartReviveMusic();
                        break;
                    }
            }

            guiState = state;
        }

        /// <summary>
        /// Shows the end screen, records the game over with the data manager, then plays the
        /// success outro after 0.4 s for endless runs or the crash outro after 1 s for any other
        /// goal. The unused bool lets it be scheduled like the other delayed callbacks.
        /// </summary>
        public void endGame(bool dummy = false)
        {
            ShowGUI(GUIState.EndGame);
            dataManager.GameOver(false);
            if (GameManager.instance.gaimAim == GameAim.Endless)
            {
                IntroManager.instance.startOutroSuccess(0.4f);
            }
            else
            {
                IntroManager.instance.startOutroCrash(1f);
            }
        }

        /// <summary>
        /// Waits the given time, then enables each component. Every entry has to be a
        /// MonoBehaviour, or the cast fails.
        /// </summary>
        IEnumerator EnableComponents(float length, Component[] components)
        {
            yield return new WaitForSeconds(length);

            for (int i = 0; i < components.Length; i++)
            {
                ((MonoBehaviour) components[i]).enabled = true;
            }
        }

        public void SetInGameScore(int score) 
        {
            if (inGameScore_text != null)
            {
                inGameScore_text.text = score.ToString();
            }
        }

        public void SetDebugText(string score)
        {
            if (inGameDebug_text != null)
            {
                inGameDebug_text.text = score.ToString();
            }
        }

        /// <summary>
        /// The flag chooses the text: true writes the primary coin count, false writes the
        /// secondary one. A missing text mesh is skipped.
        /// </summary>
        public void SetInGameCoinCount(int coins, bool primaryCoins)
        {
            if (primaryCoins)
            {
                if (inGameCoins_text != null)
                {
                    inGameCoins_text.text = coins.ToString();
                }
            }
            else
            {
                if (inGameSecondaryCoins_text != null)
                {
                    inGameSecondaryCoins_text.text = coins.ToString();
                }
            }
        }

        /// <summary>
        /// If a mission-complete banner is already showing, the new text is dropped. Otherwise the
        /// banner plays from the start at normal speed, undoing the double speed that GameOver may
        /// have set.
        /// </summary>
        public void ShowInGameMissionCompletePanel(string text)
        {
            if (inGameMissionsPanel.activeSelf)
            {
                return;
            }

            inGameMissionsPanel.SetActive(true);
            inGameMissionsMissionCompleteTextMesh.text = text;

            inGameMissionsPlayAnimation.enabled = true;
            inGameMissionsPlayAnimation.Stop();
            inGameMissionsPlayAnimation[inGameMissionsPlayAnimationName].speed = 1;
            inGameMissionsPlayAnimation.Play(inGameMissionsPlayAnimationName);
        }

        /// <summary>
        /// Waits one frame before disabling the missions panel.
        /// </summary>
        public IEnumerator InGameMissionPanelHidden()
        {
            // Disable panels so they don't block interactions
            yield return null;
            inGameMissionsPanel.SetActive(false);
        }

        /// <summary>
        /// Setting show to false hides the panel and leaves the label text as it was. Setting it to
        /// true also stops the prompt pulsing in Update. A tutorial type with no case here shows an
        /// empty label.
        /// </summary>
        public void ShowTutorial(bool show, TutorialType tutorial)
        {
            tutorialShown = show;
            tutorialPanel.SetActive(show);

            string tutorialString = string.Empty;

            if (show)
            {
                switch (tutorial)
                {
                    case TutorialType.Jump:
                        tutorialString = "Press the up arrow\nto jump";
                        break;
                    case TutorialType.Slide:
                        tutorialString = "Press the down arrow\nto slide";
                        break;
                    case TutorialType.Strafe:
                        tutorialString = "Left and right arrows\nwill change slots";
                        break;
                    case TutorialType.Attack:
                        tutorialString = "Attack with the\nleft mouse button";
                        break;
                    case TutorialType.Turn:
                        tutorialString = "Left and right arrows\nwill also turn";
                        break;
                    case TutorialType.GoodLuck:
                        tutorialString = "Good luck!";
                        break;
                }

                tutorialLabel.text = tutorialString;
            }
        }
        /// <summary>
        /// Recursively moves every descendant, but not obj itself, to the given layer.
        /// </summary>
        void ChangeLayers(Transform obj, int layer)
        {
            foreach (Transform child in obj)
            {
                child.gameObject.layer = layer;
                ChangeLayers(child, layer);
            }
        }

        /// <summary>
        /// Subscribed to the game manager's pause event in Start. While a power-up is running,
        /// pausing stops its progress coroutine and lets the coroutine data work out a new
        /// duration; resuming starts the coroutine again by name.
        /// </summary>
        public void GamePaused(bool paused)
        {
            if (powerUpActive)
            {
                if (paused)
                {
                    StopCoroutine("UpdatePowerUpProgress");
                    inGamePowerUpData.CalculateNewDuration();
                }
                else
                {
                    StartCoroutine("UpdatePowerUpProgress");
                }
            }
        }

        /// <summary>
        /// Hides any tutorial panel and plays a showing mission banner at double speed so it
        /// finishes sooner.
        /// </summary>
        public void GameOver()
        {
            if (tutorialPanel.activeSelf)
            {
                tutorialPanel.SetActive(false);
            }

            if (inGameMissionsPanel.activeSelf)
            {
                inGameMissionsPlayAnimation[inGameMissionsPlayAnimationName].speed = 2;
            }
        }

        /// <summary>
        /// Chooses what the top-left display shows, in priority order: the laser shot count, then a
        /// timed power-up's remaining time, then the revs gauge and speed.
        /// </summary>
        public void updateProgress(float progress)
        {
            if (PowerUpManager.instance.GetActivePowerUpShots() == (int)PowerUpTypes.Laser)
            {
                inGameActivePowerUpAmount.text = "x" + PowerUpManager.instance.powerupShotCount;

                inGameActivePowerUp.SetSprite(dataManager.getPowerUpImageNameInGame(PowerUpManager.instance.GetActivePowerUpShots()));

                inGameActivePowerUp.gameObject.SetActive(true);
                inGameActivePowerUpAmount.gameObject.SetActive(true);
                progressImage.gameObject.SetActive(false);
                progressPointer.gameObject.SetActive(false);
                speedTextMesh.gameObject.SetActive(false);
                if (inGameScore_text != null) inGameScore_text.gameObject.SetActive(false);
            }
            else if (PowerUpManager.instance.GetActivePowerUpTimed() != (int)PowerUpTypes.None)
            {
                inGameActivePowerUp.SetSprite(dataManager.getPowerUpImageNameInGame(PowerUpManager.instance.GetActivePowerUpTimed()));
                inGameActivePowerUpAmount.gameObject.SetActive(false);
                progressPointer.gameObject.SetActive(false);
                speedTextMesh.gameObject.SetActive(false);
                if (inGameScore_text != null) inGameScore_text.gameObject.SetActive(false);

                inGameActivePowerUp.gameObject.SetActive(true);
                progressImage.gameObject.SetActive(true);
                float powerupTime = PowerUpManager.instance.GetPowerUpTimedTimeLeft();
                lastprogressImageId = 0;
                // Rounds the remaining time down to a multiple of 5 and picks the matching sprite.
                // For example, 17.3 s gives 15 and "..._10seconds", 24.9 s gives 20 and
                // "_5seconds", and 3 s gives 0 and "_25seconds".
                int interval = (int)(powerupTime / 5) * 5;
                progressImage.GetComponent<tk2dSprite>().SetSprite("bmfm1_Gui1_PowerUps_Timelaps_" + (25 - interval) + "seconds");
            }
            else
            {
                progressImage.gameObject.SetActive(true);
                progressPointer.gameObject.SetActive(true);
                speedTextMesh.gameObject.SetActive(true);
                if (inGameScore_text != null) inGameScore_text.gameObject.SetActive(true);

                inGameActivePowerUp.gameObject.SetActive(false);

                // Maps progress to a gauge image from 1 to 6. For example, 0.02 gives 1, 0.5 gives
                // 3 and 1.0 gives 6, while 0 gives 0 and leaves the sprite unchanged. The sprite
                // is set only when the id changes.
                int progressImageId = (int)(progress * 6 + 0.9);
                if (progressImageId > 0 && progressImageId <= 6)
                {
                    if (progressImageId != lastprogressImageId)
                    {
                        lastprogressImageId = progressImageId;
                        progressImage.GetComponent<tk2dSprite>().SetSprite("bmfm1_Gui1_Revs_" + lastprogressImageId);
                    }
                }
                Quaternion newRotation = new Quaternion();
                // The pointer turns from 180 degrees at progress 0 to 90 at 0.5 and 0 at 1.
                newRotation.eulerAngles = new Vector3(0, 0, 180 - (progress * 180));
                progressPointer.transform.localRotation = newRotation;
            }
        }

        /// <summary>
        /// Shows the speed text exactly as passed in.
        /// </summary>
        public void updateSpeed(string speed)
        {
            speedTextMesh.text = speed;
        }
    }
}

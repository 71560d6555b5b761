/*
 * Runs the scripted dialogue shown before play and the animated results screen shown when a run
 * ends. startIntro and next walk the step array picked by currentState through the showCurrentStep
 * coroutine, which swaps backgrounds, spawns character prefabs from Resources and fills either the
 * speech bubble or a three-answer layout; when the steps run out, skip hands control to the camera
 * and the in-game GUI. The three startOutro methods run showLevelEnd instead, which reveals score,
 * coin, reward or power-up suggestion panels on fixed timers and then enables the next button,
 * whose press loads the MAIN scene. Both coroutines set the shared stepInProgress flag, and next
 * and skip do nothing while it is set.
 */
using UnityEngine;
using System.Collections;
using InfiniteRunner.Util;
using SmartLocalization;
using InfiniteRunner.Player;

namespace InfiniteRunner.Game
{
	/// <summary>
	/// Scene component that owns every intro and results widget. It keeps its own step cursor and
	/// state, so only one sequence should run at a time.
	/// </summary>
	public class IntroManager : MonoBehaviour {
		public GameObject facebookShareLevelCompleted;
		public GameObject facebookShareEndlessHighScore;
		
		/// <summary>
		/// Set in Awake, so other scripts can reach the component from their Start methods. If a
		/// second instance awakes later, it replaces this one.
		/// </summary>
		public static IntroManager instance;
		/// <summary>
		/// Localization key for the failure message. showLevelEnd replaces each "$$$$" in the
		/// translated text with GameManager's level progress count.
		/// </summary>
		public string failureString;
		
		/// <summary>
		/// Dialogue steps for the intro, used while currentState is Intro. A step with answers
		/// needs at least three entries, because the answer layout reads indexes 0 to 2.
		/// </summary>
		public IntroStep[] introSteps;
		/// <summary>
		/// Step arrays for the outros. getSteps and getNumberOfSteps return these for the
		/// OutroSuccess and OutroFail states; the crash state has no array.
		/// </summary>
		public IntroStep[] outroSuccessOptions;
		public IntroStep[] outroFailureOptions;
		
		
		//general background
		public GameObject backgroundObject;
		public GameObject backgroundObject2;
		/// <summary>
		/// Two background layers allow a cross-fade. The second holds the incoming image and the
		/// first holds the outgoing one while it fades out.
		/// </summary>
		private tk2dSprite backgroundSprite;
		private tk2dSprite backgroundSprite2;
		
		//other objects
		
		public GameObject bottomBar;
		
		//Character
		public GameObject centerCharacterObject;
		/// <summary>
		/// Local position of the character holder for plain text steps. Steps with answers raise it
		/// by 0.4 units so the taller answer layout fits below.
		/// </summary>
		private Vector3 CenterCharacterPositionNormal = new Vector3(0.0f, -2.14f, -0.07f);
		private double centerCharacterOrigXPos;

		

		
		public GameObject skipButtonObject;
		public GameObject nextButtonObject;
	
		private tk2dButton skipButton;
		private tk2dButton nextButton;
		
		public GameObject textObject;
		public GameObject textObjectTall;
		public GameObject textBubbleBottomObject;
		public GameObject textBoxBack;
		public GameObject textBoxBackBlackBar;

		public tk2dSprite textBoxBackTipLeftL;
		public tk2dSprite textBoxBackTipCentreL;
		public tk2dSprite textBoxBackTipRightL;
		public tk2dSprite textBoxBackTipLeftR;
		public tk2dSprite textBoxBackTipCentreR;
		public tk2dSprite textBoxBackTipRightR;

		public GameObject textScaler;
		public GameObject textBoxBackTall;
		public GameObject textObjectAnswer1;
		public GameObject textObjectAnswer2;
		public GameObject textObjectAnswer3;

		public GameObject textBoxTallAnswer1back;
		public GameObject textBoxTallAnswer2back;
		public GameObject textBoxTallAnswer3back;
		
		public GameObject successFailImage;
		public GameObject successFailImage2;
		
		public tk2dSprite failureCharlieImage;
		
		/// <summary>
		/// Colour of the results banner text. Green is used for success and new high scores; red is
		/// used for any outro that is not a success.
		/// </summary>
		private Color successGreen = new Color(0.0703125f, 0.453125f, 0.08984375f);
		private Color failureRed = new Color(0.84375f, 0.1796875f, 0.1796875f);
		
		private tk2dTextMesh textMesh;
		private tk2dTextMesh textMeshTall;
		private tk2dTextMesh textMeshTallAnswer1;
		private tk2dTextMesh textMeshTallAnswer2;
		private tk2dTextMesh textMeshTallAnswer3;
		private tk2dSprite textBubbleBottomSprite;
		private tk2dSprite textBoxBackSprite;
		private tk2dSprite textBoxBackBlackBarSprite;
		private tk2dSprite textBoxBackTallSprite;
		private tk2dTiledSprite textBoxTallAnswer1BackSprite;
		private tk2dTiledSprite textBoxTallAnswer2BackSprite;
		private tk2dTiledSprite textBoxTallAnswer3BackSprite;
		private tk2dTextMesh successFailTextMesh;
		private tk2dTextMesh successFailTextMesh2;

		
		//Get this object from Singleton
		private StaticData staticData = null;
		/// <summary>
		/// Index into the array returned by getSteps. showLevelEnd sets it to -1, because the
		/// results screen does not walk a step list.
		/// </summary>
		private int currentStep = 0;
		
		/// <summary>
		/// Picks which step array getSteps and getNumberOfSteps use. next and skip also branch on
		/// it.
		/// </summary>
		private CurrentState currentState = CurrentState.Intro;
		
		/// <summary>
		/// Busy flag. Both coroutines set it while they animate, and next and skip ignore input
		/// until it is cleared, so a tap cannot start a second overlapping transition.
		/// </summary>
		private bool stepInProgress = false;
		
		/// <summary>
		/// Semi-transparent overlay behind the results panels. Start hides it, and showLevelEnd
		/// activates it and fades it in.
		/// </summary>
		public tk2dSprite alphaBackObject;
		
		public tk2dSprite panelScoreBackground;
		public tk2dTextMesh panelScoreText;
		public tk2dSprite panelCoinsBackground;
		public tk2dTextMesh panelCoinsText;
		
		public tk2dSprite panelRewardBackground;
		public tk2dSprite panelRewardImage;
		public tk2dTextMesh panelRewardTitleText;
		public tk2dTextMesh panelRewardCostText;
		
		
		public tk2dTextMesh failureText;
		
		public GameObject failureSuggestionBackground;
		public tk2dSprite failureSuggestionImage;
		public tk2dTextMesh failureSuggestionText;
		public tk2dTextMesh failureSuggestionText2;
		
		public void Awake() {
			
			// The singleton is assigned in Awake rather than Start, so callers that run in their
			// own Start can already use it.
			instance = this;
			
			
		}
		
		// Use this for initialization
		public void Start () {
			
			// StaticData.instance is read here rather than in Awake, so that singleton's own Awake
			// has already run.
			staticData = StaticData.instance;
			
			
			alphaBackObject.gameObject.SetActive(false);
           
			panelScoreBackground.gameObject.SetActive(false);
			panelCoinsBackground.gameObject.SetActive(false);
			panelRewardBackground.gameObject.SetActive(false);
			

			// The holder's world x position is captured before any step moves it.
			centerCharacterOrigXPos = centerCharacterObject.transform.position.x;
			

			skipButton = skipButtonObject.GetComponent<tk2dButton>();
			nextButton = nextButtonObject.GetComponent<tk2dButton>();
            
			
			textBoxBackSprite = textBoxBack.GetComponent<tk2dSprite>();
			textBoxBackBlackBarSprite = textBoxBackBlackBar.GetComponent<tk2dSprite>();
			textBoxBackTallSprite = textBoxBackTall.GetComponent<tk2dSprite>();
			
			textMesh =  textObject.GetComponent<tk2dTextMesh>();
			textMeshTall =  textObjectTall.GetComponent<tk2dTextMesh>();
			textMeshTallAnswer1 =  textObjectAnswer1.GetComponent<tk2dTextMesh>();
			textMeshTallAnswer2 =  textObjectAnswer2.GetComponent<tk2dTextMesh>();
			textMeshTallAnswer3 =  textObjectAnswer3.GetComponent<tk2dTextMesh>();
			
			textBoxTallAnswer1BackSprite = textBoxTallAnswer1back.GetComponent<tk2dTiledSprite>();
		textBoxTallAnswer2BackSprite = textBoxTallAnswer2back.GetComponent<tk2dTiledSprite>();
		textBoxTallAnswer3BackSprite = textBoxTallAnswer3back.GetComponent<tk2dTiledSprite>();
			
            
			
			backgroundSprite  = backgroundObject.GetComponent<tk2dSprite>();
			backgroundSprite2 = backgroundObject2.GetComponent<tk2dSprite>();
			
			
			
			successFailTextMesh = successFailImage.GetComponent<tk2dTextMesh>();
			successFailTextMesh2 = successFailImage2.GetComponent<tk2dTextMesh>();
			
			
			
			
			// hideAll also deactivates the character holder, so it is turned back on at once.
			// Children spawned later then show without more activation.
			hideAll();
			centerCharacterObject.SetActive(true);
			failureText.gameObject.SetActive(false);

			//CAMERA
			Rect camExtents = tk2dCamera.Instance.ScreenExtents;
			float sW = camExtents.width;
			// Scales the intro widgets to the camera's visible width in world units. For example,
			// a width of 7.68 gives 7.68 / 3.84 = 2.0, doubling each scaled object; a width of
			// 3.84 leaves them at 1.0.
			float introScale = sW/3.84f;
			
			centerCharacterObject.transform.localScale = new Vector3(introScale, introScale, introScale);

			textObject.transform.localScale = new Vector3(introScale, introScale, introScale);
			textScaler.transform.localScale = new Vector3(introScale, introScale, introScale);
			skipButtonObject.transform.localScale = new Vector3(introScale, introScale, introScale);
			nextButtonObject.transform.localScale = new Vector3(introScale, introScale, introScale);
			alphaBackObject.transform.localScale = new Vector3(introScale, introScale, introScale);
			
			failureSuggestionBackground.SetActive(false);
			failureCharlieImage.gameObject.SetActive(false);
			
			facebookShareLevelCompleted.SetActive(false);
			facebookShareEndlessHighScore.SetActive(false);
			
			
			
		}
		
		// Update is called once per frame
		void Update () {
		}
		
		/// <summary>
		/// Resets the step cursor and state before showing anything, so a restart begins from the
		/// first intro step.
		/// </summary>
		public void startIntro(float delay = 0.0f){
			
			currentState = CurrentState.Intro;
			currentStep = 0;
			
			// With no intro steps, the widgets are hidden and skip runs at once. stepInProgress is
			// normally false at this point, so skip goes straight to the game camera and GUI fade.
			if(getNumberOfSteps() == 0){
				hideAll();
				skip();
			}else{
				StartCoroutine(showCurrentStep(delay));
				// The buttons are enabled right away, but next and skip stay ignored until
				// showCurrentStep clears stepInProgress.
				skipButtonObject.active = true;
				nextButtonObject.active = true;
			}
		}
		
		/// <summary>
		/// Switches to the success state and starts the results sequence. The buttons are hidden
		/// here, and showLevelEnd turns next back on only when its timeline ends.
		/// </summary>
		public void startOutroSuccess(float delay = 0.0f){
			
			currentState = CurrentState.OutroSuccess;
			
			StartCoroutine(showLevelEnd(delay));
			
			skipButtonObject.active = false;
			nextButtonObject.active = false;
			
		}
		
		public void startOutroFailure(float delay = 0.0f){
			
			currentState = CurrentState.OutroFail;
			
			StartCoroutine(showLevelEnd(delay));
			
			skipButtonObject.active = false;
			nextButtonObject.active = false;
		}
		
		
		
		/// <summary>
		/// A crash shares the results sequence with failure. It differs in showing no failure
		/// message and in sliding the coin panel the way success does.
		/// </summary>
		public void startOutroCrash(float delay = 0.0f){
			
			currentState = CurrentState.OutroCrash;
			
			StartCoroutine(showLevelEnd(delay));
			
			skipButtonObject.active = false;
			nextButtonObject.active = false;
		}
		
		
		/// <summary>
		/// Timed results sequence. Each wait loop adds Time.deltaTime once per frame until a
		/// threshold is passed, so the durations are in scaled game time and can overshoot by up to
		/// one frame.
		/// </summary>
		private IEnumerator showLevelEnd(float delay = 0.0f){
			
			
			// No step array applies here. The busy flag blocks next until the whole sequence has
			// played.
			currentStep = -1;
			stepInProgress = true;
			
			
			// The optional start delay is counted frame by frame; a delay of 0 skips the loop
			// entirely.
			if(delay > 0.0f){
				float counter = 0.0f;
				while(counter < delay){
					counter += Time.deltaTime;
					yield return new WaitForEndOfFrame();
				}
			}
			
			// The overlay must be active before its fade coroutine starts, or the coroutine would
			// change an invisible object.
			alphaBackObject.gameObject.SetActive(true);
			StartCoroutine(Util.Util.FadeIn(alphaBackObject, 0.5f, 0.6f));
			
			// Lets the overlay fade run for 0.4 seconds before any text appears on top.
			float counterA = 0.0f;
			while(counterA < 0.4f){
				counterA += Time.deltaTime;
				yield return new WaitForEndOfFrame();
			}
			
			// Endless mode shows a banner only for a new high score. Other modes always show a
			// success or failure banner.
			if(GameManager.instance.gaimAim == GameAim.Endless){
				int episodeId = DataManager.instance.getCurrentEpisode();
				// Applies the score multiplier and truncates to an int. For example, a score of
				// 1000 with a multiplier of 1.5 gives 1500, and 1001 with 1.5 gives 1501.5, which
				// becomes 1501.
				int scoreMultiplied = (int) (DataManager.instance.GetScore() * DataManager.instance.scoreMult);
				
				// The comparison is >=, so matching the stored high score for this episode also
				// shows the banner. With 1500 against a stored 1500, the banner appears.
				if(scoreMultiplied >= DataManager.instance.GetHighScore(episodeId)){
					successFailImage.SetActive(true);
					successFailImage2.SetActive(true);
					successFailTextMesh.text = "NEW HIGHSCORE";
					successFailTextMesh2.text = "NEW HIGHSCORE";
						
					successFailTextMesh.color = successGreen;
				}else{
					successFailImage.SetActive(false);
					successFailImage2.SetActive(false);
				}
					
			}else{
				// Any state other than OutroSuccess, including a crash, gets the red "LEVEL
				// FAILED" banner.
				successFailImage.SetActive(true);
				successFailImage2.SetActive(true);
				successFailTextMesh.text = (currentState == CurrentState.OutroSuccess) ? "LEVEL SUCCESS" : "LEVEL FAILED";;
				successFailTextMesh2.text = (currentState == CurrentState.OutroSuccess) ? "LEVEL SUCCESS" : "LEVEL FAILED";;
					
				successFailTextMesh.color = (currentState == CurrentState.OutroSuccess) ? successGreen : failureRed;
			}
			// The suggestion panel is hidden first, because it is shown again only in the
			// non-success branch further down.
			failureSuggestionBackground.SetActive(false);
			if(currentState == CurrentState.OutroSuccess || currentState == CurrentState.OutroCrash){
				failureText.gameObject.SetActive(false);
			}else{
				failureText.gameObject.SetActive(true);
				// For example, if the translated text contains "$$$$" and the progress count is 7,
				// the message shows 7 in that place.
				failureText.text = LanguageManager.Instance.GetTextValue(failureString).Replace("$$$$",GameManager.instance.getLevelProgressCount().ToString());
				
				StartCoroutine(Util.Util.FadeIn(failureText, 0.2f, 1.0f));
			}
			
			if(currentState == CurrentState.OutroFail || currentState == CurrentState.OutroCrash){
				// The death sound plays on about half of the failure and crash screens, since
				// Random.Range with floats returns a value from 0 to 1.
				if(Random.Range(0.0f, 1.0f) > 0.5f){
					 AudioManagerInGame.instance.PlaySoundEffect(SoundEffects.CharacterDies);
				}
				
					
			}
			
			bottomBar.SetActive(true);
			// Only a success shows the score panel. Each panel waits 0.2 seconds before appearing,
			// which staggers the reveal.
			if(currentState == CurrentState.OutroSuccess){
				float counterB = 0.0f;
				while(counterB < 0.2f){
					counterB += Time.deltaTime;
					yield return new WaitForEndOfFrame();
				}
				
				panelScoreBackground.gameObject.SetActive(true);
				
				// The panel slides between x = -0.95 and a point 2 units left of its current x,
				// keeping its y, while it fades in over 0.5 seconds.
				StartCoroutine(Util.Util.moveObject(panelScoreBackground.gameObject, 0.5f, new Vector2(-0.95f, panelScoreBackground.transform.localPosition.y), new Vector2(panelScoreBackground.transform.localPosition.x-2.0f, panelScoreBackground.transform.localPosition.y)));
				StartCoroutine(Util.Util.FadeIn(panelScoreBackground, 0.5f, 1.0f));
				
				counterB = 0.0f;
				while(counterB < 0.5f){
					counterB += Time.deltaTime;
					yield return new WaitForEndOfFrame();
				}
				
				// The counter starts once the 0.5-second slide has finished. It uses the same
				// multiplied and truncated score as the high-score check.
				StartCoroutine(Util.Util.CountUp(panelScoreText, 1.0f, (int) (DataManager.instance.GetScore() * DataManager.instance.scoreMult)));
			}
			
			float counterC = 0.0f;
			while(counterC < 0.2f){
				counterC += Time.deltaTime;
				yield return new WaitForEndOfFrame();
			}
			
			// The coin panel appears in every outro state. Only its slide path differs.
			panelCoinsBackground.gameObject.SetActive(true);
			
			if(currentState == CurrentState.OutroSuccess){
				StartCoroutine(Util.Util.moveObject(panelCoinsBackground.gameObject, 0.5f, new Vector2(-0.95f, panelCoinsBackground.transform.localPosition.y), new Vector2(panelCoinsBackground.transform.localPosition.x-2.0f, panelCoinsBackground.transform.localPosition.y)));
			}else if(currentState == CurrentState.OutroCrash){
				StartCoroutine(Util.Util.moveObject(panelCoinsBackground.gameObject, 0.5f, new Vector2(-0.95f, panelCoinsBackground.transform.localPosition.y), new Vector2(panelCoinsBackground.transform.localPosition.x-2.0f, panelCoinsBackground.transform.localPosition.y)));
			}else{
				// A plain failure uses fixed coordinates instead of the panel's current position,
				// moving along y = -1.2 between x = -1.15 and x = -3.15.
				StartCoroutine(Util.Util.moveObject(panelCoinsBackground.gameObject, 0.5f, new Vector2(-1.15f, -1.2f), new Vector2(-3.15f, -1.2f)));
			}
			
			StartCoroutine(Util.Util.FadeIn(panelCoinsBackground, 0.5f, 1.0f));
			
			
			
			float counterD = 0.0f;
			while(counterD < 0.5f){
				counterD += Time.deltaTime;
				yield return new WaitForEndOfFrame();
			}
			
			// Counts up to the coins collected this level. The argument passed to GetLevelCoins
			// belongs to DataManager, which interprets it.
			StartCoroutine(Util.Util.CountUp(panelCoinsText, 1.0f, DataManager.instance.GetLevelCoins(true)));
			
			float counterE = 0.0f;
			while(counterE < 1.0f){
				counterE += Time.deltaTime;
				yield return new WaitForEndOfFrame();
			}
			
			// On success, up to three reward cards follow in order: coins, then the second
			// currency, then a gallery item. The failure branch may instead suggest a power-up.
			if(currentState == CurrentState.OutroSuccess){
			
			// The coin and second-currency rewards show only when positive. Each one waits 0.2
			// seconds, slides the shared reward panel in, and counts the amount up with a fanfare.
			if(GameManager.instance.coinReward > 0){
									
					float counterF = 0.0f;
					while(counterF < 0.2f){
						counterF += Time.deltaTime;
						yield return new WaitForEndOfFrame();
					}
					
					panelRewardBackground.gameObject.SetActive(true);
					panelRewardTitleText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("general.BONUSCOINS");
					panelRewardTitleText.gameObject.SetActive(false);
					
					// All three rewards reuse one panel and set its sprite by name, so a later
					// reward replaces the card shown by an earlier one.
					panelRewardBackground.SetSprite("LevelSuccess_tab_Bonus_Coins");
					
					panelRewardImage.gameObject.SetActive(false);
					
					StartCoroutine(Util.Util.FadeIn(panelRewardBackground, 0.5f, 1.0f));
					StartCoroutine(Util.Util.moveObject(panelRewardBackground.gameObject, 0.5f, new Vector2(-0.95f, panelRewardBackground.transform.localPosition.y), new Vector2(panelRewardBackground.transform.localPosition.x-2.0f, panelRewardBackground.transform.localPosition.y)));
					
					float counterG = 0.0f;
					while(counterG < 0.5f){
						counterG += Time.deltaTime;
						yield return new WaitForEndOfFrame();
					}
					
					panelRewardImage.gameObject.SetActive(false);
					StartCoroutine(Util.Util.CountUp(panelRewardCostText, 1.0f, GameManager.instance.coinReward));
					AudioManagerInGame.instance.PlaySoundEffect(SoundEffects.Fanfare);
					
					
					
					
				}
				
				// Same steps as the coin reward, with the second-currency title key, sprite and
				// amount.
				if(GameManager.instance.thcReward > 0){
					float counterF = 0.0f;
					while(counterF < 0.2f){
						counterF += Time.deltaTime;
						yield return new WaitForEndOfFrame();
					}
					
					panelRewardBackground.gameObject.SetActive(true);
					panelRewardTitleText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("general.BONUSTHCS");
					panelRewardTitleText.gameObject.SetActive(false);
					
					panelRewardBackground.SetSprite("LevelSuccess_tab_Bonus_Thc");
					
					panelRewardImage.gameObject.SetActive(false);
					
					StartCoroutine(Util.Util.FadeIn(panelRewardBackground, 0.5f, 1.0f));
					StartCoroutine(Util.Util.moveObject(panelRewardBackground.gameObject, 0.5f, new Vector2(-0.95f, panelRewardBackground.transform.localPosition.y), new Vector2(panelRewardBackground.transform.localPosition.x-2.0f, panelRewardBackground.transform.localPosition.y)));
					
					float counterG = 0.0f;
					while(counterG < 0.5f){
						counterG += Time.deltaTime;
						yield return new WaitForEndOfFrame();
					}
					
					panelRewardImage.gameObject.SetActive(false);
					StartCoroutine(Util.Util.CountUp(panelRewardCostText, 1.0f, GameManager.instance.thcReward));
					
					AudioManagerInGame.instance.PlaySoundEffect(SoundEffects.Fanfare);
					
				}
				
				// An ID of -1 or below means no gallery reward. Any other value is unlocked here,
				// so DataManager records it whenever a success screen reaches this point.
				if(GameManager.instance.galleryUnlockID > -1){
					float counterF = 0.0f;
					while(counterF < 0.2f){
						counterF += Time.deltaTime;
						yield return new WaitForEndOfFrame();
					}
					
					// The unlock is written before anything is shown, so it takes effect even if
					// the player leaves during the animation below.
					DataManager.instance.setGalleryItemUnlocked(GameManager.instance.galleryUnlockID);
					
					panelRewardTitleText.text = SmartLocalization.LanguageManager.Instance.GetTextValue("general.GALLERYITEMUNLOCKED");
					panelRewardTitleText.gameObject.SetActive(false);
					
					panelRewardBackground.SetSprite("LevelSuccess_tab_UnlockGalleryItem");
					
					
					panelRewardCostText.gameObject.SetActive(false);
					
					panelRewardBackground.gameObject.SetActive(true);
					panelRewardImage.gameObject.SetActive(false);
					
					// The cost text is hidden for this card, and the image is hidden until the
					// slide ends, then faded in.
					panelRewardImage.SetSprite("unnamed");
					
					StartCoroutine(Util.Util.FadeIn(panelRewardBackground, 0.5f, 1.0f));
					StartCoroutine(Util.Util.moveObject(panelRewardBackground.gameObject, 0.5f, new Vector2(-0.8f, panelRewardBackground.transform.localPosition.y), new Vector2(panelRewardBackground.transform.localPosition.x-2.0f, panelRewardBackground.transform.localPosition.y)));
					
					float counterG = 0.0f;
					while(counterG < 0.5f){
						counterG += Time.deltaTime;
						yield return new WaitForEndOfFrame();
					}
					
					panelRewardImage.gameObject.SetActive(true);
					
					// Fades in the reward image after the slide has finished.
					StartCoroutine(Util.Util.FadeInDelayed(panelRewardImage, 0.5f, 0.5f,1.0f));
					
					AudioManagerInGame.instance.PlaySoundEffect(SoundEffects.Fanfare);
					
				}

			}else{
				//check if there's a powerup the player should use. 
				string suggestPowerupString = null;
				int suggestedPowerup = -1;
				// DataManager's current episode and level are shifted by one to match the 1-based
				// tables in the three level lookups. Each power-up that exists in the level passes
				// a separate check with a one-in-three chance, since Random.Range(0,3) < 1 holds
				// about a third of the time.
				if(isLaserInLevel(DataManager.instance.getCurrentEpisode()+1, DataManager.instance.getCurrentLevel()+1)&& Random.Range(0.0f,3.0f) < 1.0f){
					// The integer form of Random.Range excludes its upper bound, so this picks one
					// of the keys suffixed 1 to 5. The shield and magnet keys below use suffixes 1
					// to 3.
					suggestPowerupString = "message.buylaser" + Random.Range(1,6);

					suggestedPowerup = (int)PowerUpTypes.Laser;
				}
				// A later passing check overwrites the earlier choice. When several pass, the
				// magnet beats the shield, and the shield beats the laser.
				if(isShieldInLevel(DataManager.instance.getCurrentEpisode()+1, DataManager.instance.getCurrentLevel()+1)&& Random.Range(0.0f,3.0f) < 1.0f){
					suggestPowerupString = "message.buyshield"+Random.Range(1,4);
					
					suggestedPowerup = (int)PowerUpTypes.Shield;
				}
				if(isMagnetronInLevel(DataManager.instance.getCurrentEpisode()+1, DataManager.instance.getCurrentLevel()+1)&& Random.Range(0.0f,3.0f) < 1.0f){
					suggestPowerupString = "message.buymagnetron" + Random.Range(1,4);
					suggestedPowerup = (int)PowerUpTypes.CoinMagnet;
				}
				
				
				// If no check passed, nothing is suggested and the sequence goes straight to the
				// final wait.
				if(suggestedPowerup != -1){
					float counterF = 0.0f;
					while(counterF < 0.2f){
						counterF += Time.deltaTime;
						yield return new WaitForEndOfFrame();
					}
					
					failureSuggestionText.text = SmartLocalization.LanguageManager.Instance.GetTextValue(suggestPowerupString);
					// The second text line reads a companion key formed by adding "_s" to the
					// chosen message key.
					failureSuggestionText2.text = SmartLocalization.LanguageManager.Instance.GetTextValue(suggestPowerupString+"_s");

					failureSuggestionBackground.SetActive(true);
					failureSuggestionImage.gameObject.SetActive(false);
					failureSuggestionImage.SetSprite(DataManager.instance.getPowerUpImageNameInGame(suggestedPowerup));
					StartCoroutine(Util.Util.moveObject(failureSuggestionBackground, 0.5f, new Vector2(failureSuggestionBackground.transform.localPosition.x, failureSuggestionBackground.transform.localPosition.y), new Vector2(failureSuggestionBackground.transform.localPosition.x+2.0f, failureSuggestionBackground.transform.localPosition.y)));
					
					float counterG = 0.0f;
					while(counterG < 0.5f){
						counterG += Time.deltaTime;
						yield return new WaitForEndOfFrame();
					}
					failureSuggestionImage.gameObject.SetActive(true);
					StartCoroutine(Util.Util.FadeInDelayed(failureSuggestionImage, 0.5f, 0.5f,1.0f));
					
					failureCharlieImage.gameObject.SetActive(true);
					StartCoroutine(Util.Util.FadeInDelayed(failureCharlieImage, 0.5f, 1.0f,1.0f));
				}
			}
				
				
				
				
			// Gives the last panel animations 1.5 seconds before the screen accepts input.
			float counterH = 0.0f;
				while(counterH < 1.5f){
					counterH += Time.deltaTime;
					yield return new WaitForEndOfFrame();
				}
				
				// Clearing the flag here lets next act. Because the state is not Intro, next then
				// loads the MAIN scene.
				stepInProgress = false;
				
			
			nextButtonObject.active = true;
			
			
		}
		public void GoToGarage(){
			// The return state Store is handed to the main scene before that scene loads.
			DataManager.instance.setGUIStateReturn((int)GUIState.Store);
			Application.LoadLevel("MAIN");
		}
		
		
		// Option touched functions
		
		// -------------------------------------------------------------------------
		public void option1Touched(){
			
			// Indexes the current step's array. If the state is OutroCrash, getSteps returns null,
			// so these handlers only work while a step list is being shown.
			IntroStep currentIntroStep = getSteps()[currentStep];
			if(currentIntroStep.answers.Length > 0){
			if(currentIntroStep.answers[0].isCorrect){
				skip();
			}else{
				
			}
			
			// The tapped answer's background is recoloured with the highlight variant of the
			// step's bubble colour, whether or not the answer is correct. A correct answer also
			// calls skip, which in the Intro state ends the whole intro rather than advancing one
			// step.
			textBoxTallAnswer1BackSprite.color =  getColorSelectedFromEnum(currentIntroStep.textBackColor);
			}
			
		}
		// -------------------------------------------------------------------------
		public void option2Touched(){
			// Same as option1Touched but for the second answer; it reads answers[1].
			IntroStep currentIntroStep = getSteps()[currentStep];
			if(currentIntroStep.answers.Length > 0){
			if(currentIntroStep.answers[1].isCorrect){
				skip();
			}else{
				
			}
			
			textBoxTallAnswer2BackSprite.color =  getColorSelectedFromEnum(currentIntroStep.textBackColor);
			}
		}
		// -------------------------------------------------------------------------
		public void option3Touched(){
			
			
			// Same as option1Touched but for the third answer; it reads answers[2].
			IntroStep currentIntroStep = getSteps()[currentStep];
			
			if(currentIntroStep.answers.Length > 0){
			if(currentIntroStep.answers[2].isCorrect){
				skip();
			}else{
				
			}
			
			textBoxTallAnswer3BackSprite.color =  getColorSelectedFromEnum(currentIntroStep.textBackColor);
			}
			
		}
		// -------------------------------------------------------------------------
		
		private IEnumerator showCurrentStep(float delay = 0.0f){
			
			//hide levelsuccess stuff
			panelScoreBackground.gameObject.SetActive(false);
			// The showCurrentStep coroutine shows one dialogue step. First it hides any result
			// panels left from an earlier outro.
			panelCoinsBackground.gameObject.SetActive(false);
			panelRewardBackground.gameObject.SetActive(false);
			
			panelRewardBackground.gameObject.SetActive(false);
			
			
			// Set before the delay, so taps during the delay are also ignored.
			stepInProgress = true;
			
			if(delay > 0.0f){
				float counter = 0.0f;
				while(counter < delay){
					counter += Time.deltaTime;
					yield return new WaitForEndOfFrame();
				}
			}
			
			
			// When the active array is empty, the coroutine hides the banner and buttons, then
			// hands over through skip.
			if(getNumberOfSteps() == 0){
				successFailImage.SetActive(false);
				successFailImage2.SetActive(false);
				skipButtonObject.active = false;
				nextButtonObject.active = false;
				// This counter starts at 0.5, so it waits a further delay minus 0.5 seconds, or
				// not at all when the delay is 0.5 or less. The busy flag is then cleared, because
				// skip would otherwise ignore the call.
				float counter = 0.5f;
				while(counter < delay){
					counter += Time.deltaTime;
					yield return new WaitForEndOfFrame();
				}
				stepInProgress = false;
				skip();
				yield break;
			}
			
			textBoxBack.active = true;
			textObject.SetActive(true);
			
			// Reads the step at currentStep. The callers keep it in range: startIntro sets it to 0
			// on a non-empty array, and next checks it against getNumberOfSteps first.
			IntroStep currentIntroStep = getSteps()[currentStep];
			
			
			
		
			
			bottomBar.SetActive(true);
			
			float wait1 = 0.3f;
			
			// A transition out of the previous step happens only between intro steps. The first
			// step, and any outro, starts from a blank background.
			if(currentStep>0 && currentState == CurrentState.Intro){
				
				//Fade of character & background
				IntroStep lastIntroStep = getSteps()[currentStep-1];
				
				// Relies on the previous step's characterInstances, which were filled when that
				// step was shown below. Instances and character settings share the same index.
				for(int i = 0; i < lastIntroStep.characters.Length; i++){
					CharacterStepAnimationOut animation = lastIntroStep.characters[i].animationOut;
					tk2dSprite[] centerCharacterSprites =  lastIntroStep.characterInstances[i].GetComponentsInChildren<tk2dSprite>();;
					
					// Immediate hides the whole shared holder, not just this character. The holder
					// is turned back on when the new characters are spawned.
					if(animation == CharacterStepAnimationOut.Immediate){
						centerCharacterObject.SetActive(false);
					}else if(animation == CharacterStepAnimationOut.Fade){
						StartCoroutine(Util.Util.FadeOut(centerCharacterSprites, wait1, 1.0f));
					}
				}
				
				// The bubble, its black bar, the text and the previous step's tip all fade out
				// over wait1 (0.3 s) at the same time.
				StartCoroutine(Util.Util.FadeOut(textBoxBackSprite, wait1, 1.0f));
				StartCoroutine(Util.Util.FadeOut(textBoxBackBlackBarSprite, wait1, 1.0f));
				
				StartCoroutine(Util.Util.FadeOut(textMesh, wait1, 1.0f));
				
				// Only the tip that matched the previous step's position is faded.
				if(lastIntroStep.textBackTipPosition == SpeechBubbleTipPosition.LeftL){
					StartCoroutine(Util.Util.FadeOutRec(textBoxBackTipLeftL, wait1, 1.0f));
				}else if(lastIntroStep.textBackTipPosition == SpeechBubbleTipPosition.LeftR){
					StartCoroutine(Util.Util.FadeOutRec(textBoxBackTipLeftR, wait1, 1.0f));
				}else if(lastIntroStep.textBackTipPosition == SpeechBubbleTipPosition.CenterL){
					StartCoroutine(Util.Util.FadeOutRec(textBoxBackTipCentreL, wait1, 1.0f));
				}else if(lastIntroStep.textBackTipPosition == SpeechBubbleTipPosition.CenterR){
					StartCoroutine(Util.Util.FadeOutRec(textBoxBackTipCentreR, wait1, 1.0f));
				}else if(lastIntroStep.textBackTipPosition == SpeechBubbleTipPosition.RightL){
					StartCoroutine(Util.Util.FadeOutRec(textBoxBackTipRightL, wait1, 1.0f));
				}else if(lastIntroStep.textBackTipPosition == SpeechBubbleTipPosition.RightR){
					StartCoroutine(Util.Util.FadeOutRec(textBoxBackTipRightR, wait1, 1.0f));
				}
				
				// Waits for the fade-out to end before the background changes.
				yield return new WaitForSeconds(wait1);
				
				// The second layer always receives the new image.
				backgroundSprite2.SetSprite(currentIntroStep.backgroundImage);
				backgroundObject2.active = true;
				
				// When the image is unchanged, the first layer is hidden and there is only a
				// 0.3-second pause, with no cross-fade.
				if(lastIntroStep.backgroundImage == currentIntroStep.backgroundImage){
					backgroundObject.active = false;
					yield return new WaitForSeconds(wait1);
				}else{
					// When the image changes, the old image goes on the first layer. It fades out
					// while the second layer shows the new one.
					backgroundObject2.active = false;
					backgroundSprite.SetSprite(lastIntroStep.backgroundImage);
					backgroundObject.active = true;
					
					if(currentIntroStep.backgroundAnimation == BackgroundAnimation.fade){
							StartCoroutine(Util.Util.FadeOut(backgroundSprite, wait1, 1.0f));
							backgroundObject2.active = true;
						
							yield return new WaitForSeconds(wait1);
					}else if(currentIntroStep.backgroundAnimation == BackgroundAnimation.immediate){
						backgroundObject.active = false;
						backgroundObject2.active = true;
					}
					
					
					// After the fade branch, the wait happens twice, for 0.6 seconds in all.
					yield return new WaitForSeconds(wait1);
				}
				
			}else{
				// With no previous step, the new image goes straight onto the second layer.
				backgroundObject.active = false;
				
				backgroundSprite2.SetSprite(currentIntroStep.backgroundImage);
				backgroundObject2.active = true;
			}
			
			// An outro step uses the normal bubble layout plus the success or failure banner, and
			// no answers.
			if(currentState != CurrentState.Intro){
				centerCharacterObject.transform.localPosition = CenterCharacterPositionNormal;
				nextButtonObject.SetActive(true);
				
							
				textObjectAnswer1.SetActive(false);
				textObjectAnswer2.SetActive(false);
				textObjectAnswer3.SetActive(false);
				
				textObjectTall.SetActive(false);
				textBoxBackTall.SetActive(false);
				textBoxTallAnswer1back.SetActive(false);
				textBoxTallAnswer2back.SetActive(false);
				textBoxTallAnswer3back.SetActive(false);
				
				textBoxBack.SetActive(true);
				textBoxBackBlackBar.SetActive(true);
				
				textObject.SetActive(true);
				
				successFailImage.SetActive(true);
				successFailImage2.SetActive(true);
				successFailTextMesh.text = (currentState == CurrentState.OutroSuccess) ? "LEVEL SUCCESS" : "LEVEL FAILED";;
				successFailTextMesh2.text = (currentState == CurrentState.OutroSuccess) ? "LEVEL SUCCESS" : "LEVEL FAILED";;
				
				successFailTextMesh.color = (currentState == CurrentState.OutroSuccess) ? successGreen : failureRed;
				
				
				
			}else if(currentIntroStep.answers.Length > 0){
				// Steps with answers raise the character by 0.4 and hide next, so only tapping an
				// answer can move on from here.
				centerCharacterObject.transform.localPosition = CenterCharacterPositionNormal + new Vector3(0.0f,0.4f,0.0f);
				nextButtonObject.SetActive(false);
				
				textObjectAnswer1.SetActive(true);
				textObjectAnswer2.SetActive(true);
				textObjectAnswer3.SetActive(true);
				successFailImage.SetActive(false);
				successFailImage2.SetActive(false);
				textObjectTall.SetActive(true);
				textBoxBackTall.SetActive(true);
				textBoxTallAnswer1back.SetActive(true);
				textBoxTallAnswer2back.SetActive(true);
				textBoxTallAnswer3back.SetActive(true);
				
				textBoxBack.SetActive(false);
				textBoxBackBlackBar.SetActive(false);
				
				textObject.SetActive(false);
				
				// Each label is prefixed with its number. The three answers are read by index, so
				// the step needs at least three entries.
				textMeshTallAnswer1.text = "1. " + SmartLocalization.LanguageManager.Instance.GetTextValue(currentIntroStep.answers[0].answerText);
				textMeshTallAnswer2.text = "2. " + SmartLocalization.LanguageManager.Instance.GetTextValue(currentIntroStep.answers[1].answerText);
				textMeshTallAnswer3.text = "3. " + SmartLocalization.LanguageManager.Instance.GetTextValue(currentIntroStep.answers[2].answerText);
			}else{
				// A plain text step resets the character to its normal height and shows the next
				// button.
				centerCharacterObject.transform.localPosition = CenterCharacterPositionNormal;
				nextButtonObject.SetActive(true);
				
				textObjectAnswer1.SetActive(false);
				textObjectAnswer2.SetActive(false);
				textObjectAnswer3.SetActive(false);
				successFailImage.SetActive(false);
				successFailImage2.SetActive(false);
				textObjectTall.SetActive(false);
				textObject.SetActive(true);
				textBoxBackTall.SetActive(false);
				textBoxTallAnswer1back.SetActive(false);
				textBoxTallAnswer2back.SetActive(false);
				textBoxTallAnswer3back.SetActive(false);
				
				textBoxBack.SetActive(true);
				textBoxBackBlackBar.SetActive(true);
			}
			
			// All six tips are hidden and then recoloured. Only the one matching this step's tip
			// position is reactivated further down.
			textBoxBackTipLeftL.gameObject.SetActive(false);
			textBoxBackTipCentreL.gameObject.SetActive(false);
			textBoxBackTipRightL.gameObject.SetActive(false);
			textBoxBackTipLeftR.gameObject.SetActive(false);
			textBoxBackTipCentreR.gameObject.SetActive(false);
			textBoxBackTipRightR.gameObject.SetActive(false);
			
			// The normal and tall bubble parts all take the unselected colour, which also clears
			// any highlight left on an answer background by the option handlers.
			textBoxBackTipLeftL.GetComponent<tk2dSprite>().color = getColorFromEnum(currentIntroStep.textBackColor);
			textBoxBackTipCentreL.GetComponent<tk2dSprite>().color = getColorFromEnum(currentIntroStep.textBackColor);
			textBoxBackTipRightL.GetComponent<tk2dSprite>().color = getColorFromEnum(currentIntroStep.textBackColor);
			
			textBoxBackTipLeftR.GetComponent<tk2dSprite>().color = getColorFromEnum(currentIntroStep.textBackColor);
			textBoxBackTipCentreR.GetComponent<tk2dSprite>().color = getColorFromEnum(currentIntroStep.textBackColor);
			textBoxBackTipRightR.GetComponent<tk2dSprite>().color = getColorFromEnum(currentIntroStep.textBackColor);
			
			
			textBoxBackSprite.color = getColorFromEnum(currentIntroStep.textBackColor);
			
			
			textBoxBackTallSprite.color = getColorFromEnum(currentIntroStep.textBackColor);
			textBoxTallAnswer1BackSprite.color =  getColorFromEnum(currentIntroStep.textBackColor);
			textBoxTallAnswer2BackSprite.color =  getColorFromEnum(currentIntroStep.textBackColor);
			textBoxTallAnswer3BackSprite.color =  getColorFromEnum(currentIntroStep.textBackColor);
			
			
			// Both text meshes get the same localized text, because the layout chosen above
			// decides which of them is visible.
			textMesh.text = LanguageManager.Instance.GetTextValue( currentIntroStep.characterText );
			textMeshTall.text = LanguageManager.Instance.GetTextValue( currentIntroStep.characterText );
			
			GameObject currentCharacter =  null;
			float finalPosX = 0.0f;
			
			// Characters are always spawned under the shared center holder.
			currentCharacter = centerCharacterObject;
			finalPosX = (float) centerCharacterOrigXPos;
			
			// Clean the character 
			for(int i=0;i<currentCharacter.transform.childCount;i++) 
			{ 
				// Destroy is deferred until the end of the frame, so childCount does not shrink
				// while this loop runs and every old child is removed.
				Destroy(currentCharacter.transform.GetChild(i).gameObject); 
			}
			
			
			bool twoStep = false;
			bool oneStep = false;
			
			// A fresh instances array is stored on the step, so the next step can fade these
			// objects out.
			currentIntroStep.characterInstances = new GameObject[currentIntroStep.characters.Length]; 
			for(int i = 0; i < currentIntroStep.characters.Length; i++){
				CharacterStep character = currentIntroStep.characters[i];
				
				// Loads the prefab by Resources path. The new object is parented to the holder and
				// placed at its starting local position.
				GameObject newCharacter =  Instantiate(Resources.Load(character.characterPrefab, typeof(GameObject))) as GameObject;
				
				newCharacter.transform.parent = currentCharacter.transform;
				newCharacter.transform.localPosition = character.startingPosition;
				
				currentIntroStep.characterInstances[i] = newCharacter;
				
				
				tk2dSprite[] centerCharacterSprites = newCharacter.GetComponentsInChildren<tk2dSprite>(true);
				centerCharacterObject.SetActive(true);
				
				// FadeAll and FadeFirst fade in over wait1. FadeSecond waits wait1 first, so it
				// appears after the others.
				if(character.animationIn == CharacterStepAnimationIn.ImmediateAll){
					centerCharacterObject.SetActive(true);
				}else if(character.animationIn == CharacterStepAnimationIn.FadeAll){
					StartCoroutine(Util.Util.FadeIn(centerCharacterSprites, wait1, 1.0f));
				}else if(character.animationIn == CharacterStepAnimationIn.FadeFirst){
					StartCoroutine(Util.Util.FadeIn(centerCharacterSprites, wait1, 1.0f));
					oneStep = true;
				}else if(character.animationIn == CharacterStepAnimationIn.FadeSecond){
					// Any delayed character makes the whole step wait two fade periods before
					// input is accepted.
					StartCoroutine(Util.Util.FadeInDelayed(centerCharacterSprites, wait1, wait1, 1.0f));
					twoStep = true;
				}
				
				//Animate character in
				if(character.startingPosition != character.endingPosition){
					// A character is moved only when its starting and ending positions differ. The
					// move takes wait1.
					StartCoroutine(Util.Util.moveObject(newCharacter, wait1, character.endingPosition, character.startingPosition));
				}
			}
			
			// Reactivates only the tip that matches this step. A position that matches none of the
			// six leaves every tip hidden.
			if(currentIntroStep.textBackTipPosition == SpeechBubbleTipPosition.LeftL){
				textBoxBackTipLeftL.gameObject.SetActive(true);
			}else if(currentIntroStep.textBackTipPosition == SpeechBubbleTipPosition.LeftR){
				textBoxBackTipLeftR.gameObject.SetActive(true);
			}else if(currentIntroStep.textBackTipPosition == SpeechBubbleTipPosition.CenterL){
				textBoxBackTipCentreL.gameObject.SetActive(true);
			}else if(currentIntroStep.textBackTipPosition == SpeechBubbleTipPosition.CenterR){
				textBoxBackTipCentreR.gameObject.SetActive(true);
			}else if(currentIntroStep.textBackTipPosition == SpeechBubbleTipPosition.RightL){
				textBoxBackTipRightL.gameObject.SetActive(true);
			}else if(currentIntroStep.textBackTipPosition == SpeechBubbleTipPosition.RightR){
				textBoxBackTipRightR.gameObject.SetActive(true);
			}
			
			// Both branches fade in the same bubble parts and texts. They differ only in how long
			// they wait before clearing the busy flag.
			if(twoStep){
				
				if(currentIntroStep.textBackTipPosition == SpeechBubbleTipPosition.LeftL){
					StartCoroutine(Util.Util.FadeInDelayedRec(textBoxBackTipLeftL, wait1, 0.0f, 1.0f));
				}else if(currentIntroStep.textBackTipPosition == SpeechBubbleTipPosition.LeftR){
					StartCoroutine(Util.Util.FadeInDelayedRec(textBoxBackTipLeftR, wait1, 0.0f, 1.0f));
				}else if(currentIntroStep.textBackTipPosition == SpeechBubbleTipPosition.CenterL){
					StartCoroutine(Util.Util.FadeInDelayedRec(textBoxBackTipCentreL, wait1, 0.0f, 1.0f));
				}else if(currentIntroStep.textBackTipPosition == SpeechBubbleTipPosition.CenterR){
					StartCoroutine(Util.Util.FadeInDelayedRec(textBoxBackTipCentreR, wait1, 0.0f, 1.0f));
				}else if(currentIntroStep.textBackTipPosition == SpeechBubbleTipPosition.RightL){
					StartCoroutine(Util.Util.FadeInDelayedRec(textBoxBackTipRightL, wait1, 0.0f, 1.0f));
				}else if(currentIntroStep.textBackTipPosition == SpeechBubbleTipPosition.RightR){
					StartCoroutine(Util.Util.FadeInDelayedRec(textBoxBackTipRightR, wait1, 0.0f, 1.0f));
				}
				
				StartCoroutine(Util.Util.FadeInDelayed(textBoxBackSprite, wait1, 0.0f, 1.0f));
				StartCoroutine(Util.Util.FadeInDelayed(textBoxBackBlackBarSprite, wait1, 0.0f, 1.0f));
				
				StartCoroutine(Util.Util.FadeInDelayed(textMesh, wait1, 0.0f, 1.0f));
				StartCoroutine(Util.Util.FadeInDelayed(textMeshTall, wait1, 0.0f, 1.0f));
				StartCoroutine(Util.Util.FadeInDelayed(textMeshTallAnswer1, wait1, 0.0f,1.0f));
				StartCoroutine(Util.Util.FadeInDelayed(textMeshTallAnswer2, wait1, 0.0f, 1.0f));
				StartCoroutine(Util.Util.FadeInDelayed(textMeshTallAnswer3, wait1, 0.0f, 1.0f));
				
				// With a delayed character, the step stays busy for 0.6 seconds so the second fade
				// can finish.
				yield return new WaitForSeconds(wait1+wait1);
				
				stepInProgress = false;
			}else{
				
				if(currentIntroStep.textBackTipPosition == SpeechBubbleTipPosition.LeftL){
					StartCoroutine(Util.Util.FadeInDelayedRec(textBoxBackTipLeftL, wait1, 0.0f, 1.0f));
				}else if(currentIntroStep.textBackTipPosition == SpeechBubbleTipPosition.LeftR){
					StartCoroutine(Util.Util.FadeInDelayedRec(textBoxBackTipLeftR, wait1, 0.0f, 1.0f));
				}else if(currentIntroStep.textBackTipPosition == SpeechBubbleTipPosition.CenterL){
					StartCoroutine(Util.Util.FadeInDelayedRec(textBoxBackTipCentreL, wait1, 0.0f, 1.0f));
				}else if(currentIntroStep.textBackTipPosition == SpeechBubbleTipPosition.CenterR){
					StartCoroutine(Util.Util.FadeInDelayedRec(textBoxBackTipCentreR, wait1, 0.0f, 1.0f));
				}else if(currentIntroStep.textBackTipPosition == SpeechBubbleTipPosition.RightL){
					StartCoroutine(Util.Util.FadeInDelayedRec(textBoxBackTipRightL, wait1, 0.0f, 1.0f));
				}else if(currentIntroStep.textBackTipPosition == SpeechBubbleTipPosition.RightR){
					StartCoroutine(Util.Util.FadeInDelayedRec(textBoxBackTipRightR, wait1, 0.0f, 1.0f));
				}
				
				StartCoroutine(Util.Util.FadeInDelayed(textBoxBackSprite, wait1, 0.0f, 1.0f));
				StartCoroutine(Util.Util.FadeInDelayed(textBoxBackBlackBarSprite, wait1, 0.0f, 1.0f));
				
				StartCoroutine(Util.Util.FadeInDelayed(textMesh, wait1, 0.0f, 1.0f));
				StartCoroutine(Util.Util.FadeInDelayed(textMeshTall, wait1, 0.0f, 1.0f));
				StartCoroutine(Util.Util.FadeInDelayed(textMeshTallAnswer1, wait1, 0.0f,1.0f));
				StartCoroutine(Util.Util.FadeInDelayed(textMeshTallAnswer2, wait1, 0.0f, 1.0f));
				StartCoroutine(Util.Util.FadeInDelayed(textMeshTallAnswer3, wait1, 0.0f, 1.0f));
				
				// Without a delayed character, input is accepted again after 0.3 seconds.
				yield return new WaitForSeconds(wait1);
				
				stepInProgress = false;
			}
		}
		
		/// <summary>
		/// Returns the length of the array for the current state. OutroCrash has no array, so it
		/// falls through.
		/// </summary>
		private int getNumberOfSteps(){
			if(currentState == CurrentState.OutroFail){
				return outroFailureOptions.Length;
			}else if(currentState == CurrentState.Intro){
				return introSteps.Length;
			}else if(currentState == CurrentState.OutroSuccess){
				return outroSuccessOptions.Length;
			}
			
			// A crash, or any other state, counts as zero steps.
			return 0;
		}
		
		/// <summary>
		/// Maps a bubble colour value to its RGB colour. The byte values become Unity's 0 to 1
		/// floats through Color32's conversion to Color.
		/// </summary>
		public static Color getColorFromEnum(TextBubbleColor textBubbleColor){
			if(textBubbleColor == TextBubbleColor.Modo_blue)
			{return new Color32(124, 194, 219, 255);
			}else if(textBubbleColor == TextBubbleColor.Throttle_yellow)
			{return new Color32(229, 191, 84, 255);
			}else if(textBubbleColor == TextBubbleColor.Vinnie_red)
			{return new Color32(246, 124, 123, 255);
			}else if(textBubbleColor == TextBubbleColor.Greasepitt_Gray)
			{return new Color32(201, 187, 178, 255);
			}else if(textBubbleColor == TextBubbleColor.Karbunkle_Gray)
			{return new Color32(212, 223, 223, 255);
			}else if(textBubbleColor == TextBubbleColor.Charlie_pink)
			{return new Color32(154, 185, 216, 255);
			}else if(textBubbleColor == TextBubbleColor.Limburger_purple)
			{return new Color32(194, 148, 213, 255);
			}else if(textBubbleColor == TextBubbleColor.Plutarkian_green)
			{return new Color32(170, 200, 190, 255);
			}
			
			// Any value not listed gives white.
			return Color.white;
		}
		/// <summary>
		/// Highlight colours for a tapped answer. Only the first and sixth entries differ from
		/// getColorFromEnum; the rest match it, so those answers show no visible change when
		/// tapped.
		/// </summary>
		public static Color getColorSelectedFromEnum(TextBubbleColor textBubbleColor){
			if(textBubbleColor == TextBubbleColor.Modo_blue)
			{return new Color32(53, 125, 149, 255);
			}else if(textBubbleColor == TextBubbleColor.Throttle_yellow)
			{return new Color32(229, 191, 84, 255);
			}else if(textBubbleColor == TextBubbleColor.Vinnie_red)
			{return new Color32(246, 124, 123, 255);
			}else if(textBubbleColor == TextBubbleColor.Greasepitt_Gray)
			{return new Color32(201, 187, 178, 255);
			}else if(textBubbleColor == TextBubbleColor.Karbunkle_Gray)
			{return new Color32(212, 223, 223, 255);
			}else if(textBubbleColor == TextBubbleColor.Charlie_pink)
			{return new Color32(255, 65, 245, 255);
			}else if(textBubbleColor == TextBubbleColor.Limburger_purple)
			{return new Color32(194, 148, 213, 255);
			}else if(textBubbleColor == TextBubbleColor.Plutarkian_green)
			{return new Color32(170, 200, 190, 255);
			}
			
			return Color.white;
		}
		
		/// <summary>
		/// Picks the same array that getNumberOfSteps measures. Crash and any other state return
		/// null.
		/// </summary>
		private IntroStep[] getSteps(){
			if(currentState == CurrentState.OutroFail){
				return outroFailureOptions;
			}else if(currentState == CurrentState.Intro){
				return introSteps;
			}else if(currentState == CurrentState.OutroSuccess){
				return outroSuccessOptions;
			}
			
			return null;
			
			
		}
		
		
		
		/// <summary>
		/// Advances one intro step per call while not busy. In any outro state it loads the MAIN
		/// scene.
		/// </summary>
		public void next(){
			if(!stepInProgress){
				// The results screen is a single page, so one press here leaves it.
				if(currentState != CurrentState.Intro){
					Application.LoadLevel("MAIN");
					return;
				}
				
				// Moving past the last step hands over through skip. For example, with 3 steps, a
				// press on step 2 makes currentStep 3, which is >= 3.
				currentStep++;
				if(currentStep >= getNumberOfSteps() ){
					skip();
				}else{
					StartCoroutine(showCurrentStep());
				}
			}
		}
		
		/// <summary>
		/// Only the Intro state does anything here. The outro branches are empty, so skip has no
		/// effect on the results screen.
		/// </summary>
		public void skip(){
			if(!stepInProgress){
				
				if(currentState == CurrentState.OutroFail){
					
					
				}else if(currentState == CurrentState.Intro){
					
					
					// Starts the camera's intro animation and the GUI fade from the intro into
					// gameplay.
					CameraController.instance.StartIntroAnim(false);
					
					
					
					GUIManagerInGame.instance.ShowGUI(GUIState.IntroFadeToGame);
				}else if(currentState == CurrentState.OutroSuccess){
					
				}
			}
		}
		
		/// <summary>
		/// Public wrapper so other scripts can clear the intro widgets.
		/// </summary>
		public void hideIntro(){
			hideAll();
		}
		
		/// <summary>
		/// Hides the banners, both background layers, the character holder, every tip, the bottom
		/// bar, both buttons and both text layouts. The result panels and overlay are not touched.
		/// </summary>
		private void hideAll(){
			successFailImage.SetActive(false);
			successFailImage2.SetActive(false);
			
			
			backgroundObject.active = false;
			backgroundObject2.active = false;
			centerCharacterObject.active = false;
			
			textBoxBackTipCentreR.gameObject.SetActive(false);
			textBoxBackTipLeftR.gameObject.SetActive(false);
			textBoxBackTipRightR.gameObject.SetActive(false);
			textBoxBackTipCentreL.gameObject.SetActive(false);
			textBoxBackTipLeftL.gameObject.SetActive(false);
			textBoxBackTipRightL.gameObject.SetActive(false);
			
			bottomBar.SetActive(false);
			
			skipButtonObject.active = false;
			nextButtonObject.active = false;
			
			textObject.active = false;
			textBoxBack.active = false;
			
			textObjectAnswer1.SetActive(false);
			textObjectAnswer2.SetActive(false);
			textObjectAnswer3.SetActive(false);
			textObjectTall.SetActive(false);
			textBoxBackTall.SetActive(false);
			textBoxTallAnswer1back.SetActive(false);
			textBoxTallAnswer2back.SetActive(false);
			textBoxTallAnswer3back.SetActive(false);
		}
		/// <summary>
		/// Level table for whether the laser power-up appears, using 1-based episode and level
		/// numbers. Only episode 1 has entries; for example, level 4 gives true and level 10 gives
		/// false.
		/// </summary>
		private static bool isLaserInLevel(int episodeID, int levelID){
			
			if(episodeID == 1){
				switch(levelID){
				case 1: return false;
				case 2: return false;
				case 3: return true;
				case 4: return true;
				case 5: return true;
				case 6: return true;
				case 7: return true;
				case 8: return true;
				case 9: return true;
				case 10: return false;
				case 11: return false;
				case 12: return true;
				case 13: return true;
				case 14: return true;
				}
				
			}
			// Other episodes, and levels outside 1 to 14, count as having no laser.
			return false;
		}
		
		/// <summary>
		/// Shield table in the same form. In episode 1 it is true for levels 6 to 9 and 11, and
		/// false elsewhere.
		/// </summary>
		private static bool isShieldInLevel(int episodeID, int levelID){
			
			if(episodeID == 1){
				switch(levelID){
				case 1: return false;
				case 2: return false;
				case 3: return false;
				case 4: return false;
				case 5: return false;
				case 6: return true;
				case 7: return true;
				case 8: return true;
				case 9: return true;
				case 10: return false;
				case 11: return true;
				case 12: return false;
				case 13: return false;
				case 14: return false;
				}
				
			}
			return false;
		}
		
		/// <summary>
		/// Magnet table in the same form. In episode 1 it is true for levels 4, 5, 10 and 11, and
		/// false elsewhere.
		/// </summary>
		private static bool isMagnetronInLevel(int episodeID, int levelID){
			
			if(episodeID == 1){
				switch(levelID){
				case 1: return false;
				case 2: return false;
				case 3: return false;
				case 4: return true;
				case 5: return true;
				case 6: return false;
				case 7: return false;
				case 8: return false;
				case 9: return false;
				case 10: return true;
				case 11: return true;
				case 12: return false;
				case 13: return false;
				case 14: return false;
				}
				
			}
			return false;
		}
		
		
		
		
	}
}

using System.Collections;
using UnityEngine;
using InfiniteRunner.InfiniteObjects;
using InfiniteRunner.InfiniteGenerator;
using InfiniteRunner.Player;

namespace InfiniteRunner.Game
{
	/// <summary>
	/// The run of a level scene: takes the level's goal and rewards, spawns the selected rider, starts
	/// the story intro, then runs, pauses, ends (death, goal reached) and revives the run.
	/// </summary>
	public class GameManager : MonoBehaviour
	{
		public delegate void GenericHandler();
		public delegate void PauseHandler(bool paused);

		public static GameManager instance;

		// Plain delegate fields, not events.
		public GenericHandler OnPlayerSpawn;
		public GenericHandler OnPlayerDeath;
		public PauseHandler OnPauseGame;

		// The level's goal and rewards, taken from the static data in Start unless the scene sets
		// gaimAim to Endless.
		public GameAim gaimAim;
		public int gaimAimNumber;
		public string aimText;
		public string aimPrefab;
		public int coinReward;
		public int thcReward;
		public int galleryUnlockID = -1;
		/// <summary>A tutorial run: tutorial triggers show their prompts, and revives are free.</summary>
		public bool showTutorial;

		/// <summary>The cut-scenes startOutroSequence plays when the goal is reached, or the run fails; without one the outro panels show at once.</summary>
		public OutroSequenceControl outroSequenceSuccess;
		public OutroSequenceControl outroSequenceFailure;

		private DataManager dataManager;
		private bool gameActive;
		private bool paused;
		private bool playerDead;
		private bool gameOverSuccess;
		private int opponentsDefeated;
		private TutorialStep tutorialStep = TutorialStep.finished;

		/// <summary>Christmas in December (by DataManager's clock).</summary>
		public SeasonTheme GetSeasonTheme { get { return DataManager.now().Month == 12 ? SeasonTheme.Christmas : SeasonTheme.None; } }
		public bool FreeRevives { get { return showTutorial; } }
		public bool GameOverSuccess { get { return gameOverSuccess; } }
		/// <summary>The rider is on the move: the run has started, is not paused and has not ended.</summary>
		public bool IsRunning { get { return gameActive && !paused; } }

		public void Awake()
		{
			instance = this;
		}

		public void Start()
		{
			dataManager = DataManager.instance;
			if (gaimAim != GameAim.Endless)
			{
				MapLevel level = StaticData.instance.episodes[dataManager.getCurrentEpisode()].levels[dataManager.getCurrentLevel()];
				gaimAim = level.gaimAim;
				gaimAimNumber = level.gaimAimNumber;
				aimText = level.aimText;
				aimPrefab = level.aimPrefab;
				coinReward = level.coinReward;
				thcReward = level.thcReward;
				galleryUnlockID = level.galleryUnlockID;
			}
			dataManager.ResetRunValues();

			// The rider prefab's PlayerController makes itself PlayerController.instance.
			Instantiate(StaticData.instance.GetCharacterPrefab(dataManager.GetSelectedCharacter()));
			if (OnPlayerSpawn != null)
			{
				OnPlayerSpawn();
			}
			// The first stretch of track, then the story intro, whose end starts the camera's intro
			// move and the countdown. The scene puts this object after the intro and the HUD, so
			// they have run their Start.
			InfiniteObjectGenerator.instance.StartGeneration();
			IntroManager.instance.startIntro();
		}

		public void Update()
		{
			if (!IsRunning)
			{
				return;
			}
			GUIManagerInGame gui = GUIManagerInGame.instance;
			ShowRunValues();
			float speed = PlayerController.instance.getPlayerSpeed();
			gui.updateSpeed(((int)speed).ToString());
			int count = getLevelProgressCount();
			// The gauge shows the goal's progress; an endless run has no goal, so it shows the speed.
			if (gaimAim == GameAim.Endless)
			{
				gui.updateProgress(speed / PlayerController.instance.maxSpeed);
			}
			else
			{
				gui.updateProgress(Mathf.Clamp01(count / (float)GoalNumber()));
			}
			if (gaimAim == GameAim.DriveDistance)
			{
				gui.showAimDialogOnDistance(count);
			}
			if (gaimAim != GameAim.Endless && count >= GoalNumber())
			{
				GameOver(GameOverType.Success, false);
			}
		}

		/// <summary>The run starts (the countdown has ended). fromRestart: after a restart; the start is the same.</summary>
		public void StartGame(bool fromRestart)
		{
			if (gameActive)
			{
				return;
			}
			gameActive = true;
			AudioManagerInGame.instance.PlayBackgroundMusic(true);
			AudioManagerInGame.instance.SetMotorbikeState(MotorBikeSoundState.Starting);
		}

		/// <summary>Back to the start of the level with a fresh score; start: the countdown then starts the run.</summary>
		public void RestartGame(bool start)
		{
			if (paused)
			{
				PauseGame(false, false);
			}
			gameActive = false;
			playerDead = false;
			gameOverSuccess = false;
			opponentsDefeated = 0;
			GUIManagerInGame.instance.hideTutorial(tutorialStep);
			tutorialStep = TutorialStep.finished;
			dataManager.ResetRunValues();
			ShowRunValues();
			PowerUpManager.instance.ResetValues();
			InfiniteObjectGenerator.instance.ResetValues();
			PlayerController.instance.ResetValues();
			if (OnPlayerSpawn != null)
			{
				OnPlayerSpawn();
			}
			InfiniteObjectGenerator.instance.StartGeneration();
			GUIManagerInGame.instance.ShowGUI(GUIState.InGame);
			if (start)
			{
				CameraController.instance.StartIntroAnim(true);
			}
		}

		/// <summary>The run's score, coins and THC on the HUD.</summary>
		private void ShowRunValues()
		{
			GUIManagerInGame gui = GUIManagerInGame.instance;
			gui.SetInGameScore(dataManager.GetScore());
			gui.SetInGameCoinCount(dataManager.GetLevelCoins(true), true);
			gui.SetInGameCoinCount(dataManager.GetLevelCoins(false), false);
		}

		/// <summary>Pauses or resumes a running game; fromUser: the pause button or panel, which opens or closes the pause panel.</summary>
		public void PauseGame(bool pause, bool fromUser)
		{
			if (pause == paused || (pause && !gameActive))
			{
				return;
			}
			paused = pause;
			if (OnPauseGame != null)
			{
				OnPauseGame(pause);
			}
			AudioManagerInGame.instance.PauseMusic(!pause);
			AudioManagerInGame.instance.PlayBackgroundMusic(!pause);
			if (fromUser)
			{
				GUIManagerInGame.instance.ShowGUI(pause ? GUIState.Pause : GUIState.InGame);
			}
		}

		/// <summary>Loads the main menu; both the plain return (true) and the one from the store (false) load it.</summary>
		public void BackToMainMenu(bool restart)
		{
			Application.LoadLevel("MAIN");
		}

		public void ShowStore(bool show)
		{
			IAPStore.instance.gameObject.SetActive(show);
		}

		/// <summary>
		/// Ends the run: Success or Failure fade to the outro; any other cause is a death, which
		/// fades to the revive offer. waitForFrame: the end is handled a frame later, after the
		/// trigger's frame.
		/// </summary>
		public void GameOver(GameOverType gameOverType, bool waitForFrame)
		{
			if (!gameActive)
			{
				return;
			}
			gameActive = false;
			if (waitForFrame)
			{
				StartCoroutine(EndRunNextFrame(gameOverType));
			}
			else
			{
				EndRun(gameOverType);
			}
		}

		private IEnumerator EndRunNextFrame(GameOverType gameOverType)
		{
			yield return null;
			EndRun(gameOverType);
		}

		private void EndRun(GameOverType gameOverType)
		{
			GUIManagerInGame.instance.GameOver();
			AudioManagerInGame.instance.SetMotorbikeState(MotorBikeSoundState.Off);
			if (gameOverType == GameOverType.Success || gameOverType == GameOverType.Failure)
			{
				gameOverSuccess = gameOverType == GameOverType.Success;
				if (gameOverSuccess)
				{
					dataManager.setLevelCompleted(dataManager.getCurrentEpisode(), dataManager.getCurrentLevel());
					dataManager.AdjustTotalCoins(coinReward, true);
					dataManager.AdjustTotalCoins(thcReward, false);
				}
				dataManager.GameOver(false);
				GUIManagerInGame.instance.ShowGUI(GUIState.GameFadeToOutro);
			}
			else
			{
				playerDead = true;
				AudioManagerInGame.instance.PlaySoundEffect(gameOverType == GameOverType.JumpObstacle ? SoundEffects.CrashLowObstacle : SoundEffects.CrashHighObstacle);
				if (OnPlayerDeath != null)
				{
					OnPlayerDeath();
				}
				// GUIManagerInGame offers a revive, or ends the run, once the fade is done.
				GUIManagerInGame.instance.ShowGUI(GUIState.FadeToRevive);
			}
		}

		/// <summary>The revive button: free while revives are free, else paid; does nothing unless the player can pay for it.</summary>
		public void TryRevive()
		{
			if (FreeRevives)
			{
				FreeRevive();
				return;
			}
			if (!playerDead || !dataManager.CanPurchaseRevive())
			{
				return;
			}
			dataManager.UseRevive(false);
			Revive();
		}

		public void FreeRevive()
		{
			if (!playerDead)
			{
				return;
			}
			dataManager.UseRevive(true);
			Revive();
		}

		// The rider goes on from where it died.
		private void Revive()
		{
			playerDead = false;
			ReviveGUIController.instance.hidePopup();
			GUIManagerInGame.instance.revivePanel.SetActive(false);
			AudioManagerInGame.instance.BackToNormalMusic();
			AudioManagerInGame.instance.SetMotorbikeState(MotorBikeSoundState.Starting);
			if (OnPlayerSpawn != null)
			{
				OnPlayerSpawn();
			}
			gameActive = true;
			GUIManagerInGame.instance.StartGame();
		}

		/// <summary>The rider hit an obstacle: a shield or invincibility takes the hit, otherwise the rider dies.</summary>
		public void ObstacleCollision(ObstacleObject obstacle, Vector3 position)
		{
			int timed = PowerUpManager.instance.GetActivePowerUpTimed();
			if (timed == (int)PowerUpTypes.Shield || timed == (int)PowerUpTypes.Invincibility)
			{
				PlayerController.instance.ShieldHit();
				return;
			}
			GameOver(GameOverType.FullHeightObstacle, true);
		}

		/// <summary>A goon was destroyed: it counts for the goals that defeat opponents (every goon type is a yellow jacket).</summary>
		public void OpponentDefeated(GoonType goonType)
		{
			opponentsDefeated++;
			GUIManagerInGame.instance.showAimDialogOnEnemyDefeat(opponentsDefeated);
		}

		/// <summary>The tutorial is at this step: a prompt step shows its prompt; attack2 and goon2 wait for the rider's attack.</summary>
		public void setTutorialStep(TutorialStep step)
		{
			tutorialStep = step;
			if (step != TutorialStep.attack2 && step != TutorialStep.goon2 && step != TutorialStep.finished)
			{
				GUIManagerInGame.instance.showTutorial(step);
			}
		}

		/// <summary>The rider did this action (swipeLeft/Right/Up/Down, attack): the prompt waiting for it is hidden.</summary>
		public void PlayerAction(TutorialStep action)
		{
			if (tutorialStep == action || (action == TutorialStep.attack && (tutorialStep == TutorialStep.attack2 || tutorialStep == TutorialStep.goon2)))
			{
				GUIManagerInGame.instance.hideTutorial(tutorialStep);
				tutorialStep = TutorialStep.finished;
			}
		}

		/// <summary>Called by GUIManagerInGame once the fade after the run's end is done: the success or failure cut-scene.</summary>
		public void startOutroSequence()
		{
			OutroSequenceControl outro = gameOverSuccess ? outroSequenceSuccess : outroSequenceFailure;
			if (outro != null)
			{
				outro.gameObject.SetActive(true);
				outro.startOutro();
			}
			else if (gameOverSuccess || gaimAim == GameAim.Endless)
			{
				IntroManager.instance.startOutroSuccess();
			}
			else
			{
				IntroManager.instance.startOutroFailure();
			}
		}

		// A goal of 0 (a boss level may leave it unset) counts as 1.
		private int GoalNumber()
		{
			return gaimAimNumber > 0 ? gaimAimNumber : 1;
		}

		/// <summary>How many times the goal has been met (integer): 0 before, 1 once reached.</summary>
		public int getLevelProgress()
		{
			return getLevelProgressCount() / GoalNumber();
		}

		/// <summary>The count the goal is measured by (opponents, coins, distance); a beaten boss meets the goal at once.</summary>
		public int getLevelProgressCount()
		{
			switch (gaimAim)
			{
				case GameAim.DefeatOpponents:
				case GameAim.DefeatOpponentsYellow:
					return opponentsDefeated;
				case GameAim.DefeatBoss:
					return (EnemyObstacleObjectBossRunner.instance != null && EnemyObstacleObjectBossRunner.instance.isDeafeated)
						|| (SpiderDiggerObstacleObject.instance != null && SpiderDiggerObstacleObject.instance.IsDefeated) ? GoalNumber() : 0;
				case GameAim.CollectCoins:
					return dataManager.GetLevelCoins(true);
				default:
					return dataManager.GetScore();
			}
		}
	}
}

using UnityEngine;
using InfiniteRunner.InfiniteObjects;

namespace InfiniteRunner.Game
{
	public class GameManager : MonoBehaviour
	{
		public delegate void GenericHandler();
		public delegate void PauseHandler(bool paused);

		public static GameManager instance;

		public GenericHandler OnPlayerSpawn;
		public GenericHandler OnPlayerDeath;
		public PauseHandler OnPauseGame;

		public GameAim gaimAim;
		public int gaimAimNumber;
		public string aimText;
		public string aimPrefab;
		public int coinReward;
		public int thcReward;
		public int galleryUnlockID = -1;
		public bool showTutorial;

		public SeasonTheme GetSeasonTheme { get { throw new System.NotImplementedException(); } }
		public bool FreeRevives { get { throw new System.NotImplementedException(); } }
		public bool GameOverSuccess { get { throw new System.NotImplementedException(); } }

		public void StartGame(bool fromRestart) { throw new System.NotImplementedException(); }
		public void RestartGame(bool start) { throw new System.NotImplementedException(); }
		public void PauseGame(bool pause, bool fromUser) { throw new System.NotImplementedException(); }
		public void BackToMainMenu(bool restart) { throw new System.NotImplementedException(); }
		public void ShowStore(bool show) { throw new System.NotImplementedException(); }
		public void GameOver(GameOverType gameOverType, bool waitForFrame) { throw new System.NotImplementedException(); }
		public void TryRevive() { throw new System.NotImplementedException(); }
		public void FreeRevive() { throw new System.NotImplementedException(); }
		public void ObstacleCollision(ObstacleObject obstacle, Vector3 position) { throw new System.NotImplementedException(); }
		public void OpponentDefeated(GoonType goonType) { throw new System.NotImplementedException(); }
		public void setTutorialStep(TutorialStep step) { throw new System.NotImplementedException(); }
		public void startOutroSequence() { throw new System.NotImplementedException(); }
		public int getLevelProgress() { throw new System.NotImplementedException(); }
		public int getLevelProgressCount() { throw new System.NotImplementedException(); }
	}
}

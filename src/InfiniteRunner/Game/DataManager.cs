using System;
using UnityEngine;

namespace InfiniteRunner.Game
{
	public class DataManager : MonoBehaviour
	{
		public static DataManager instance;

		public float scoreMult = 1f;
		public int GetScore() { throw new System.NotImplementedException(); }
		public int GetHighScore(int episode) { throw new System.NotImplementedException(); }
		public int GetLevelCoins(bool coins) { throw new System.NotImplementedException(); }
		public int GetTotalCoins(bool coins) { throw new System.NotImplementedException(); }
		public void AdjustTotalCoins(int amount, bool coins) { throw new System.NotImplementedException(); }
		public int GetLives() { throw new System.NotImplementedException(); }
		public void AdjustLives(int amount) { throw new System.NotImplementedException(); }
		public TimeSpan getTimeToLife() { throw new System.NotImplementedException(); }
		public void GameOver(bool fromRevive) { throw new System.NotImplementedException(); }
		public bool CanRevive() { throw new System.NotImplementedException(); }
		public bool CanPurchaseRevive() { throw new System.NotImplementedException(); }
		public int GetReviveCost() { throw new System.NotImplementedException(); }
		public int GetReviveCount() { throw new System.NotImplementedException(); }
		public int getRevivesTHCWithoutPurchase() { throw new System.NotImplementedException(); }
		public void setRevivesTHCWithoutPurchase(int count) { throw new System.NotImplementedException(); }
		public int GetSelectedCharacter() { throw new System.NotImplementedException(); }
		public void SetSelectedCharacter(int character) { throw new System.NotImplementedException(); }
		public int GetCharacterCount() { throw new System.NotImplementedException(); }
		public int GetCharacterCost(int character) { throw new System.NotImplementedException(); }
		public string GetCharacterTitle(int character) { throw new System.NotImplementedException(); }
		public Color GetCharacterColor1(int character) { throw new System.NotImplementedException(); }
		public Color GetCharacterColor2(int character) { throw new System.NotImplementedException(); }
		public GameObject GetCharacterGaragePrefab(int character) { throw new System.NotImplementedException(); }
		public string GetCurrentCharacterImageInGame() { throw new System.NotImplementedException(); }
		public float GetScoreMultiplier(int character) { throw new System.NotImplementedException(); }
		public void PurchaseCharacter(int character) { throw new System.NotImplementedException(); }
		public int GetPowerUpCount(int character) { throw new System.NotImplementedException(); }
		public string GetPowerUpTitle(int character, int powerUp) { throw new System.NotImplementedException(); }
		public string GetPowerUpDescription(int character, int powerUp) { throw new System.NotImplementedException(); }
		public string GetPowerUpTimeText(int character, int powerUp) { throw new System.NotImplementedException(); }
		public string GetPowerUpImageName(int character, int powerUp) { throw new System.NotImplementedException(); }
		public string getPowerUpImageNameInGame(int powerUp) { throw new System.NotImplementedException(); }
		public int GetPowerUpLevel(int character, int powerUp) { throw new System.NotImplementedException(); }
		public int GetPowerUpCost(int character, int powerUp) { throw new System.NotImplementedException(); }
		public PowerUpTypes GetPowerUpType(int character, int powerUp) { throw new System.NotImplementedException(); }
		public int GetCurrenCharacterPowerUpLevel(PowerUpTypes powerUpType) { throw new System.NotImplementedException(); }
		public void UpgradePowerUp(int character, int powerUp) { throw new System.NotImplementedException(); }
		public string GetMissionDescription(MissionType mission) { throw new System.NotImplementedException(); }
		public int getCurrentEpisode() { throw new System.NotImplementedException(); }
		public void setCurrentEpisode(int episode) { throw new System.NotImplementedException(); }
		public int getCurrentLevel() { throw new System.NotImplementedException(); }
		public void setCurrentLevel(int level) { throw new System.NotImplementedException(); }
		public bool isEpisodeUnlocked(int episode) { throw new System.NotImplementedException(); }
		public bool isLevelUnlocked(int episode, int level) { throw new System.NotImplementedException(); }
		public bool isLevelCompleted(int episode, int level) { throw new System.NotImplementedException(); }
		public void setGalleryItemUnlocked(int galleryItem) { throw new System.NotImplementedException(); }
		public bool isGalleryNewToLookedAt() { throw new System.NotImplementedException(); }
		public int getGUIStateReturn() { throw new System.NotImplementedException(); }
		public void setGUIStateReturn(int state) { throw new System.NotImplementedException(); }
		public TutorialIntroState getTutorialIntroState() { throw new System.NotImplementedException(); }
		public void setTutorialIntroState(TutorialIntroState state) { throw new System.NotImplementedException(); }
		public bool getAudioMusicOn() { throw new System.NotImplementedException(); }
		public void setAudioMusicOn(bool on) { throw new System.NotImplementedException(); }
		public bool getAudioSFXOn() { throw new System.NotImplementedException(); }
		public void setAudioSFXOn(bool on) { throw new System.NotImplementedException(); }
		public bool HasAdsDisabled() { throw new System.NotImplementedException(); }
		public void RestorePurchases() { throw new System.NotImplementedException(); }
		public void addToSpend(float amount) { throw new System.NotImplementedException(); }
		public UserSegment GetUserSegment() { throw new System.NotImplementedException(); }
		public UserProgression GetUserProgression() { throw new System.NotImplementedException(); }
		public int getGamesWithoutAd() { throw new System.NotImplementedException(); }
		public void setGamesWithoutAd(int count) { throw new System.NotImplementedException(); }
		public int getGamesWithoutIAP() { throw new System.NotImplementedException(); }
		public void setGamesWithoutIAP(int count) { throw new System.NotImplementedException(); }
		public int getNumberOfAdsShown() { throw new System.NotImplementedException(); }
		public void setNumberOfAdsShown(int count) { throw new System.NotImplementedException(); }
		public string getUserName() { throw new System.NotImplementedException(); }
		public void setUserName(string userName) { throw new System.NotImplementedException(); }
		public string getPassword() { throw new System.NotImplementedException(); }
		public void setPassword(string password) { throw new System.NotImplementedException(); }
		public void setInstallID(string installID) { throw new System.NotImplementedException(); }
		public string getBikerName() { throw new System.NotImplementedException(); }
		public void setBikerName(string bikerName) { throw new System.NotImplementedException(); }
		public string[] GetFBFriends() { throw new System.NotImplementedException(); }

		// Called by the game's own new classes (the level's GameManager, the collectables, the gallery).
		/// <summary>Score, the run's coins and THC and the revive count back to 0 when a run starts (not on a revive).</summary>
		public void ResetRunValues() { throw new System.NotImplementedException(); }
		public void AddToScore(int amount) { throw new System.NotImplementedException(); }
		/// <summary>A coin (true) or THC (false) picked up in this run.</summary>
		public void AddLevelCoins(int amount, bool coins) { throw new System.NotImplementedException(); }
		/// <summary>Counts a revive; one that is not free costs GetReviveCost() THC.</summary>
		public void UseRevive(bool free) { throw new System.NotImplementedException(); }
		/// <summary>Marks the level completed and unlocks what follows it.</summary>
		public void setLevelCompleted(int episode, int level) { throw new System.NotImplementedException(); }
		public bool isGalleryItemUnlocked(int galleryItem) { throw new System.NotImplementedException(); }
		/// <summary>The player has looked at the gallery, so its button stops pulsing.</summary>
		public void setGalleryLookedAt() { throw new System.NotImplementedException(); }
	}
}

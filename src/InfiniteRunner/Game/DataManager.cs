using System;
using System.Linq;
using SmartLocalization;
using Soomla.Store;
using UnityEngine;

namespace InfiniteRunner.Game
{
	/// <summary>
	/// The player's state, one in every scene. What lasts across starts is kept in the save file
	/// (every set writes it and uploads it); coins and THC are the SOOMLA currency balances; the
	/// run's score, coins, THC and revives last until the next ResetRunValues. Needs StaticData in
	/// Awake, and ParseDataManager for any set.
	/// </summary>
	public class DataManager : MonoBehaviour
	{
		public static DataManager instance;
		/// <summary>The clock the lives regenerate by, and the level's season (GameManager) is read from.</summary>
		public static Func<DateTime> now = () => DateTime.UtcNow;

		private const int MAX_LIVES = 5;
		private static readonly TimeSpan LIFE_INTERVAL = TimeSpan.FromMinutes(5);
		private const int MAX_REVIVES = 3;

		/// <summary>The selected rider's score multiplier, applied to the final score.</summary>
		public float scoreMult = 1f;
		/// <summary>The save file, loaded in Awake.</summary>
		public UserSaveData saveData;

		private int score;
		private int levelCoins;
		private int levelTHC;
		private int reviveCount;
		private bool runBanked;

		void Awake()
		{
			instance = this;
			saveData = new UserSaveData();
			saveData.LoadSaveDataDefault();
			SoomlaStore.Initialize(new BMFMIAPStoreAssets());
			scoreMult = GetScoreMultiplier(GetSelectedCharacter());
		}

		private static string Text(string key) { return LanguageManager.Instance.GetTextValue(key); }
		private CharacterData Character(int character) { return StaticData.instance.characters[character]; }
		/// <summary>The rider's power-up of that PowerUpTypes value, or null.</summary>
		private PowerUpData PowerUp(int character, int powerUp) { return Array.Find(Character(character).powerUps, p => (int)p.type == powerUp); }
		private VirtualCurrency Currency(bool coins) { return coins ? BMFMIAPStoreAssets.COIN_CURRENCY : BMFMIAPStoreAssets.GEM_CURRENCY; }
		private bool Contains(string key, int value) { return Array.IndexOf(saveData.GetIntArray(key), value) >= 0; }

		private void AddTo(string key, int value)
		{
			if (!Contains(key, value))
			{
				saveData.SetIntArray(key, saveData.GetIntArray(key).Concat(new int[] { value }).ToArray());
			}
		}

		public int GetScore() { return score; }
		public int GetHighScore(int episode) { return saveData.GetInt("highScoreE" + episode); }
		public int GetLevelCoins(bool coins) { return coins ? levelCoins : levelTHC; }
		public int GetTotalCoins(bool coins) { return Currency(coins).GetBalance(); }

		/// <summary>Gives (amount &gt; 0) or takes coins (true) or THC (false), never below 0.</summary>
		public void AdjustTotalCoins(int amount, bool coins)
		{
			if (amount < 0)
			{
				Currency(coins).Take(-amount);
			}
			else
			{
				Currency(coins).Give(amount);
			}
		}

		/// <summary>
		/// Lives regenerate one per LIFE_INTERVAL below MAX_LIVES; "lifeTime" holds when the running
		/// interval began.
		/// </summary>
		public int GetLives()
		{
			int lives = saveData.GetInt("lives", MAX_LIVES);
			long start = saveData.GetLong("lifeTime");
			long regained = (now().Ticks - start) / LIFE_INTERVAL.Ticks;
			if (lives < MAX_LIVES && regained > 0)
			{
				lives = (int)Math.Min(MAX_LIVES, lives + regained);
				saveData.SetLong("lifeTime", start + regained * LIFE_INTERVAL.Ticks);
				SetLives(lives);
			}
			return lives;
		}

		public void AdjustLives(int amount)
		{
			int lives = GetLives();
			if (lives >= MAX_LIVES && amount < 0)
			{
				saveData.SetLong("lifeTime", now().Ticks);
			}
			SetLives(Math.Clamp(lives + amount, 0, MAX_LIVES));
		}

		/// <summary>Saves the count and shows it on the main menu's lives counter.</summary>
		private void SetLives(int lives)
		{
			saveData.SetInt("lives", lives);
			if (GUIManagerMainMenu.instance != null)
			{
				GUIManagerMainMenu.instance.setLivesCount(lives);
			}
		}

		/// <summary>Time until the next life, zero at MAX_LIVES.</summary>
		public TimeSpan getTimeToLife()
		{
			if (GetLives() >= MAX_LIVES)
			{
				return TimeSpan.Zero;
			}
			return new TimeSpan(saveData.GetLong("lifeTime") + LIFE_INTERVAL.Ticks - now().Ticks);
		}

		/// <summary>
		/// The run's end, counted once per run (later calls do nothing until ResetRunValues): banks
		/// the run's coins (doubled while the coin doubler is owned) and THC, keeps the episode's
		/// high score and uploads the score. fromRevive is not used (every caller passes false).
		/// </summary>
		public void GameOver(bool fromRevive)
		{
			if (runBanked)
			{
				return;
			}
			runBanked = true;
			AdjustTotalCoins(levelCoins * (BMFMIAPStoreAssets.COIN_DOUBLER.GetBalance() > 0 ? 2 : 1), true);
			AdjustTotalCoins(levelTHC, false);
			int episode = getCurrentEpisode();
			int runScore = (int)(score * scoreMult);
			if (runScore > GetHighScore(episode))
			{
				saveData.SetInt("highScoreE" + episode, runScore);
			}
			ParseDataManager.instance.uploadHighScore(runScore, episode);
		}

		public bool CanRevive() { return reviveCount < MAX_REVIVES; }
		public bool CanPurchaseRevive() { return GetTotalCoins(false) >= GetReviveCost(); }
		/// <summary>THC price of the run's next revive: 1, 2, then 4.</summary>
		public int GetReviveCost() { return 1 << reviveCount; }
		public int GetReviveCount() { return reviveCount; }
		public int getRevivesTHCWithoutPurchase() { return saveData.GetInt("revivesTHCWithoutPurchase"); }
		public void setRevivesTHCWithoutPurchase(int count) { saveData.SetInt("revivesTHCWithoutPurchase", count); }

		public int GetSelectedCharacter() { return saveData.GetInt("selectedCharacter"); }
		public void SetSelectedCharacter(int character) { saveData.SetInt("selectedCharacter", character); }
		public int GetCharacterCount() { return StaticData.instance.characters.Length; }
		/// <summary>The rider's price in coins, or -1 when owned.</summary>
		public int GetCharacterCost(int character) { return Contains("ownedCharacters", character) ? -1 : Character(character).cost; }
		public string GetCharacterTitle(int character) { return Text(Character(character).title); }
		public Color GetCharacterColor1(int character) { return Character(character).color1; }
		public Color GetCharacterColor2(int character) { return Character(character).color2; }
		public GameObject GetCharacterGaragePrefab(int character) { return (GameObject)Resources.Load(Character(character).garagePrefab, typeof(GameObject)); }
		public string GetCurrentCharacterImageInGame() { return Character(GetSelectedCharacter()).imageInGame; }
		public float GetScoreMultiplier(int character) { return Character(character).scoreMultiplier; }
		/// <summary>Marks the rider owned; the caller charges the coins.</summary>
		public void PurchaseCharacter(int character) { AddTo("ownedCharacters", character); }

		/// <summary>Power-up slots are the PowerUpTypes values; a slot the rider lacks has a null title.</summary>
		public int GetPowerUpCount(int character) { return (int)PowerUpTypes.None; }

		public string GetPowerUpTitle(int character, int powerUp)
		{
			PowerUpData data = PowerUp(character, powerUp);
			return data == null ? null : Text(data.title);
		}

		public string GetPowerUpDescription(int character, int powerUp) { return Text(PowerUp(character, powerUp).description); }
		public string GetPowerUpTimeText(int character, int powerUp) { return Text(PowerUp(character, powerUp).timeText); }
		public string GetPowerUpImageName(int character, int powerUp) { return PowerUp(character, powerUp).image; }
		public string getPowerUpImageNameInGame(int powerUp) { return StaticData.instance.powerUpImagesInGame[powerUp]; }
		/// <summary>0 (not bought: it does not spawn) to 6.</summary>
		public int GetPowerUpLevel(int character, int powerUp) { return saveData.GetInt("powerUp" + character + "_" + powerUp); }

		/// <summary>Coins for the next level, or -1 at the top level or for a slot the rider lacks.</summary>
		public int GetPowerUpCost(int character, int powerUp)
		{
			PowerUpData data = PowerUp(character, powerUp);
			int level = GetPowerUpLevel(character, powerUp);
			return data == null || level >= data.costs.Length ? -1 : data.costs[level];
		}

		public PowerUpTypes GetPowerUpType(int character, int powerUp) { return (PowerUpTypes)powerUp; }
		public int GetCurrenCharacterPowerUpLevel(PowerUpTypes powerUpType) { return GetPowerUpLevel(GetSelectedCharacter(), (int)powerUpType); }

		/// <summary>One level up; the caller (GUIStorePickup.buyItem) checks and charges the coins.</summary>
		public void UpgradePowerUp(int character, int powerUp)
		{
			if (GetPowerUpCost(character, powerUp) != -1)
			{
				saveData.SetInt("powerUp" + character + "_" + powerUp, GetPowerUpLevel(character, powerUp) + 1);
			}
		}

		public string GetMissionDescription(MissionType mission) { return Text("mission." + mission); }

		public int getCurrentEpisode() { return saveData.GetInt("currentEpisode"); }
		public void setCurrentEpisode(int episode) { saveData.SetInt("currentEpisode", episode); }
		public int getCurrentLevel() { return saveData.GetInt("currentLevel"); }
		public void setCurrentLevel(int level) { saveData.SetInt("currentLevel", level); }
		/// <summary>An episode is unlocked with its first level.</summary>
		public bool isEpisodeUnlocked(int episode) { return isLevelUnlocked(episode, 0); }
		public bool isLevelUnlocked(int episode, int level) { return (episode == 0 && level == 0) || Contains("unlockedLevelsE" + episode, level); }
		public bool isLevelCompleted(int episode, int level) { return Contains("completedLevelsE" + episode, level); }
		public void setGalleryItemUnlocked(int galleryItem) { AddTo("galleryUnlocked", galleryItem); }
		/// <summary>An unlocked gallery item has not been looked at yet.</summary>
		public bool isGalleryNewToLookedAt() { return saveData.GetIntArray("galleryUnlocked").Except(saveData.GetIntArray("galleryLookedAt")).Any(); }
		/// <summary>The GUIState (as int) the main menu returns to, -1 before any.</summary>
		public int getGUIStateReturn() { return saveData.GetInt("guiStateReturn", -1); }
		public void setGUIStateReturn(int state) { saveData.SetInt("guiStateReturn", state); }
		public TutorialIntroState getTutorialIntroState() { return (TutorialIntroState)saveData.GetInt("tutorialIntroState"); }
		public void setTutorialIntroState(TutorialIntroState state) { saveData.SetInt("tutorialIntroState", (int)state); }
		public bool getAudioMusicOn() { return saveData.GetInt("audioMusicOn", 1) == 1; }
		public void setAudioMusicOn(bool on) { saveData.SetInt("audioMusicOn", on ? 1 : 0); UpdateVolumes(); }
		public bool getAudioSFXOn() { return saveData.GetInt("audioSFXOn", 1) == 1; }
		public void setAudioSFXOn(bool on) { saveData.SetInt("audioSFXOn", on ? 1 : 0); UpdateVolumes(); }

		/// <summary>The main menu's toggles and sources follow a changed setting at once.</summary>
		private void UpdateVolumes()
		{
			if (GUIManagerMainMenu.instance != null)
			{
				GUIManagerMainMenu.instance.updateVolumes();
			}
			if (AudioManagerMainMenu.instance != null)
			{
				AudioManagerMainMenu.instance.updateVolumes();
			}
		}

		public bool HasAdsDisabled() { return BMFMIAPStoreAssets.NO_ADS_LTVG.GetBalance() > 0; }
		public void RestorePurchases() { SoomlaStore.RestoreTransactions(); }
		/// <summary>Adds a market purchase's price to the real money spent, kept in cents.</summary>
		public void addToSpend(float amount) { saveData.SetLong("spendCents", saveData.GetLong("spendCents") + (long)Math.Round(amount * 100)); }

		/// <summary>By the real money spent: nothing, under 10, under 50, 50 or more.</summary>
		public UserSegment GetUserSegment()
		{
			long spend = saveData.GetLong("spendCents");
			return spend == 0 ? UserSegment.NONPAYER : spend < 1000 ? UserSegment.MINNOW : spend < 5000 ? UserSegment.DOLPHIN : UserSegment.WHALE;
		}

		/// <summary>By the levels completed in all episodes: under 4, under 12, 12 or more.</summary>
		public UserProgression GetUserProgression()
		{
			int completed = 0;
			for (int i = 0; i < StaticData.instance.episodes.Length; i++)
			{
				completed += saveData.GetIntArray("completedLevelsE" + i).Length;
			}
			return completed < 4 ? UserProgression.EARLY : completed < 12 ? UserProgression.MIDDLE : UserProgression.LATE;
		}

		public int getGamesWithoutAd() { return saveData.GetInt("gamesWithoutAd"); }
		public void setGamesWithoutAd(int count) { saveData.SetInt("gamesWithoutAd", count); }
		public int getGamesWithoutIAP() { return saveData.GetInt("gamesWithoutIAP"); }
		public void setGamesWithoutIAP(int count) { saveData.SetInt("gamesWithoutIAP", count); }
		public int getNumberOfAdsShown() { return saveData.GetInt("numberOfAdsShown"); }
		public void setNumberOfAdsShown(int count) { saveData.SetInt("numberOfAdsShown", count); }
		public string getUserName() { return saveData.GetString("userName"); }
		public void setUserName(string userName) { saveData.SetString("userName", userName); }
		/// <summary>Empty until this install has signed up.</summary>
		public string getPassword() { return saveData.GetString("password"); }
		public void setPassword(string password) { saveData.SetString("password", password); }
		public void setInstallID(string installID) { saveData.SetString("installID", installID); }
		public string getBikerName() { return saveData.GetString("bikerName"); }
		public void setBikerName(string bikerName) { saveData.SetString("bikerName", bikerName); }
		/// <summary>Stored Facebook friend ids: none here, as the Facebook sign-in is refused.</summary>
		public string[] GetFBFriends() { return saveData.GetStringArray("fbFriends"); }

		// Called by the level's GameManager, the collectables and the gallery.
		/// <summary>Score, the run's coins and THC and the revive count back to 0 when a run starts (not on a revive).</summary>
		public void ResetRunValues()
		{
			score = 0;
			levelCoins = 0;
			levelTHC = 0;
			reviveCount = 0;
			runBanked = false;
		}

		public void AddToScore(int amount) { score += amount; }

		/// <summary>A coin (true) or THC (false) picked up in this run.</summary>
		public void AddLevelCoins(int amount, bool coins)
		{
			if (coins)
			{
				levelCoins += amount;
			}
			else
			{
				levelTHC += amount;
			}
		}

		/// <summary>Counts a revive; one that is not free costs GetReviveCost() THC.</summary>
		public void UseRevive(bool free)
		{
			if (!free)
			{
				AdjustTotalCoins(-GetReviveCost(), false);
			}
			reviveCount++;
		}

		/// <summary>Marks the level completed and unlocks what follows it: the next level, or after the last level the next episode.</summary>
		public void setLevelCompleted(int episode, int level)
		{
			AddTo("completedLevelsE" + episode, level);
			if (level + 1 < StaticData.instance.episodes[episode].levels.Length)
			{
				AddTo("unlockedLevelsE" + episode, level + 1);
			}
			else if (episode + 1 < StaticData.instance.episodes.Length)
			{
				AddTo("unlockedLevelsE" + (episode + 1), 0);
			}
		}

		public bool isGalleryItemUnlocked(int galleryItem) { return Contains("galleryUnlocked", galleryItem); }
		/// <summary>The player has looked at the gallery, so its button stops pulsing.</summary>
		public void setGalleryLookedAt() { saveData.SetIntArray("galleryLookedAt", saveData.GetIntArray("galleryUnlocked")); }
	}
}

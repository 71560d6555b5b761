using UnityEngine;

namespace InfiniteRunner.Game
{	
	/// <summary>
	/// Marker on the level map; loadMarker must run before gotoLevel so the episode and level
	/// indices are set.
	/// </summary>
	public class LevelMarker : MonoBehaviour {
		
		public GameObject imageParent;
		
		public GameObject image;
		
		private tk2dSprite thisSprite;
		
		private string thisLevelName;
		
		private int episodeNumber;
		
		private int levelNumber;
		
	
		// Use this for initialization
		void Start () {
			thisSprite = image.GetComponent<tk2dSprite>();
		}
		
		void Update () {
				
		}
		/// <summary>
		/// The power-up check runs first, so a level that needs an upgrade shows the dialog even
		/// when it is unlocked or all levels are unlocked.
		/// </summary>
		public void gotoLevel() {	
			//do not proceed if the level needs another circuit to be upgraded at a certain level ------------
			if(StaticData.instance.episodes[episodeNumber].levels[levelNumber].powerupRequired != PowerUpTypes.None && 
				DataManager.instance.GetCurrenCharacterPowerUpLevel(StaticData.instance.episodes[episodeNumber].levels[levelNumber].powerupRequired)
				< StaticData.instance.episodes[episodeNumber].levels[levelNumber].powerupLevelRequired) {
			
				GUIManagerMainMenu.instance.showPowerUpRequiredDialog(episodeNumber, levelNumber);
				return;
			}
			
			// While the tutorial intro is at level2Completed or level3NoticeViewed, tapping a
			// marker does nothing.
			if(DataManager.instance.getTutorialIntroState() != TutorialIntroState.level3NoticeViewed
				&& DataManager.instance.getTutorialIntroState() != TutorialIntroState.level2Completed) {
			
				//check if the level is unlocked and
				//not level - completed or all levels are unlocked ------------
				if((DataManager.instance.isLevelUnlocked(episodeNumber, levelNumber)
					&& !DataManager.instance.isLevelCompleted(episodeNumber, levelNumber)) || EpisodeManager.instance.isAllUnlocked) {
				
					EpisodeManager.instance.showLevelScreen(levelNumber);
				}
			}
		}
		
		public void loadMarker(int episode, int level, string levelName, string spriteName) {
			// Fetched again here because loadMarker can run before Start has set the sprite.
			thisSprite = image.GetComponent<tk2dSprite>();
			
			episodeNumber = episode;
			
			levelNumber = level;
			
			thisSprite.SetSprite(spriteName);
		
			// Completed levels are shrunk to 0.6 scale; locked levels are hidden unless everything
			// is unlocked.
			if(DataManager.instance.isLevelCompleted(episode, level)) {
				//if the level is completed, display the level marker
				//without glowing - completed
				imageParent.transform.localScale = new Vector3(.6f,.6f,.6f);
			} else if(!DataManager.instance.isLevelUnlocked(episode, level)) {
				//if the level is not unlocked yet, let's not display the
				//level marker yet
				if(!EpisodeManager.instance.isAllUnlocked) {  
					
					gameObject.SetActive(false);
				}
			}
			thisLevelName = levelName;
			
			if(DataManager.instance.isLevelCompleted (episodeNumber, levelNumber)
				&& !EpisodeManager.instance.isAllUnlocked) {
			
				// A completed marker stops taking taps unless all levels are unlocked, so it can't
				// be replayed from the map.
				collider.enabled = false;
			}			
		}
	}
}

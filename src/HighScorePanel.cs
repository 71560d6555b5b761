/*
 * Shows a leaderboard for one episode and switches it between global and friends scores.
 * showGlobal and showFriends record which tab is wanted, clear the current rows and ask
 * ParseDataManager to download scores. The result comes back through the highScoresUpdated event
 * into UpdateHighScores, which only stores the list and raises a flag. Update then rebuilds the
 * rows, but only once the kind of list received matches the selected tab.
 */
using System.Collections.Generic;
using UnityEngine;
using InfiniteRunner.Parse;
using InfiniteRunner.Game;

public class HighScorePanel : MonoBehaviour {

	[SerializeField]
	public GameObject highScoreParent;
	[SerializeField]
	public GameObject highScorePrefab;
	[SerializeField]
	public GameObject bottomButtons;

	[SerializeField]
	public GameObject globalButton,friendButton,globalButtonBack,friendButtonBack,globalButtonText,friendButtonText;

	[SerializeField]
	public GameObject scrollView;
	private tk2dUIScrollableArea scrollArea;

	private float scaleFactor;

	public static HighScorePanel instance;
	private List<HighScore> HighScores;
	private bool HighScoresChanged;

	private bool isFriends;
	private bool isFriendsSelected;

	private const float LIST_ITEM_HEIGHT = 0.75f;
	private const float LIST_LENGTH_OFFSET = 0.5f;

	private int currentEpisode; 


	void Awake(){

		instance = this;
		// Subscribed here and removed in OnDestroy, so the manager stops calling this panel once
		// it is destroyed.
		ParseDataManager.instance.highScoresUpdated += UpdateHighScores;

		scrollArea = scrollView.GetComponent<tk2dUIScrollableArea>();

		//Scale the list to fit the screen
		Rect screenSize = tk2dCamera.Instance.ScreenExtents;
		float screenWidth = screenSize.width;
		// Scales the panel to the width of the tk2d screen: a width of 3.84 gives scale 1, and
		// 7.68 gives scale 2.
		scaleFactor = screenWidth / 3.84f;
		transform.localScale = new Vector3(scaleFactor, scaleFactor, scaleFactor);
	}

	public GameObject FriendsInvitePanel;
	public GameObject FriendsInviteSprite;
	public GameObject EpisodeNameText;
	public GameObject FriendsInvitePanel2;
	// Use this for initialization
	void Start () {
		FriendsInvitePanel2.SetActive(false);
	}

	void OnDestroy(){
		ParseDataManager.instance.highScoresUpdated -= UpdateHighScores;
	}

	void OnDisable(){
		bottomButtons.SetActive(false);
	}

	void OnEnable(){

		bottomButtons.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
		if(HighScoresChanged){

			// The flag stays set when the lists don't match. Switching back to the tab that
			// matches the stored list draws it on the next frame.
			if(isFriendsSelected != isFriends){
				return;
			}

			setupItemsTextures();
			HighScoresChanged = false;

			if(isFriends){
				// An empty friends list shows the invite panel; otherwise the second panel is
				// shown instead.
				if(HighScores.Count == 0){
					FriendsInvitePanel.SetActive(true);
					FriendsInvitePanel2.SetActive(false);
				}else{
					FriendsInvitePanel.SetActive(false);
					FriendsInvitePanel2.SetActive(true);
				}
			}else{
				FriendsInvitePanel2.SetActive(false);
				FriendsInvitePanel.SetActive(false);
			}
		}
	}

	public void showGlobal(int episode){
		currentEpisode = episode;
		showGlobal();
	}

	public void showGlobal(){
		isFriendsSelected = false;
		FriendsInvitePanel.SetActive(false);
		friendButtonText.GetComponent<tk2dTextMesh>().color = new Color(0,0,0);
		globalButtonText.GetComponent<tk2dTextMesh>().color = new Color(1,1,1);

		// The episode number is 1-based, so episode 1 reads episodes[0], and currentEpisode must
		// be at least 1 before either tab is shown.
		EpisodeNameText.GetComponent<tk2dTextMesh>().text = SmartLocalization.LanguageManager.Instance.GetTextValue(StaticData.instance.episodes[currentEpisode-1].episodeName);

		Vector3 position = globalButton.transform.localPosition;
		// Puts the selected button in front at z -0.1 and pushes the other button back to 0.01.
		position.z = -0.1f;
		globalButton.transform.localPosition = position;

		position = friendButton.transform.localPosition;
		position.z = 0.01f;
		friendButton.transform.localPosition = position;

		clearOutHighscores();
		ParseDataManager.instance.downloadGlobalHighscores(currentEpisode);
	}

	public void showFriends(){
		isFriendsSelected = true;
		FriendsInvitePanel.SetActive(true);
		globalButtonText.GetComponent<tk2dTextMesh>().color = new Color(0,0,0);
		friendButtonText.GetComponent<tk2dTextMesh>().color = new Color(1,1,1);

		EpisodeNameText.GetComponent<tk2dTextMesh>().text = SmartLocalization.LanguageManager.Instance.GetTextValue(StaticData.instance.episodes[currentEpisode-1].episodeName);

		Vector3 position = friendButton.transform.localPosition;
		position.z = -0.1f;
		friendButton.transform.localPosition = position;

		position = globalButton.transform.localPosition;
		position.z = 0.01f;
		globalButton.transform.localPosition = position;

		clearOutHighscores();

		// Sends the friend list from DataManager, so the reply covers only those players for this
		// episode.
		ParseDataManager.instance.downloadFriendsHighscores(	DataManager.instance.GetFBFriends()
		                                                    ,currentEpisode);

	}

	private void setupItemsTextures(){

		List<GameObject> children = new List<GameObject>();
		foreach (Transform child in highScoreParent.transform) {
			children.Add(child.gameObject);
		}
		children.ForEach(child => Destroy(child));

		//Scale the list to fit the screen
		Rect screenSize = tk2dCamera.Instance.ScreenExtents;
		float screenWidth = screenSize.width;
		scaleFactor = screenWidth / 3.84f;

		// HighScores is not null when Update calls this method, because UpdateHighScores, the only
		// method that raises the flag, always stores a list.
		int childCount = HighScores == null ? 0 : HighScores.Count;
		// Sets the scroll length in scaled units, for example 4 scores at scale 2 give (4 × 0.75 +
		// 0.5) × 2 = 7.
		scrollArea.ContentLength = (childCount * LIST_ITEM_HEIGHT + LIST_LENGTH_OFFSET) * scaleFactor;

		int count = 0;
		foreach (HighScore highScore in HighScores) {

			var entryObject = Instantiate(highScorePrefab) as GameObject;
			var entry = entryObject.GetComponent<HighScoreEntry>();

			entryObject.transform.parent = highScoreParent.transform;
			
			// Rows stack downward 0.75 local units apart, so the third row sits at y -1.5.
			entryObject.transform.localPosition = new Vector3(0, count * -LIST_ITEM_HEIGHT, 0);
			
			//Overlay Text based on data
			entry.viewForHighScore(highScore);

			count++;
		}

	}

	public void UpdateHighScores(List<HighScore> scores,bool friends) {
		// A null list counts as no scores, so the rebuild and the friends check in Update see an
		// empty list.
		this.HighScores = scores ?? new List<HighScore>();
		HighScoresChanged = true;
		isFriends = friends;
	}

	/// <summary>
	/// Removes the rows before each download, so the last tab's scores don't stay on screen while
	/// the new list is loading.
	/// </summary>
	public void clearOutHighscores(){
		List<GameObject> children = new List<GameObject>();
		foreach (Transform child in highScoreParent.transform) {
			children.Add(child.gameObject);
		}
		children.ForEach(child => Destroy(child));
	}


}

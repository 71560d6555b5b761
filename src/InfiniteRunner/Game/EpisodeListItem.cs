/*
 * Shows one episode entry in a list. setUpLevel writes a localized episode label, localized name
 * and whole-number percentage into three tk2d text meshes, then shows either the lock icon or the
 * percentage. It stores a zero-based index that openEpisode hands to EpisodeManager; setSelected
 * toggles the highlight object.
 */
using UnityEngine;
using SmartLocalization;

namespace InfiniteRunner.Game
{
	public class EpisodeListItem : MonoBehaviour 
	{
	public GameObject episodeNumberText;
	tk2dTextMesh episodeNumberTextMesh;
	
	public GameObject episodeNameText;
	tk2dTextMesh episodeNameTextMesh;
	
	public GameObject episodePercentageText;
	tk2dTextMesh episodePercentageTextMesh;
	
	public GameObject lockIcon;
	public GameObject selectedColor;
	
	private int episodeNumber;

	// Use this for initialization
	void Start () 
	{
		episodePercentageTextMesh = episodePercentageText.GetComponent<tk2dTextMesh>();
		episodeNameTextMesh = episodeNameText.GetComponent<tk2dTextMesh>();
		episodeNumberTextMesh = episodeNumberText.GetComponent<tk2dTextMesh>();
	}
	
	// setUpLevel will give our newly spawn object most of the information needed to set up its synopsis.
	public void setUpLevel(int episodeNumberP1, string episodeName, float percentageComplete, bool isUnlocked)
	{
		// Looked up again so this works even when called before Start has cached them.
		episodePercentageTextMesh = episodePercentageText.GetComponent<tk2dTextMesh>();
		episodeNameTextMesh = episodeNameText.GetComponent<tk2dTextMesh>();
		episodeNumberTextMesh = episodeNumberText.GetComponent<tk2dTextMesh>();
		
		episodeNumberTextMesh.text = LanguageManager.Instance.GetTextValue("episode.episode")+" "+(episodeNumberP1);
		episodeNameTextMesh.text =  LanguageManager.Instance.GetTextValue(episodeName);
		// F0 drops decimals with rounding, so 66.6 shows as "67%".
		episodePercentageTextMesh.text = percentageComplete.ToString("F0")+"%";
		
		if(isUnlocked)
		{
			lockIcon.SetActive(false);
			episodePercentageText.SetActive(true);	
		}
		else
		{
			lockIcon.SetActive(true);
			episodePercentageText.SetActive(false);	
		}
		
		// The number arrives one-based for display and is stored zero-based, so 3 becomes 2.
		this.episodeNumber = episodeNumberP1-1;
	}
	
		public void openEpisode()
		{
			EpisodeManager.instance.openEpisode(episodeNumber);
		}
		public void setSelected(bool isSelected)
		{
			selectedColor.SetActive(isSelected);
		}
		
		void Update () 
		{
		}
	}
}

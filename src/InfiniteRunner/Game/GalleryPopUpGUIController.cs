/*
 * Shows a gallery entry as a card popup with one OK button, reached through the static instance.
 * Entries flagged as games show only their title and start the matching mini-game through
 * MiniGameManager. Other entries show their title and text, plus a model loaded from Resources
 * that replaces the character holder's children. The banner sprites then switch sets by whether
 * the entry is an evil character, and each of the three close methods just deactivates the popup.
 */
using UnityEngine;

namespace InfiniteRunner.Game
{
	public class GalleryPopUpGUIController : MonoBehaviour {
		/// <summary>
		/// Assigned in Awake, so the last popup to wake is the one other code reaches.
		/// </summary>
		public static GalleryPopUpGUIController instance;
		
		public GameObject title;
		tk2dTextMesh titleTextMesh;
		public GameObject mainText;
		tk2dTextMesh mainTextTextMesh;
		public GameObject character;
		
		public GameObject singleButton;
		public GameObject leftButton;
		public GameObject leftButtonText;
		tk2dTextMesh leftButtonTextMesh;
		public GameObject rightButton;
		public GameObject rightButtonText;
		tk2dTextMesh rightButtonTextMesh;
		
		private GalleryPopUpType currentPopUpType;
		
		public tk2dSprite topCardBanner;
		
		public tk2dSprite middleCardBanner;
		
		public tk2dSprite bottomCardBanner;
		
		
		public void Awake()
		{
			instance = this;
		}
		// Use this for initialization
		void Start () {
			leftButtonTextMesh = leftButtonText.GetComponent<tk2dTextMesh>();
			rightButtonTextMesh = rightButtonText.GetComponent<tk2dTextMesh>();
			
			titleTextMesh = title.GetComponent<tk2dTextMesh>();
			mainTextTextMesh = mainText.GetComponent<tk2dTextMesh>();
		}
		
		// Update is called once per frame
		void Update () {
			
		}
		
		public void showGalleryPopup(GalleryDataItem item)
		{
			// Called by hand because Unity hasn't run Start on a popup whose object is still
			// inactive, and the text mesh references used below would be unset.
			Start();
			this.gameObject.SetActive(true);
			currentPopUpType = GalleryPopUpType.image;
			showSingleButton("OK");

			character.SetActive(true);
			if (item.isGame)
			{
				mainText.SetActive(false);
				character.SetActive(false);
				title.SetActive(true);
				titleTextMesh.text = item.galleryItemTitle;

				// Game IDs map 1 to QUIZONE, 2 to QUIZTWO, 3 to PHRASEMATCH and 4 to MEMORY; any
				// other ID starts nothing, yet the manager's object is still activated below.
				if (item.gameID == 1)
				{
					MiniGames.MiniGameManager.instance.startGame(MiniGames.MiniGameManager.MiniGameType.QUIZONE);
				}
				if (item.gameID == 2)
				{
					MiniGames.MiniGameManager.instance.startGame(MiniGames.MiniGameManager.MiniGameType.QUIZTWO);
				}
				if (item.gameID == 4)
				{
					MiniGames.MiniGameManager.instance.startGame(MiniGames.MiniGameManager.MiniGameType.MEMORY);
				}
				if (item.gameID == 3)
				{
					MiniGames.MiniGameManager.instance.startGame(MiniGames.MiniGameManager.MiniGameType.PHRASEMATCH);
				}

				MiniGames.MiniGameManager.instance.gameObject.SetActive(true);
				character.SetActive(false);
			}
			else
			{
				MiniGames.MiniGameManager.instance.gameObject.SetActive(false);
				mainTextTextMesh.text = item.galleryItemText;
				mainText.SetActive(true);
				character.SetActive(true);
				
				titleTextMesh.text = item.galleryItemTitle;
				title.SetActive(true);
				
				// Destroy takes effect at the end of the frame, so the child count and indexes
				// stay fixed through the loop and every previous model is removed.
				for(int i = 0; i < character.transform.childCount; i++)
				{
					Destroy(character.transform.GetChild(i).gameObject);
				}
				// galleryItemImageLocked is used as a Resources path; the clone sits at the
				// holder's origin at twice unit local scale.
				var go = Instantiate(Resources.Load(item.galleryItemImageLocked, typeof(GameObject))) as GameObject;
				go.transform.parent = character.transform;
				go.transform.localPosition = Vector3.zero;
				go.transform.localScale = Vector3.one * 2;
			}

			if (item.isEvilCharacter)
			{
				topCardBanner.SetSprite("Card_Plutarkians_Header");
				middleCardBanner.SetSprite("Card_Plutarkians_LowerBody");
				bottomCardBanner.SetSprite("Card_Plutarkians_Footer");
			}
			else
			{
				topCardBanner.SetSprite("Card_Mice_Header");
				middleCardBanner.SetSprite("Card_Mice_LowerBody");
				bottomCardBanner.SetSprite("Card_Mice_Footer");
			}
		}
		
		public void buttonOKPressed()
		{
			this.gameObject.SetActive(false);
		}
		
		public void buttonCancelPressed()
		{
			this.gameObject.SetActive(false);
		}
		
		public void hidePopUp()
		{
			this.gameObject.SetActive(false);
		}
		
		
		private void showSingleButton(string buttonText)
		{
			singleButton.SetActive(true);
			
			leftButton.SetActive(false);
			rightButton.SetActive(false);
			
		}
	}
}

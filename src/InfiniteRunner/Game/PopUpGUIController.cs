/*
 * Drives a shared modal popup whose text, layout and buttons depend on a PopUpType, reached
 * through the static instance set in Awake. Each show method re-caches the text meshes, activates
 * the popup and stores the type. It then fills either a title-and-text layout or a
 * character-with-speech layout, with either one button or a left/right pair. Both button handlers
 * switch on the stored type, so the same press closes, restarts the level, ends the run or
 * unpauses depending on which popup was opened last.
 */
using UnityEngine;


namespace InfiniteRunner.Game
{
	public class PopUpGUIController : MonoBehaviour {
	
		public static PopUpGUIController instance;
		
		public GameObject title;
		tk2dTextMesh titleTextMesh;
		public GameObject mainText;
		tk2dTextMesh mainTextTextMesh;
		public GameObject characterText;
		tk2dTextMesh characterTextTextMesh;
		public GameObject character;
		
		public GameObject singleButton;
		public GameObject singleButtonText;
		tk2dTextMesh singleButtonTextMesh;
		public GameObject leftButton;
		public GameObject leftButtonText;
		tk2dTextMesh leftButtonTextMesh;
		public GameObject rightButton;
		public GameObject rightButtonText;
		tk2dTextMesh rightButtonTextMesh;
		
		/// <summary>
		/// Set by every show method and read by both button handlers, so it must match the popup on
		/// screen for the buttons to act correctly.
		/// </summary>
		private PopUpType currentPopUpType;
		
		public void Awake()
		{
			instance = this;
		}
		
		// Use this for initialization
		void Start () {
			singleButtonTextMesh = singleButtonText.GetComponent<tk2dTextMesh>();
			leftButtonTextMesh = leftButtonText.GetComponent<tk2dTextMesh>();
			rightButtonTextMesh = rightButtonText.GetComponent<tk2dTextMesh>();
			
			titleTextMesh = title.GetComponent<tk2dTextMesh>();
			mainTextTextMesh = mainText.GetComponent<tk2dTextMesh>();
			characterTextTextMesh = characterText.GetComponent<tk2dTextMesh>();
		}
		
		// Update is called once per frame
		void Update () {
			
		}
		
		public void showGalleryPopup(GalleryDataItem item)
		{
			// Start is called by hand because the popup object may be inactive and never started,
			// which would leave the text mesh references unset.
			Start();
			this.gameObject.SetActive(true);
			currentPopUpType = PopUpType.galleryItem;
			showSingleButton("OK");
			hideCharacter(item.galleryItemTitle, item.galleryItemText);
		}
		
		public void showPopup(PopUpType type, string descriptionCode)
		{
			// Supplies the fixed key popup.infoTitle as the title, so callers passing only a
			// description get the generic info heading.
			showPopup(type, "popup.infoTitle", descriptionCode);
		}
		
		public void showPopup(PopUpType type, string titleCode, string descriptionCode)
		{
			Start();
			this.gameObject.SetActive(true);
			currentPopUpType = type;
			
			// infoScreen treats both codes as localization keys, while infoScreenExplicitText
			// below shows them verbatim. Any other type only activates the popup and keeps the
			// previous content.
			if (type == PopUpType.infoScreen)
			{
				hideCharacter(SmartLocalization.LanguageManager.Instance.GetTextValue(titleCode), SmartLocalization.LanguageManager.Instance.GetTextValue(descriptionCode));
				showSingleButton(SmartLocalization.LanguageManager.Instance.GetTextValue("popup.restartContinue"));
			}
			
			if (type == PopUpType.infoScreenExplicitText)
			{
				hideCharacter(titleCode, descriptionCode);
				showSingleButton(SmartLocalization.LanguageManager.Instance.GetTextValue("popup.restartContinue"));
			}
		}
		
		public void showPopup(PopUpType type)
		{
			Start();
			this.gameObject.SetActive(true);
			currentPopUpType = type;
			switch(type)
			{
			case PopUpType.RestoreComplete:
				showSingleButton("OK");
				hideCharacter("Restore Complete", "Your previous purchases have been restored.");
				break;
				
			case PopUpType.expired:
				// All three buttons are hidden, so this popup offers no button that closes it.
				singleButton.SetActive(false);
				
				leftButton.SetActive(false);
				rightButton.SetActive(false);
				
				hideCharacter("Demo Expired", "This demo has expired, please contact Northwind Studio for an updated demo.");
				break;
				
			case PopUpType.purchaseFailed:
				showSingleButton("OK");
				hideCharacter("Purchase Failed", "We are having problems procressing your request via our Mars servers, please check your long range telecommunication system or try again later.");
				break;
				
			case PopUpType.welcomeToGame:
				// showCharacter hides the title, so the title is re-enabled and filled only
				// afterwards; swapping this order would leave the welcome popup without a heading.
				showCharacter(SmartLocalization.LanguageManager.Instance.GetTextValue("popup.welcometext"));
				
				showSingleButton(SmartLocalization.LanguageManager.Instance.GetTextValue("popup.buttonLetsGo"));
				
				title.SetActive(true);
				titleTextMesh.text = SmartLocalization.LanguageManager.Instance.GetTextValue("popup.welcometitle");
				break;
				
			// These three cases change no content, so the popup shows whatever text and buttons
			// the previous popup left.
			case PopUpType.rateMe:
				break;
				
			case PopUpType.pushNotification:
				break;
				
			case PopUpType.purchaseComplete:
				break;
				
			case PopUpType.demoArea:
				showSingleButton("OK");
				hideCharacter("Demo Area", "This content is not available in this demo. Please contact contact@northwindstudio.example for more.");
				break;
				
			case PopUpType.restartLevel:
				hideCharacter(SmartLocalization.LanguageManager.Instance.GetTextValue("popup.restartTitle"), SmartLocalization.LanguageManager.Instance.GetTextValue("popup.restartText"));
				showTwoButtons(SmartLocalization.LanguageManager.Instance.GetTextValue("popup.restartRestart"), SmartLocalization.LanguageManager.Instance.GetTextValue("popup.restartContinue"));
				break;
			case PopUpType.exitLevel:
				hideCharacter(SmartLocalization.LanguageManager.Instance.GetTextValue("popup.exitTitle"), SmartLocalization.LanguageManager.Instance.GetTextValue("popup.exitText"));
				showTwoButtons(SmartLocalization.LanguageManager.Instance.GetTextValue("popup.exitExit"), SmartLocalization.LanguageManager.Instance.GetTextValue("popup.exitContinue"));
				break;
			}
		}
		
		public void buttonOKPressed()
		{
			switch(currentPopUpType)
			{
			case PopUpType.RestoreComplete:
				this.gameObject.SetActive(false);
				break;
			case PopUpType.purchaseFailed:
				this.gameObject.SetActive(false);
				break;
			case PopUpType.infoScreen:
				this.gameObject.SetActive(false);
				break;
			case PopUpType.welcomeToGame:
				this.gameObject.SetActive(false);
				break;
			// rateMe is the only type the OK handler leaves open. Types without a case, such as
			// expired and infoScreenExplicitText, fall to the default and close.
			case PopUpType.rateMe:
				break;
			case PopUpType.pushNotification:
				this.gameObject.SetActive(false);
				break;
			case PopUpType.purchaseComplete:
				this.gameObject.SetActive(false);
				break;
			case PopUpType.demoArea:
				this.gameObject.SetActive(false);
				break;
			case PopUpType.restartLevel:
				this.gameObject.SetActive(false);
				GameManager.instance.RestartGame(true);
				break;
			case PopUpType.exitLevel:
				this.gameObject.SetActive(false);
				// Ends the run through DataManager and switches the in-game GUI to its end screen.
				// After 0.5 seconds it starts the success outro in Endless mode and the crash
				// outro for any other aim.
				DataManager.instance.GameOver(false);
				GUIManagerInGame.instance.ShowGUI(GUIState.EndGame);
				if (GameManager.instance.gaimAim == GameAim.Endless)
				{
					IntroManager.instance.startOutroSuccess(0.5f);
				}
				else
				{
					IntroManager.instance.startOutroCrash(0.5f);
				}
				break;
				
			default:
				this.gameObject.SetActive(false);
				break;
			}
		}
		
		public void buttonCancelPressed()
		{
			// There is no default here, so types without a case, including infoScreen,
			// purchaseFailed and demoArea, stay open when cancel is pressed.
			switch(currentPopUpType)
			{
			case PopUpType.RestoreComplete:
				this.gameObject.SetActive(false);
				break;
			case PopUpType.welcomeToGame:
				this.gameObject.SetActive(false);
				break;
			case PopUpType.rateMe:
				this.gameObject.SetActive(false);
				break;
			case PopUpType.pushNotification:
				this.gameObject.SetActive(false);
				break;
			case PopUpType.purchaseComplete:
				this.gameObject.SetActive(false);
				break;
			case PopUpType.restartLevel:
				// Restart and exit popups are unpaused through PauseGame(false, true) before
				// hiding.
				GameManager.instance.PauseGame(false, true);
				this.gameObject.SetActive(false);
				break;
			case PopUpType.exitLevel:
				GameManager.instance.PauseGame(false, true);
				this.gameObject.SetActive(false);
				break;
			}
		}
		
		public void hidePopUp()
		{
			this.gameObject.SetActive(false);
		}
		
		
		/// <summary>
		/// Shows the lone button with the given label and hides the left/right pair; showTwoButtons
		/// does the inverse.
		/// </summary>
		private void showSingleButton(string buttonText)
		{
			singleButtonTextMesh.text = buttonText;
			singleButton.SetActive(true);
			
			leftButton.SetActive(false);
			rightButton.SetActive(false);
			
		}
		
		private void showTwoButtons(string leftText, string rightText)
		{
			singleButton.SetActive(false);
			leftButton.SetActive(true);
			leftButtonTextMesh.text = leftText;
			rightButton.SetActive(true);
			rightButtonTextMesh.text = rightText;
		}
		
		
		/// <summary>
		/// Character layout: the speech text appears beside the character, and the main text and
		/// title are hidden.
		/// </summary>
		private void showCharacter(string text)
		{
			characterTextTextMesh.text = text;
			characterText.SetActive(true);
			character.SetActive(true);
			mainText.SetActive(false);
			title.SetActive(false);
		}
		
		/// <summary>
		/// Title-and-text layout: fills and shows the title and main text, and hides the character
		/// and its speech text.
		/// </summary>
		private void hideCharacter(string titleText, string text)
		{
			mainTextTextMesh.text = text;
			mainText.SetActive(true);
			characterText.SetActive(false);
			character.SetActive(false);
			
			titleTextMesh.text = titleText;
			title.SetActive(true);
		}
	}
}

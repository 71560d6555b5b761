/*
 * Runs a revive popup with a countdown from 3: showPopup sets free or priced wording and starts
 * countDownSlow, which reschedules itself each tick and ends the game when it finds 1 unpaused.
 * Buying a revive or opening the store sets the shared countDownPaused flag, IAPCancelled clears
 * it, and checkForCostAvailable finishes the revive once one is affordable.
 */
using UnityEngine;

using InfiniteRunner.Util;
namespace InfiniteRunner.Game {
public class ReviveGUIController : MonoBehaviour {
	public static ReviveGUIController instance;
	public GameObject countDownText;
	tk2dTextMesh countDownTextMesh;
	public GameObject characterText;
	tk2dTextMesh characterTextTextMesh;
	public GameObject character;
	public GameObject singleButton;
	public GameObject singleButtonText;	
	tk2dTextMesh singleButtonTextMesh;
	public GameObject costText;
	tk2dTextMesh costTextTextMesh;
	public GameObject continueText;
	public GameObject currencyIcon;
	PopUpType currentPopUpType;
	bool countDownPaused;
	/// <summary>
	/// Local x for continueText when the cost and currency icon show; the unpriced value is used
	/// for free revives, when both are hidden.
	/// </summary>
	float continueTextPricedPosition = 0.87f;
	float continueTextUnPricedPosition = 0.53f;


	public void Awake(){
		instance=this;
	}
	// Use this for initialization
	void Start () {
		singleButtonTextMesh=singleButtonText.GetComponent<tk2dTextMesh>();
		countDownTextMesh=countDownText.GetComponent<tk2dTextMesh>();
		characterTextTextMesh=characterText.GetComponent<tk2dTextMesh>();
		costTextTextMesh=costText.GetComponent<tk2dTextMesh>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// The text mesh is the counter's only storage: from "3" the ticks show 2, then 1, and the next
	/// tick ends the game. While paused the same number is re-shown and the loop keeps
	/// rescheduling.
	/// </summary>
	public void countDownSlow(bool dummy){
		int currentCount = int.Parse(countDownTextMesh.text);
		if(currentCount==1 && !countDownPaused){
			countDownText.SetActive(false);
			GUIManagerInGame.instance.ShowGUI(GUIState.EndGame);
			DataManager.instance.GameOver(false);
			if(GameManager.instance.gaimAim == GameAim.Endless)
				IntroManager.instance.startOutroSuccess(0.4f);
			else
				IntroManager.instance.startOutroCrash(0.4f);
		}
		else{
			if(!countDownPaused){
				currentCount --;	
			}
			countDownTextMesh.text=currentCount.ToString();
			StartCoroutine(Util.Util.DelayCall(countDownSlow, 1, true));	
		}
	}

	public void showPopup(){
		gameObject.SetActive(true);
		// Called by hand so the text meshes are cached even if the object was only just activated.
		Start();
		characterTextTextMesh.text = string.Empty;
		countDownText.SetActive(true);	
		countDownTextMesh.text=  "3";
		StartCoroutine(Util.Util.DelayCall(countDownSlow, 1, true));

		if( GameManager.instance.showTutorial || GameManager.instance.FreeRevives){
			// free continue
			costText.SetActive(false);
			currencyIcon.SetActive(false);
			characterTextTextMesh.text = "Free Revive";
			Vector3 newPosition = continueText.transform.localPosition;
			newPosition.x = continueTextUnPricedPosition;
			continueText.transform.localPosition = newPosition;
		}
		else{
			Vector3 newPosition = continueText.transform.localPosition;
			newPosition.x = continueTextPricedPosition;
			continueText.transform.localPosition = newPosition;
			costText.SetActive(true);
			currencyIcon.SetActive(true);
			// Shows the revive count so far plus one, e.g. a count of 0 gives "Revive 1 of 3".
			costTextTextMesh.text = DataManager.instance.GetReviveCost() + " x " ;
			characterTextTextMesh.text = "Revive " + (DataManager.instance.GetReviveCount()+1) + " of 3";

		}

		countDownPaused = false;
	}

	public void hidePopup(){
		// Deactivating the object also stops its coroutines, which ends the countDownSlow loop.
		gameObject.SetActive(false);
		countDownPaused = false;
		countDownTextMesh.text=  "3";
	}

	public void buttonRevivePressed(){
		// The counter is updated on every press: at 5 or more showSale is set and the counter
		// restarts at 0, otherwise it goes up by one.
		bool showSale = false;
		if((DataManager.instance.getRevivesTHCWithoutPurchase()) >= 5){
			showSale = true;
			DataManager.instance.setRevivesTHCWithoutPurchase(0);
		}
		else{
			DataManager.instance.setRevivesTHCWithoutPurchase(DataManager.instance.getRevivesTHCWithoutPurchase() + 1);
		}
		// Free revives leave the countdown running.
		if(GameManager.instance.FreeRevives){
			GameManager.instance.FreeRevive();
		}
		else if(!DataManager.instance.CanPurchaseRevive()){
			countDownPaused = true;
			IAPStore.instance.showTHCReviveStore(showSale);
		}else{
			//buy revive
			GameManager.instance.TryRevive();
			countDownPaused = true;
			countDownTextMesh.text=  "3";
		}
	}
	
	/// <summary>
	/// Revives only once a purchase has become affordable, hiding the store; otherwise the
	/// countdown stays paused.
	/// </summary>
	public void checkForCostAvailable(){
		if(!DataManager.instance.CanPurchaseRevive())
			return;
			
		IAPStore.instance.gameObject.SetActive(false);
		GameManager.instance.TryRevive();
		countDownPaused = true;
		countDownTextMesh.text=  "3";
	}

	public void IAPCancelled(){
		countDownPaused = false;
	}
}
}

/*
 * Runs a memory card game over the Card children of this object. SetupGame deals two of every card
 * type in shuffled order and subscribes to each card's selection, OnCardSelection pairs up
 * consecutive picks, and the getters report attempts and duration once play ends.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using InfiniteRunner.Game;

public class MatchManager : MonoBehaviour {

	Card currentlySelectedCard;
	/// <summary>
	/// Stays -1 until every pair is matched, so a -1 from GetGameDuration means the game is
	/// unfinished.
	/// </summary>
	int GameDurationSeconds = -1;

	int numMatches;
	int numPairs;

	DateTime? startTime;
	int numMatchAttempts;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void SetupGame()
	{
		startTime = null;
		currentlySelectedCard = null;
		GameDurationSeconds = -1;
		numMatches = 0;
		numMatchAttempts = 0;
		//Create list of card types
		IList<Card.CardType> cardTypeList = new List<Card.CardType>();
		// One pair per enum value, so there must be twice that many Card children, each taking the
		// next type off the list.
		numPairs = Enum.GetValues(typeof(Card.CardType)).Length;
		numMatches = 0;
		foreach (Card.CardType cardType in Enum.GetValues(typeof(Card.CardType)))
		{
			cardTypeList.Add(cardType);
			cardTypeList.Add(cardType);
		}

		//Shuffle the cards
		Shuffle(cardTypeList);


		//Assign shuffled values to cards (loop through all cards)
		foreach(Transform card in transform)
		{
			Card cardScript = (Card)card.gameObject.GetComponent("Card");
			Card.CardType type = cardTypeList[0];
			cardTypeList.RemoveAt(0);
			cardScript.SetCardType(type);
			// Removing before adding keeps one handler per card when SetupGame runs again.
			cardScript.OnCardSelected-=OnCardSelection;
			cardScript.OnCardSelected+=OnCardSelection;
			
		}
    
		

	}

	public void OnCardSelection(Card card)

	{
		if(currentlySelectedCard == null)
		{
			currentlySelectedCard = card;
			// The clock starts at the first pick, not at setup.
			if (startTime == null)
			{
				startTime = DateTime.Now;
			}
		} else
		{
			numMatchAttempts++;
			// A second pick counts as one attempt; a mismatch flips both cards back, and either
			// way the selection clears for the next pair.
			if (currentlySelectedCard.Matches(card))
			{
				card.SetMatched(true);            
				currentlySelectedCard.SetMatched (true);
				numMatches++;
				if (numMatches >= numPairs)
				{
					//Game finished, show results
					Debug.Log("Game finished");
					DateTime endTime = DateTime.Now;
					TimeSpan duration = endTime.Subtract(startTime != null ? 
						(DateTime) startTime : endTime);
					
					GameDurationSeconds = (int) duration.TotalSeconds;
					Debug.Log(string.Format("Game duration {0} num matches {1}", GameDurationSeconds, numMatchAttempts));
					PopUpGUIController.instance.showPopup(PopUpType.infoScreenExplicitText,  "Game Complete", "You took " + GameDurationSeconds +
	                                                         " seconds and " + numMatchAttempts + " matches!");
	        
					GalleryPopUpGUIController.instance.hidePopUp();
				}
			}else
			{
				card.Flip();
				currentlySelectedCard.Flip();
			}
			currentlySelectedCard = null;

		}
	}

	private void Shuffle<T>(IList<T> list)
	{
		int n = list.Count;
		while (n > 1) {
			n--;
			// Swaps slot n with a random slot from 0 to n inclusive, since the int overload of
			// Range excludes its upper bound.
			int k = UnityEngine.Random.Range (0, n + 1);
			T value = list[k];
			list[k] = list[n];
			list[n] = value;
		}
	}

	public int GetTotalNumMatchAttempts()
	{
		return numMatchAttempts;
	}

	public int GetGameDuration()
	{
		return GameDurationSeconds;
	}
}

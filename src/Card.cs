using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A card of the memory mini-game, a child of MatchManager's object. Its tk2dSprite shows the back
/// while face down and "Card_" + its type while face up. A tap on a face-down, unmatched card turns
/// it face up and raises OnCardSelected. MatchManager flips a mismatched pair back in the same tap:
/// the faces stay in sight for FLIP_BACK_SECONDS before the backs show.
/// </summary>
public class Card : MonoBehaviour
{
	public enum CardType { Throttle, Modo, Vinnie, Charlie, Limburger, Karbunkle }

	public const string BACK_SPRITE = "Card_Back";
	public const float FLIP_BACK_SECONDS = 1f;

	public event Action<Card> OnCardSelected;

	CardType cardType;
	bool faceUp;
	bool matched;

	/// <summary>Deals a new face: the card lies face down and unmatched again.</summary>
	public void SetCardType(CardType type)
	{
		cardType = type;
		faceUp = false;
		matched = false;
		ShowSide();
	}

	public bool Matches(Card other)
	{
		return other != this && other.cardType == cardType;
	}

	public void SetMatched(bool matched)
	{
		this.matched = matched;
	}

	public void Flip()
	{
		faceUp = !faceUp;
		if (faceUp)
		{
			ShowSide();
		}
		else
		{
			StartCoroutine(ShowSideLater());
		}
	}

	public void OnClick()
	{
		if (faceUp || matched)
		{
			return;
		}
		Flip();
		if (OnCardSelected != null)
		{
			OnCardSelected(this);
		}
	}

	IEnumerator ShowSideLater()
	{
		yield return new WaitForSeconds(FLIP_BACK_SECONDS);
		ShowSide();
	}

	void ShowSide()
	{
		GetComponent<tk2dSprite>().SetSprite(faceUp ? "Card_" + cardType : BACK_SPRITE);
	}
}

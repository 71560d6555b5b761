using System;
using UnityEngine;

public class Card : MonoBehaviour
{
	public enum CardType { A, B, C }

	public event Action<Card> OnCardSelected;

	public void SetCardType(CardType type) { throw new System.NotImplementedException(); }
	public bool Matches(Card other) { throw new System.NotImplementedException(); }
	public void SetMatched(bool matched) { throw new System.NotImplementedException(); }
	public void Flip() { throw new System.NotImplementedException(); }
}

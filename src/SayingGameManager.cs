/*
 * Runs a matching game in which the player pairs buttons whose tags differ. SetButton builds a
 * pair and colours it. The next Update scores the pair, locks both buttons and clears them, and
 * after six pairs shows a completion popup. Reset starts a new round.
 */
using UnityEngine;
using InfiniteRunner.Game;

public class SayingGameManager : MonoBehaviour
{
	SayingsButton _selectedButtonOne;
	SayingsButton _selectedButtonTwo;
	int _score;
	int _answerIndex;

	public tk2dTextMesh textMesh;

	/// <summary>
	/// Pairs are coloured in order, and _answerIndex picks the colour for the pair being built.
	/// </summary>
	Color[] connectionColors = new Color[6]{
		Color.red,
		Color.green,
		Color.blue,
		Color.yellow,
		Color.gray,
		Color.black
	};
	
	void Update()
	{
		if(_selectedButtonOne == null || _selectedButtonTwo == null) return;
		// A match needs the first button's Index to equal the second's matchingIndex, for example
		// Index 2 with matchingIndex 2.
		if(_selectedButtonOne.Index == _selectedButtonTwo.matchingIndex)
		{
			Debug.Log("Correct Match");
			_score++;
		}
		else
		{
			Debug.Log("Incorrect Match");
		}
		_answerIndex++;
		_selectedButtonOne.Locked = true;
		_selectedButtonTwo.Locked = true;
		_selectedButtonOne = null;
		_selectedButtonTwo = null;

		// Six scored pairs end the game.
		if(_answerIndex >= 6)
		{
			PopUpGUIController.instance.showPopup(PopUpType.infoScreenExplicitText, "Game Complete", "You got " + Score.ToString() + " phrases right!");
			GalleryPopUpGUIController.instance.hidePopUp();
		}
	}

	public void SetButton(SayingsButton button)
	{
		if(_selectedButtonOne == null)
		{
			button.connectionIcon.color = connectionColors[_answerIndex];
			_selectedButtonOne = button;
		}
		else if(_selectedButtonOne.tag != button.tag)
		{
			// A button with a different tag completes the pair and takes the first button's
			// colour.
			button.connectionIcon.color = _selectedButtonOne.connectionIcon.color;
			_selectedButtonTwo = button;
		}
		else
		{
			// Tapping the first button again deselects it, while another button with the same tag
			// replaces it.
			if(button == _selectedButtonOne)
			{
				_selectedButtonOne.connectionIcon.color = Color.white;
				_selectedButtonOne = null;
			}
			else
			{
				_selectedButtonOne.connectionIcon.color = Color.white;
				button.connectionIcon.color = connectionColors[_answerIndex];
				_selectedButtonOne = button;
			}
		}
	}

	public void Reset()
	{
		_answerIndex = 0;
		_score = 0;
		_selectedButtonOne = null;
		_selectedButtonTwo = null;
		textMesh.transform.parent.gameObject.SetActive(false);
	}

	public int Score {get{return _score;}}
}

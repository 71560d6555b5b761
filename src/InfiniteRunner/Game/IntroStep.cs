/*
 * Serializable data for one intro step: a background image with its animation, a speech bubble's
 * text, colour and tip position, characters named by prefab that move from a start to an end
 * position with in and out animations, and answers each marked correct or not.
 */
using UnityEngine;

namespace InfiniteRunner.Game
{
	[System.Serializable]
	public class IntroStep
	{
		public string backgroundImage;
		public BackgroundAnimation backgroundAnimation;
		public string characterText;
		public TextBubbleColor textBackColor;
		public SpeechBubbleTipPosition textBackTipPosition;
		public CharacterStep[] characters;
		public GameObject[] characterInstances;
		public IntroStepAnswer[] answers;
	}

	[System.Serializable]
	public class IntroStepAnswer
	{
		public string answerText;
		public bool isCorrect;
	}

	[System.Serializable]
	public class CharacterStep
	{
		public string characterPrefab;
		public Vector3 startingPosition;
		public Vector3 endingPosition;
		public CharacterStepAnimationIn animationIn;
		public CharacterStepAnimationOut animationOut;
	}
}

/*
 * Drives a three-answer trivia screen. setQuiz picks which character image is shown and which of
 * two box sprites marks the default and selected states. showQuestion fills in the texts and
 * clears the selection. The answer setters record one choice and highlight only that box, and the
 * query methods compare that choice with the current question.
 */
using UnityEngine;
using InfiniteRunner.Game;

namespace MiniGames {
public class TriviaGUIManager : MonoBehaviour {
	public tk2dTextMesh questionTitle;
	public tk2dTextMesh answer0;
	public tk2dTextMesh answer1;
	public tk2dTextMesh answer2;

	public tk2dSprite answer0Bkgd;
	public tk2dSprite answer1Bkgd;
	public tk2dSprite answer2Bkgd;

	public tk2dSprite characterImage1;
	public tk2dSprite characterImage2;

	Question currQuestion;
	/// <summary>
	/// setQuiz can swap these two names, and showQuestion and the answer setters use whichever pair
	/// is current.
	/// </summary>
	string DEFAULT_IMAGE = "AnswerBox_Gold";
	string SELECTED_IMAGE = "AnswerBox_Green";

	/// <summary>
	/// The value -1 means no answer is chosen, and isAnyAnswerSelected depends on it.
	/// </summary>
	int selectedAnswerIndex = -1;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}


	public void setQuiz(int quizIndex)
	{
		// Quiz 0 shows gold boxes that turn green when chosen. Any other index swaps the colours,
		// so quizIndex 1 shows green boxes that turn gold.
		if (quizIndex == 0) {
			DEFAULT_IMAGE = "AnswerBox_Gold";
			SELECTED_IMAGE = "AnswerBox_Green";
			characterImage1.gameObject.SetActive(true);
			characterImage2.gameObject.SetActive(false);
			answer0Bkgd.SetSprite(DEFAULT_IMAGE);
			answer1Bkgd.SetSprite(DEFAULT_IMAGE);
			answer2Bkgd.SetSprite(DEFAULT_IMAGE);
		} else {
			DEFAULT_IMAGE = "AnswerBox_Green";
			SELECTED_IMAGE = "AnswerBox_Gold";
			characterImage1.gameObject.SetActive(false);
			characterImage2.gameObject.SetActive(true);
			answer0Bkgd.SetSprite(DEFAULT_IMAGE);
			answer1Bkgd.SetSprite(DEFAULT_IMAGE);
			answer2Bkgd.SetSprite(DEFAULT_IMAGE);
		}
	}

	public void showQuestion(Question question)
	{
		currQuestion = question;
		questionTitle.text = currQuestion.questionText;
		// Indexes 0 to 2 are read directly, so answers needs at least three entries.
		answer0.text = currQuestion.answers[0];
		answer1.text = currQuestion.answers[1];
		answer2.text = currQuestion.answers[2];

		// Clearing the choice stops the previous question's answer from carrying over.
		selectedAnswerIndex = -1;
		answer0Bkgd.SetSprite(DEFAULT_IMAGE);
		answer1Bkgd.SetSprite(DEFAULT_IMAGE);
		answer2Bkgd.SetSprite(DEFAULT_IMAGE);
	}


	public void setAnswer0()
	{
		selectedAnswerIndex = 0;
		answer0Bkgd.SetSprite(SELECTED_IMAGE);
		answer1Bkgd.SetSprite(DEFAULT_IMAGE);
		answer2Bkgd.SetSprite(DEFAULT_IMAGE);
	}

	public void setAnswer1()
	{
		selectedAnswerIndex = 1;
		answer0Bkgd.SetSprite(DEFAULT_IMAGE);
		answer1Bkgd.SetSprite(SELECTED_IMAGE);
		answer2Bkgd.SetSprite(DEFAULT_IMAGE);
	}

	public void setAnswer2()
	{
		selectedAnswerIndex = 2;
		answer0Bkgd.SetSprite(DEFAULT_IMAGE);
		answer1Bkgd.SetSprite(DEFAULT_IMAGE);
		answer2Bkgd.SetSprite(SELECTED_IMAGE);
	}

	public int getSelectedAnswerIndex()
	{
		return selectedAnswerIndex;
	}

	public bool correctAnswerSelected()
	{
		// showQuestion must run first to set currQuestion, and with no choice made -1 is compared
		// with answerIndex.
		return selectedAnswerIndex == currQuestion.answerIndex;
	}

	public bool isAnyAnswerSelected()
	{
		return selectedAnswerIndex != -1;
	}


}
}

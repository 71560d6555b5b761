/*
 * Switches between four mini-games by activating one game object and hiding the others, and runs
 * the two trivia quizzes itself. startGame resets quiz state and loads localized questions for the
 * chosen quiz before showing the first. nextTriviaQuestion advances once an answer is picked and
 * shows a result popup after the last question. The memory and phrase games are handed to their
 * own managers.
 */
using UnityEngine;
using InfiniteRunner.Game;

namespace MiniGames
{
	public class MiniGameManager : MonoBehaviour
	{
		public enum MiniGameType
		{
			QUIZONE, QUIZTWO, MEMORY, PHRASEMATCH
		}

		private const string QUESTION_TITLE_KEY = "trivia{0}.question{1}.title";
		private const string QUESTION_ANSWER_KEY = "trivia{0}.question{1}.answer{2}";
		
		/// <summary>
		/// Only the first instance to wake becomes instance; later ones leave it as it is.
		/// </summary>
		public static MiniGameManager instance=null;

		public int triviaLength;
		public TriviaGUIManager triviaGUIManager;
		public GameObject trivia;
		private int questionIndex=0;

		public SayingGameManager sayingsGameManager;
		public MatchManager matchManager;
		public GameObject match;

		private int correctAnswerCount = 0;

		/// <summary>
		/// Correct answer index for each question, each within the three answer slots; the length
		/// must equal triviaLength or loadQuestions returns null.
		/// </summary>
		private int[] TRIVIA_1_ANSWERS = new int[] { 0, 1, 1, 2, 0};
		private int[] TRIVIA_2_ANSWERS = new int[] { 1, 2, 0, 2, 0};

		private Question[] questions;

		public void Awake(){
			if (instance == null) {
					instance = this;
			}
		}

		// Use this for initialization
		void Start () {
		
		}
	
		// Update is called once per frame
		void Update () {
		
		}

		public void startGame(MiniGameType miniGameType){
			switch(miniGameType){
			case MiniGameType.QUIZONE:
					sayingsGameManager.gameObject.SetActive(false);
					trivia.SetActive(true);
					match.SetActive(false);
					questionIndex = 0;
					correctAnswerCount = 0;
					// If loadQuestions returns null, indexing questions in showQuestionForIndex
					// throws.
					questions = loadQuestions(MiniGameType.QUIZONE);
					showQuestionForIndex(questionIndex);
					triviaGUIManager.setQuiz(0);
					break;
				//Quiz two
			case MiniGameType.QUIZTWO:
					sayingsGameManager.gameObject.SetActive(false);
					trivia.SetActive(true);
					match.SetActive(false);
					questionIndex = 0;
					correctAnswerCount = 0;
					questions = loadQuestions(MiniGameType.QUIZTWO);
					showQuestionForIndex(questionIndex);
					triviaGUIManager.setQuiz(1);
					break;
			case MiniGameType.PHRASEMATCH:
					trivia.SetActive(false);
					match.SetActive(false);
					sayingsGameManager.gameObject.SetActive(true);
					sayingsGameManager.Reset();
					break;
			case MiniGameType.MEMORY:
					sayingsGameManager.gameObject.SetActive(false);
					trivia.SetActive(false);
					match.SetActive(true);
					matchManager.SetupGame();
					break;
			// All four enum values have their own case, so this branch is reached only by a value
			// cast from outside the enum.
			default:
					trivia.SetActive(false);
					match.SetActive(true);

				//Match together game
				break;
			}
		}
		public int getCorrectAnswerCount(){
			return correctAnswerCount;
		}

		private void showQuestionForIndex(int index){
			triviaGUIManager.showQuestion (questions[index]);
		}

		private void nextTriviaQuestion(){
			// Nothing happens until an answer is selected; the score is updated before the index
			// is checked, so the last answer counts toward the popup.
			if(triviaGUIManager.isAnyAnswerSelected()){
				questionIndex++;
				//got answer correct
				if(triviaGUIManager.correctAnswerSelected()){
					correctAnswerCount++;
				}

				if(questionIndex<questions.Length){
					showQuestionForIndex(questionIndex);
				}else{
					Debug.Log("Got answers correct: " + correctAnswerCount);
					// The total shown uses triviaLength, which loadQuestions checked against the
					// answer count.
					PopUpGUIController.instance.showPopup(PopUpType.infoScreenExplicitText,  "Quiz Complete", "You got " + getCorrectAnswerCount() + " out of " + triviaLength + " correct!");
					GalleryPopUpGUIController.instance.hidePopUp();
				}
			}
		}
		
		/**
		 * Loads the localized questions and answers of the given quiz.
		 */
		private Question[] loadQuestions(MiniGameType miniGameType)
		{
			int[] answers;
			int idx;
			switch (miniGameType)
			{
			case MiniGameType.QUIZONE:
				answers = TRIVIA_1_ANSWERS;
				idx = 1;
				break;
			case MiniGameType.QUIZTWO:
				answers = TRIVIA_2_ANSWERS;
				idx = 2;
				break;
			default:
				Debug.LogError ("Error: tried to load questions for invalid mini game type.");
				return null;
			}
			
			if (answers.Length != triviaLength)
			{
				Debug.LogError(string.Format("Error: tried to load answers for invalid quiz length ({0}).", triviaLength));
				return null;
			}
			
			Question[] theQuestions = new Question[triviaLength];

			for (int i = 0; i < triviaLength; i++)
			{
				Question q = new Question();
				q.answerIndex = answers[i];
				
				// Keys combine the quiz number (1 or 2) with zero-based indices: quiz 1, question
				// 0, answer 2 reads trivia1.question0.answer2.
				q.questionText = SmartLocalization.LanguageManager.Instance.GetTextValue(
					string.Format(QUESTION_TITLE_KEY, idx, i));
				
				// The answer count comes from the Question's fixed three-slot array.
				for (int j = 0; j < q.answers.Length; j++)
				{
					q.answers[j] = SmartLocalization.LanguageManager.Instance.GetTextValue(
						string.Format(QUESTION_ANSWER_KEY, idx, i, j));
				}
				
				theQuestions[i] = q;
			}
			
			return theQuestions;
		}
	}

	/**
	 * A class to represent multiple-choice quiz questions We can make use of more variations if need be later on.
	 */
	public class Question
	{
		/// <summary>
		/// Every question has exactly three answer slots, and answerIndex points into them.
		/// </summary>
		private const int NUM_ANSWERS_PER_Q = 3;

		public string questionText;
		public string[] answers = new string[NUM_ANSWERS_PER_Q];

		public int answerIndex;
	}
}

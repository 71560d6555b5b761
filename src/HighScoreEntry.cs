using UnityEngine;
using InfiniteRunner.Parse;

public class HighScoreEntry : MonoBehaviour
{
	public void viewForHighScore(HighScore highScore) { throw new System.NotImplementedException(); }
}

using UnityEngine;
using InfiniteRunner.Parse;

/// <summary>
/// A row of the leaderboard (HighScorePanel's prefab): rank, biker name and score, with the
/// highlight shown only on the player's own row.
/// </summary>
public class HighScoreEntry : MonoBehaviour
{
	public tk2dTextMesh rankText;
	public tk2dTextMesh nameText;
	public tk2dTextMesh scoreText;
	public GameObject playerHighlight;

	public void viewForHighScore(HighScore highScore)
	{
		rankText.text = highScore.Rank.ToString();
		nameText.text = highScore.BikerName;
		scoreText.text = highScore.Score.ToString();
		playerHighlight.SetActive(highScore.isPlayer);
	}
}

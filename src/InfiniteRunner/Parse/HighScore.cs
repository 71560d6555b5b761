/*
 * Holds one leaderboard row and builds it from a string-keyed dictionary, copying only keys that
 * are present with non-null values. Setting BikerName compares it with the local player's name
 * from DataManager and marks a matching row as the player's.
 */
using UnityEngine;
using System.Collections.Generic;
using InfiniteRunner.Game;
namespace InfiniteRunner.Parse{
public class HighScore {
	public const string FACEBOOKID_KEY = "facebookId";
	public const string BIKERNAME_KEY = "bikername";
	public const string RANK_KEY = "rank";
	public const string SCORE_KEY = "score";
	public const string BIKERUSED_KEY = "bikerused";
	
	private string _BikerName;
	private string _FacebookId;
	
	public bool isPlayer = false;
	public long BikerUsed = -1;
	
	/// <summary>
	/// Assigns the field directly, skipping the setter's name check, so isPlayer stays false.
	/// </summary>
	public HighScore() {
		_BikerName = string.Empty;
	}
	
	public HighScore(string bikerName, long rank, long score) {
		BikerName = bikerName;
		Rank = rank;
		Score = score;
	}
	
	public string FacebookId {
		get { return _FacebookId; }
		set { _FacebookId = value; }
	}
	
	public long Rank { get; set; }
	
	public long Score { get; set; }
	
	public string BikerName {
		get { return _BikerName; }
		// Only ever sets isPlayer to true, so renaming a matching row leaves the flag on;
		// DataManager.instance must exist.
		set {
			_BikerName = value;
			if(_BikerName == DataManager.instance.getBikerName()){
				this.isPlayer = true;
			}
		}
	}
	
	public static HighScore FromDictionary(Dictionary<string, object> dict) {
		HighScore highScore = new HighScore();
		if (dict.ContainsKey(FACEBOOKID_KEY) && dict[FACEBOOKID_KEY] != null) {
			highScore.FacebookId = (string)dict[FACEBOOKID_KEY];
		}
		if (dict.ContainsKey(BIKERNAME_KEY) && dict[BIKERNAME_KEY] != null) {
			highScore.BikerName = (string)dict[BIKERNAME_KEY];
		}
		if (dict.ContainsKey(RANK_KEY) && dict[RANK_KEY] != null) {
			// Unboxing requires a boxed long; any other numeric type here throws
			// InvalidCastException.
			highScore.Rank = (long)dict[RANK_KEY];
		}
		if (dict.ContainsKey(SCORE_KEY) && dict[SCORE_KEY] != null) {
			highScore.Score = (long)dict[SCORE_KEY];
		}
		if (dict.ContainsKey(BIKERUSED_KEY) && dict[BIKERUSED_KEY] != null) {
			highScore.BikerUsed = (long)dict[BIKERUSED_KEY];
		}
		
		return highScore;
	}
}
}

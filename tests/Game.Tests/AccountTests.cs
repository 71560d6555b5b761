// The online account: sign-up with a biker name on the first start, log-in on later starts, the
// save file uploaded; the leaderboards: an episode's scores ranked, the player's row marked.
using System.Collections.Generic;
using System.IO;
using InfiniteRunner.Game;
using Parse;
using UnityEngine;
using Xunit;

public class AccountTests : Session
{
	const string Rows = "HighScorePanel/highScoreParent/HighScoreRow(Clone)";

	string Server { get { return Path.Combine(DataFolder, "parse-server"); } }

	/// <summary>A new start of the program: nobody is signed in to the server yet.</summary>
	void SignOut()
	{
		ParseClient.DataFolder = Server;
	}

	[Fact]
	public void FirstStartSignsUpLaterStartsLogInAndTheSaveIsUploaded()
	{
		Start("MAIN");
		string user = Data.getUserName(), biker = Data.getBikerName();
		Assert.Matches("^Biker [A-Z]{4}$", biker);
		Assert.Equal(user, ParseUser.CurrentUser.Username);
		Assert.DoesNotContain("bikerName", File.ReadAllText(Path.Combine(DataFolder, "userdata.dat")));

		// A change of the save uploads it, once 10 s have passed since the last upload.
		float lastUpload = ParseDataManager.instance.uploadRoutineLastTime;
		Do("wait 11");
		Do("tap AudioMusicOff");
		Assert.True(ParseDataManager.instance.uploadRoutineLastTime > lastUpload);

		// A second start logs in as the saved user: a sign-up would bring a new user and biker name.
		SignOut();
		Start("MAIN");
		Assert.Equal(user, ParseUser.CurrentUser.Username);
		Assert.Equal(biker, Data.getBikerName());
		Assert.False(Data.getAudioMusicOn());
		Assert.Null(Shown("PopUp/title"));

		// A server that lost the account refuses the log-in; a change of the save then uploads
		// nothing, and a later one may try again.
		SignOut();
		Directory.Delete(Server, true);
		Start("MAIN");
		Assert.Null(ParseUser.CurrentUser);
		Do("tap AudioMusicOn");
		Assert.True(ParseDataManager.instance.uploadRoutineFinished);
	}

	void Rival(string name, long score)
	{
		ParseUser rival = new ParseUser { Username = name, Password = "secret" };
		rival.SignUpAsync().Wait();
		rival["bikername"] = name;
		rival.SaveAsync().Wait();
		ParseCloud.CallFunctionAsync<string>("uploadGameScore", new Dictionary<string, object> { { "score", score }, { "currentLevel", 1 }, { "bikerused", 0 } }).Wait();
	}

	[Fact]
	public void LeaderboardsRankTheEpisodesScoresAndMarkThePlayersRow()
	{
		Rival("Rider A", 900);
		Rival("Rider B", 300);
		SignOut();
		StartAt(TutorialIntroState.tutorialDone);
		Data.ResetRunValues();
		Data.AddToScore(500);
		EngineHost.Run(() => Data.GameOver(false));
		Assert.Equal(500, Data.GetHighScore(0));

		Do("tap DropDownMenuToggle");
		Do("tap HighScoresOpen");
		Do("wait 0.1");
		Assert.Equal("\"Streets on Fire\"", Shown("HighScorePanel/EpisodeNameText"));
		Assert.Equal("\"1\" \"Rider A\" \"900\"", Shown(Rows + "[0]/rankText") + " " + Shown(Rows + "[0]/nameText") + " " + Shown(Rows + "[0]/scoreText"));
		Assert.Equal("\"" + Data.getBikerName() + "\"", Shown(Rows + "[1]/nameText"));
		Assert.Equal("\"3\"", Shown(Rows + "[2]/rankText"));
		Assert.Null(Shown(Rows + "[0]/playerHighlight"));
		Assert.Equal("[HighScore_Player]", Shown(Rows + "[1]/playerHighlight"));

		Do("tap HighScoresFriends");
		Do("wait 0.1");
		Assert.Equal("\"" + Data.getBikerName() + "\"", Shown(Rows + "/nameText"));
		Assert.Equal("[HighScore_InviteMore]", Shown("HighScorePanel/FriendsInvitePanel2"));
		Do("tap HighScoresClose");
		Assert.Null(Shown(Rows + "/nameText"));
	}
}

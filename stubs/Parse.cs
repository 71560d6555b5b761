// Stand-in for the Parse Unity SDK: the game's server is not here, so a plain local stand-in keeps users, their fields
// and files, and high scores in a folder on this machine, and runs the cloud functions the game calls on that data.
// Every call answers with an already-completed task (not the real SDK).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;

namespace Parse
{
	public class ParseException : Exception
	{
		public ParseException(string message) : base(message)
		{
		}
	}

	public class ParseFile
	{
		internal string Name;
		internal byte[] Data;

		public ParseFile(string name, byte[] data)
		{
			Name = name;
			Data = data;
		}
	}

	public class ParseACL
	{
		public bool PublicReadAccess { get; set; }
		public bool PublicWriteAccess { get; set; }

		public ParseACL(ParseUser owner)
		{
		}
	}

	public abstract class ParseObject
	{
		internal Dictionary<string, object> fields = new Dictionary<string, object>();

		public object this[string key]
		{
			get { return fields[key]; }
			set { fields[key] = value; }
		}

		public ParseACL ACL { get; set; }

		public abstract Task SaveAsync();
	}

	public class ParseUser : ParseObject
	{
		public static ParseUser CurrentUser { get; internal set; }
		public string Username { get; set; }
		public string Password { internal get; set; }

		/// <summary>
		/// Fails on an unknown user or a wrong password; on success the user is CurrentUser.
		/// </summary>
		public static Task<ParseUser> LogInAsync(string username, string password)
		{
			ParseUser user = ParseClient.Load(username);
			if (user == null || user.Password != password)
			{
				return Task.FromException<ParseUser>(new ParseException("Invalid username/password."));
			}
			CurrentUser = user;
			return Task.FromResult(user);
		}

		/// <summary>
		/// Fails if the username is taken; on success the user is stored and becomes CurrentUser.
		/// </summary>
		public Task SignUpAsync()
		{
			if (File.Exists(ParseClient.UserFile(Username)))
			{
				return Task.FromException(new ParseException("Username " + Username + " already taken."));
			}
			ParseClient.Save(this);
			CurrentUser = this;
			return Task.CompletedTask;
		}

		/// <summary>
		/// Stores the fields of the logged-in user; any other user fails.
		/// </summary>
		public override Task SaveAsync()
		{
			if (this != CurrentUser)
			{
				return Task.FromException(new ParseException("Only the logged-in user can be saved."));
			}
			ParseClient.Save(this);
			return Task.CompletedTask;
		}
	}

	/// <summary>
	/// The server's folder: user-NAME.json per user (password and fields), file-NAME-FILENAME per ParseFile field,
	/// scores.json with each user's best score per level.
	/// </summary>
	public static class ParseClient
	{
		static string dataFolder;

		/// <summary>
		/// Defaults to Application.persistentDataPath/parse-server. Setting it means another server, on which
		/// nobody is logged in yet, so it also clears ParseUser.CurrentUser.
		/// </summary>
		public static string DataFolder
		{
			get { return dataFolder ?? Path.Combine(UnityEngine.Application.persistentDataPath, "parse-server"); }
			set { dataFolder = value; ParseUser.CurrentUser = null; }
		}

		class UserRecord
		{
			public string Username { get; set; }
			public string Password { get; set; }
			public Dictionary<string, string> Fields { get; set; }
		}

		internal static string UserFile(string username)
		{
			return Path.Combine(DataFolder, "user-" + username + ".json");
		}

		internal static void Save(ParseUser user)
		{
			Directory.CreateDirectory(DataFolder);
			UserRecord record = new UserRecord { Username = user.Username, Password = user.Password, Fields = new Dictionary<string, string>() };
			foreach (KeyValuePair<string, object> field in user.fields)
			{
				ParseFile file = field.Value as ParseFile;
				record.Fields[field.Key] = file == null ? Convert.ToString(field.Value, CultureInfo.InvariantCulture) : "file-" + user.Username + "-" + file.Name;
				if (file != null)
				{
					File.WriteAllBytes(Path.Combine(DataFolder, record.Fields[field.Key]), file.Data);
				}
			}
			File.WriteAllText(UserFile(user.Username), JsonSerializer.Serialize(record));
		}

		/// <summary>
		/// Null for an unknown user. Fields come back as text; a file field as the name of its file in the folder.
		/// </summary>
		internal static ParseUser Load(string username)
		{
			if (!File.Exists(UserFile(username)))
			{
				return null;
			}
			UserRecord record = JsonSerializer.Deserialize<UserRecord>(File.ReadAllText(UserFile(username)));
			ParseUser user = new ParseUser { Username = record.Username, Password = record.Password };
			user.fields = record.Fields.ToDictionary(field => field.Key, field => (object)field.Value);
			return user;
		}
	}

	public static class ParseCloud
	{
		class ScoreRecord
		{
			public string Username { get; set; }
			public long Level { get; set; }
			public long Score { get; set; }
			public long BikerUsed { get; set; }
		}

		static string ScoresFile
		{
			get { return Path.Combine(ParseClient.DataFolder, "scores.json"); }
		}

		static List<ScoreRecord> LoadScores()
		{
			return File.Exists(ScoresFile) ? JsonSerializer.Deserialize<List<ScoreRecord>>(File.ReadAllText(ScoresFile)) : new List<ScoreRecord>();
		}

		/// <summary>
		/// Runs one of the game's cloud functions for ParseUser.CurrentUser. Fails with a ParseException for an
		/// unknown function or when nobody is logged in.
		/// </summary>
		public static Task<T> CallFunctionAsync<T>(string name, IDictionary<string, object> parameters)
		{
			ParseUser user = ParseUser.CurrentUser;
			if (user == null)
			{
				return Task.FromException<T>(new ParseException("No user is logged in."));
			}
			object result;
			switch (name)
			{
			case "uploadGameScore":
				result = UploadScore(user, Convert.ToInt64(parameters["currentLevel"]), Convert.ToInt64(parameters["score"]), Convert.ToInt64(parameters["bikerused"]));
				break;
			case "downloadGameScoresNew":
				result = Ranking(user, Convert.ToInt64(parameters["currentLevel"]), null);
				break;
			case "downloadFriendsScores":
				result = Ranking(user, Convert.ToInt64(parameters["currentLevel"]), parameters["friends"] as IEnumerable<string> ?? new string[0]);
				break;
			case "updateFacebookIdNew":
				user["facebookId"] = parameters["facebookId"];
				user["facebookName"] = parameters["facebookName"];
				ParseClient.Save(user);
				result = "Facebook id saved";
				break;
			default:
				return Task.FromException<T>(new ParseException("No cloud function named " + name));
			}
			return Task.FromResult((T)result);
		}

		/// <summary>
		/// Keeps only the user's best score for the level.
		/// </summary>
		static string UploadScore(ParseUser user, long level, long score, long bikerUsed)
		{
			List<ScoreRecord> scores = LoadScores();
			ScoreRecord best = scores.FirstOrDefault(s => s.Username == user.Username && s.Level == level);
			if (best != null && best.Score >= score)
			{
				return "Score kept: " + best.Score;
			}
			scores.Remove(best);
			scores.Add(new ScoreRecord { Username = user.Username, Level = level, Score = score, BikerUsed = bikerUsed });
			Directory.CreateDirectory(ParseClient.DataFolder);
			File.WriteAllText(ScoresFile, JsonSerializer.Serialize(scores));
			return "Score saved: " + score;
		}

		/// <summary>
		/// The level's scores, best first with rank 1; with friends, only users whose facebookId is among them, plus
		/// the current user.
		/// </summary>
		static List<object> Ranking(ParseUser user, long level, IEnumerable<string> friends)
		{
			List<object> ranking = new List<object>();
			foreach (ScoreRecord score in LoadScores().Where(s => s.Level == level).OrderByDescending(s => s.Score))
			{
				ParseUser player = ParseClient.Load(score.Username);
				string facebookId = Field(player, "facebookId");
				if (friends != null && score.Username != user.Username && (facebookId == null || !friends.Contains(facebookId)))
				{
					continue;
				}
				ranking.Add(new Dictionary<string, object> {
					{ "bikername", Field(player, "bikername") },
					{ "facebookId", facebookId },
					{ "rank", (long)(ranking.Count + 1) },
					{ "score", score.Score },
					{ "bikerused", score.BikerUsed }
				});
			}
			return ranking;
		}

		static string Field(ParseUser player, string key)
		{
			return player != null && player.fields.ContainsKey(key) ? (string)player.fields[key] : null;
		}
	}
}

/*
 * Keeps a Parse user session and exchanges game data with Parse cloud functions. On start it logs
 * in with locally stored credentials, or signs up a new account with random credentials and stores
 * them once its access rules are saved. Score uploads and downloads call named cloud functions;
 * downloaded lists are turned into HighScore objects, sorted by rank and handed to subscribers of
 * highScoresUpdated. The local save file is attached to the current user by a coroutine that
 * uploadSaveFile starts, guarded by the public finished flag and a 10-second gap between starts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Parse;
using UnityEngine;
using InfiniteRunner.Game;
using InfiniteRunner.Parse;

namespace InfiniteRunner.Game
{
    /// <summary>
    /// The Data Manager also acts as a container between the main game and other views for posting global/friends highscores.
    /// It contains methods to download highscores, to which other views subscribe to the relevant event.
    /// </summary>
    public class ParseDataManager : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake by the first instance only; any later instance leaves it pointing at the
        /// first.
        /// </summary>
        public static ParseDataManager instance;

        /// <summary>
        /// The friends flag tells subscribers whether the list came from the friends download
        /// (true) or the global one (false).
        /// </summary>
        public delegate void GlobalHighScoresHandler(List<HighScore> scores, bool friends);
        public event GlobalHighScoresHandler highScoresUpdated;

        /// <summary>
        /// Shared by every instance and seeded from the current tick count cast to int.
        /// </summary>
        private static System.Random random = new System.Random((int)DateTime.Now.Ticks);
        
        public Coroutine uploadRoutine;
        /// <summary>
        /// Starts true so the first uploadSaveFile call can start the coroutine; the coroutine
        /// clears it while it runs.
        /// </summary>
        public bool uploadRoutineFinished = true;
        /// <summary>
        /// Starts at 0, so no upload can start until Time.time passes 10 seconds.
        /// </summary>
        public float uploadRoutineLastTime = 0f;

        /// <summary>
        /// Builds size uppercase letters: 26 * NextDouble() + 65 floors to 65..90, A to Z; for
        /// example NextDouble 0.5 gives 78, the letter N.
        /// </summary>
        string RandomString(int size)
        {
            StringBuilder builder = new StringBuilder();
            char ch;
            for (int i = 0; i < size; i++)
            {
                ch = Convert.ToChar(Convert.ToInt32(Math.Floor(26 * random.NextDouble() + 65)));
                builder.Append(ch);
            }

            return builder.ToString();
        }

        public void Awake()
        {
            if (instance == null)
            {
                instance = this;
            }
        }

        // Use this for initialization
        void Start()
        {
            createOrLoginUser();
        }

        // Update is called once per frame
        void Update()
        {
        }

        /// <summary>
        /// Takes one of three paths: a current user means nothing to do, a stored password means
        /// log in with the stored name and password, and otherwise a new account is signed up.
        /// </summary>
        private void createOrLoginUser()
        {

            if (ParseUser.CurrentUser != null)
            {
                if (Debug.isDebugBuild) Debug.Log("User Already Logged In");
            }
            else
            {
                if (DataManager.instance.getPassword().Length > 0)
                {
                    if (Debug.isDebugBuild) Debug.Log("User Log In Called");
                    string username = DataManager.instance.getUserName();
                    string password = DataManager.instance.getPassword();
                    // Login
                    var loginTask = ParseUser.LogInAsync(username, password);
                }
                else
                {
                    // The username and password are fresh GUID strings, so every sign-up attempt,
                    // including a retry, uses new credentials.
                    string username = Guid.NewGuid().ToString();
                    string password = Guid.NewGuid().ToString();
                    string installID = Guid.NewGuid().ToString();
                    

                    // Create
                    if (Debug.isDebugBuild) Debug.Log("User Sign Up Called");
                    var user = new ParseUser()
                    {
                        Username = username,
                        Password = password
                    };
                    var signupTask = user.SignUpAsync().ContinueWith(t => {
                        
                        if (t.IsFaulted || t.IsCanceled)
                        {
                            // the sign up failed, try again in 10 seconds
                            Debug.Log("User Sign Up Failed");
                            // Waits 10000 ms, then runs the whole method again, which re-checks
                            // the session before signing up once more.
                            Task.Delay(10000).ContinueWith(t3 => createOrLoginUser());
                        }
                        else
                        {
                            // sign up was successful
                            Debug.Log("User Signed Up");
                            //bikername
                            String bikerName = "Biker " + RandomString(4);
                            // The random name is stored both on the user object and locally, but
                            // reaches the server only through the SaveAsync below.
                            user["bikername"] = bikerName;

                            //save biker name to player prefs
                            DataManager.instance.setBikerName(bikerName);

                            // Gives the current user access and turns off public read and write
                            // before saving.
                            ParseACL userACL = new ParseACL(ParseUser.CurrentUser);
                            userACL.PublicReadAccess = false;
                            userACL.PublicWriteAccess = false;
                            user.ACL = userACL;

                            user.SaveAsync().ContinueWith(t2 =>
                            {
                                if (t2.IsFaulted || t2.IsCanceled)
                                {
                                }
                                else
                                {
                                    Debug.Log("User Permissions Set");

                                    //save the username and password locally
                                    DataManager.instance.setUserName(username);
                                    // The credentials and install ID are written locally only
                                    // after the second save succeeds, so a later start finds the
                                    // password and takes the login path.
                                    DataManager.instance.setPassword(password);
                                    DataManager.instance.setInstallID(installID);
                                }
                            }); // SaveAsync
                        }
                    }); //SignUpAsync
                }

            }
        }

        private void checkAndUploadGame()
        {
        }
        public void SaveFacebookId(string id, string name)
        {
            var dictionary = new Dictionary<string, object>
            {
                { "facebookId", id },
                { "facebookName", name }
            };

            // Failures are only logged in debug builds; on success the returned string is ignored.
            ParseCloud.CallFunctionAsync<string>("updateFacebookIdNew", dictionary).ContinueWith(t =>
            {
                if (t.IsFaulted)
                {
                    foreach (var e in t.Exception.InnerExceptions)
                    {
                        ParseException error = (ParseException)e;


                        if (Debug.isDebugBuild) Debug.Log(error.Message);
                    }
                }
            });

        }
        /// <summary>
        /// The level is sent one higher than given: level 0 is sent as currentLevel 1.
        /// </summary>
        public void uploadHighScore(int score, int level)
        {
            var dictionary = new Dictionary<string, object>
            {
                { "score", score },
                { "currentLevel", level + 1 },
                { "bikerused", DataManager.instance.GetSelectedCharacter() }
            };

            ParseCloud.CallFunctionAsync<string>("uploadGameScore", dictionary).ContinueWith(t =>
            {
                if (t.IsFaulted)
                {
                    foreach (var e in t.Exception.InnerExceptions)
                    {
                        ParseException error = (ParseException)e;
                        Debug.Log(error.Message);
                    }
                }
            });
        }
        /// <summary>
        /// Sends level as given; results go to HighScoreUpdated with friends set to false.
        /// </summary>
        public void downloadGlobalHighscores(int level)
        {
            var dictionary = new Dictionary<string, object>
            {
                { "currentLevel", level }
            };
            ParseCloud.CallFunctionAsync<List<object>>("downloadGameScoresNew", dictionary).ContinueWith(t =>
            {
                if (t.IsFaulted)
                {
                    foreach (var e in t.Exception.InnerExceptions)
                    {
                        ParseException error = (ParseException)e;
                        Debug.Log(error.Message);
                    }
                }
                else
                {
                    Debug.Log("Got highscores");
                    HighScoreUpdated(t.Result, false);
                }
            });

        }
        /// <summary>
        /// Sends the friend ID array and level; results go to HighScoreUpdated with friends set to
        /// true.
        /// </summary>
        public void downloadFriendsHighscores(string[] friendIds, int level)
        {
            var dictionary = new Dictionary<string, object>
            {
                { "friends", friendIds},
                {"currentLevel", level }
            };
            ParseCloud.CallFunctionAsync<List<object>>("downloadFriendsScores", dictionary).ContinueWith(t =>
            {
                if (t.IsFaulted)
                {
                    foreach (var e in t.Exception.InnerExceptions)
                    {
                        ParseException error = (ParseException)e;
                        Debug.Log(error.Message);
                    }
                }
                else
                {
                    Debug.Log("Got highscores");
                    HighScoreUpdated(t.Result, true);
                }
            });


        }
        /// <summary>
        /// Each item must be a dictionary that HighScore.FromDictionary can read.
        /// </summary>
        private void HighScoreUpdated(List<object> scores, bool friends)
        {
            Debug.Log("processing highscores");
            List<HighScore> parsedScore = new List<HighScore>();
            try
            {
                foreach (var s in scores)
                {
                    var dictionary = (Dictionary<string, object>)s;

                    HighScore scoreItem = HighScore.FromDictionary(dictionary);

                    parsedScore.Add(scoreItem);
                }
                // Sorts ascending by rank: ranks 3, 1, 2 become 1, 2, 3.
                parsedScore.Sort((p1, p2) => p1.Rank.CompareTo(p2.Rank));
            }
            finally
            {
                // In finally, so subscribers are notified even when a cast or parse throws; they
                // then get the items parsed so far, unsorted, and the exception still leaves the
                // method.
                if (highScoresUpdated != null) highScoresUpdated(parsedScore, friends);
            }

        }


        //SaveFile Upload / Download Functionality
        public void uploadSaveFile()
        {
            // Starts only when no upload is running and more than 10 seconds have passed since the
            // last start: last start at 5.0, a call at 14.0 is skipped, one at 15.5 runs.
            if (uploadRoutineFinished && Time.time - uploadRoutineLastTime > 10f)
            {
                uploadRoutineLastTime = Time.time;
                uploadRoutine = StartCoroutine(uploadSaveDataAsync());
            }
        }
        private IEnumerator uploadSaveDataAsync()
        {
            // Cleared first so uploadSaveFile will not start a second coroutine while this one
            // waits on the save.
            uploadRoutineFinished = false;
            //	File:
            string fileName = "userdata.dat";

            // Only a logged-in user can hold the file; without one the upload is skipped, and the
            // next change of the save tries again.
            if (File.Exists(Application.persistentDataPath + "/" + fileName) && ParseUser.CurrentUser != null)
            {
                byte[] data = File.ReadAllBytes(Application.persistentDataPath + "/" + fileName);
                // The whole file is read into memory and sent under its local file name.
                ParseFile file = new ParseFile("userdata.dat", data);

                var user = ParseUser.CurrentUser;
                user["newSaveData"] = file;

                Task saveTask = user.SaveAsync();
                // Waits frame by frame until the save completes, so the finished flag is set only
                // after it.
                while (!saveTask.IsCompleted)
                    yield return new WaitForEndOfFrame();
            }
            // Set whether the save succeeded, failed or was skipped, so only the 10-second gap
            // limits the next upload.
            uploadRoutineFinished = true;
            yield return new WaitForEndOfFrame();
        }
        public void downloadSaveFile()
        {
        }

    }
}

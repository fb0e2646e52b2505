/*
 * Implements ILeaderboard on the Facebook Unity SDK. Init starts the SDK and, once it is ready,
 * activates the app and logs in with read permissions. Each fetch sends a Graph API request and
 * stores the caller's delegate in a field until the matching callback parses the response and
 * invokes it. A new fetch of the same kind overwrites the stored delegate, so a pending response
 * goes to the newest one. Posting a score needs the publish_actions permission, and a publish
 * login is requested first when it is missing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using static Constants;

public class FacebookLeaderboard : ILeaderboard
{
    private const string APP_ID = "YOUR_FACEBOOK_APP_ID";

    private string username = String.Empty;
    private List<ILeaderboardEntry> _leaderboardScores;
    private OnScoresRetrievedDelegate scoresRetrievedDelegateHolder;
    private OnUserScoreRetrievedDelegate userScoreRetrievedDelegateHolder;
    private OnUserNameRetrievedDelegate userNameRetrievedDelegateHolder;

    public FacebookLeaderboard()
    {

    }

    // Initialize FB SDK
    public void Init()
    {
        if (!FB.IsInitialized)
        {
            // InitCallback continues with activation and read login once the SDK finishes;
            // OnHideUnity only logs when the game is hidden or shown.
            FB.Init(InitCallback, OnHideUnity);
        }
        else
        {
            FB.ActivateApp();
        }
    }

    public void PostScore(string name, int score)
    {
        // Without the publish permission, this requests it and retries once after login; if the
        // permission is still missing, the score is not posted. The name is not sent, because the
        // static overload posts only the number.
        if (FacebookLeaderboard.HasPublishActions)
        {
            PostScore(score);
        }
        else
        {
            LoginWithPublish(() =>
            {
                if (FacebookLeaderboard.HasPublishActions)
                {
                    this.PostScore(name, score);
                }
            });
        }
    }

    public void FetchScores(OnScoresRetrievedDelegate onScoresRetrieved)
    {
        // When the SDK is not initialized or the user is not logged in, this only logs, and the
        // delegate is never called.
        if (FB.IsInitialized && FB.IsLoggedIn)
        {
            scoresRetrievedDelegateHolder = onScoresRetrieved;
            FB.API("/app/scores?fields=score,user.limit(20)", HttpMethod.GET, GetScoresCallback);
        }
        else
        {
            Debug.Log("Facebook not initialized or logged in. Not fetching score");
        }
    }

    public void FetchUserScore(OnUserScoreRetrievedDelegate onUserScoreRetrieved)
    {
        if (FB.IsInitialized && FB.IsLoggedIn)
        {
            userScoreRetrievedDelegateHolder = onUserScoreRetrieved;
            // Uses the same app-wide score query as FetchScores; the callback then selects the
            // current user's entry.
            FB.API("/app/scores?fields=score,user.limit(20)", HttpMethod.GET, GetUserScoreCallback);
        }
        else
        {
            Debug.Log("Facebook not initialized or logged in. Not fetching score");
        }
    }

    public void FetchUserName(OnUserNameRetrievedDelegate onUserNameRetrieved)
    {
        // Skips without logging when not logged in, and the delegate is not called.
        if (FB.IsInitialized && FB.IsLoggedIn)
        {
            userNameRetrievedDelegateHolder = onUserNameRetrieved;
            FB.API("/me?fields=id,first_name", HttpMethod.GET, GetUserNameCallback);
        }
    }

    public bool isConnected()
    {
        return FB.IsLoggedIn;
    }

    public void LoginWithRead(Action callback = null)
    {
        // The callback runs whether or not login succeeded, so callers must check isConnected
        // themselves.
        FB.LogInWithReadPermissions(FacebookConstants.FBReadPermissions, (ILoginResult result) =>
            {
                if (FB.IsLoggedIn)
                {
                    Debug.Log("User is logged in");
                    Debug.Log(Facebook.Unity.Utilities.ToCommaSeparateList(AccessToken.CurrentAccessToken.Permissions));
                }
                else
                {
                    Debug.LogError("User is not logged in!");
                }
                if (callback != null)
                {
                    callback();
                }
            });
    }

    public void LoginWithPublish(Action callback = null)
    {
        FB.LogInWithPublishPermissions(FacebookConstants.FBPublishPermissions, (ILoginResult result) =>
            {
                if (FB.IsLoggedIn)
                {
                    Debug.Log("User is logged in");
                    Debug.Log(Facebook.Unity.Utilities.ToCommaSeparateList(AccessToken.CurrentAccessToken.Permissions));
                }
                else
                {
                    Debug.LogError("User is not logged in!");
                }
                if (callback != null)
                {
                    callback();
                }
            });
    }

    // Callback for initialising FB SDK
    private void InitCallback()
    {
        if (FB.IsInitialized)
        {
            FB.ActivateApp();
            LoginWithRead();
        }
        else
        {
            Debug.Log("Failed to Initialize the Facebook SDK");
        }
    }

    private void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            Debug.Log("Need to pause the game");
        }
        else
        {
            Debug.Log("Resuming game");
        }
    }
    
    private void GetUserScoreCallback(IGraphResult result)
    {
        // On a Graph error this logs and returns, and the delegate is not called.
        if (result.Error != null)
        {
            Debug.Log(result.Error);
            return;
        }
        List<object> scoresList = new List<object>();
        // Reported as 0 when the response has no data or no entry matches the current user; if
        // several entries match, the last one wins.
        int userScore = 0;

        if (result.ResultDictionary.TryGetValue("data", out object data))
        {
            scoresList = (List<object>)data;
        }
        foreach (object score in scoresList)
        {
            // Each entry must be a dictionary with a user dictionary holding an id and a score
            // convertible to int; any other shape throws a cast or key exception.
            var entry = (Dictionary<string, object>)score;
            var user = (Dictionary<string, object>)entry["user"];

            string userId = (string)user["id"];
            int s = Convert.ToInt32(entry["score"]);

            if (String.Equals(userId, AccessToken.CurrentAccessToken.UserId))
            {
                userScore = s;
            }
        }
        userScoreRetrievedDelegateHolder(userScore);
    }

    private void GetScoresCallback(IGraphResult result)
    {
        if (result.Error != null)
        {
            Debug.Log(result.Error);
            return;
        }

        Debug.Log(result.RawResult);
        List<object> scoresList = new List<object>();

        // A response without data yields an empty list, so the delegate receives zero entries.
        if (result.ResultDictionary.TryGetValue("data", out object data))
        {
            scoresList = (List<object>)data;
        }
        List<ILeaderboardEntry> leaderboardEntries = ParseScoresData(scoresList);

        scoresRetrievedDelegateHolder(leaderboardEntries);
    }

    private void GetUserNameCallback(IGraphResult result)
    {
        if (result.Error != null)
        {
            Debug.Log(result.Error);
            return;
        }
        // Only first_name is passed on; if it is absent, the delegate is not called.
        if (Facebook.Unity.Utilities.TryGetValue(result.ResultDictionary, "first_name", out string firstName))
        {
            userNameRetrievedDelegateHolder(firstName);
        }
    }

    /// <summary>
    /// Keeps the response order; each entry needs user.name and a score convertible to int.
    /// </summary>
    static List<ILeaderboardEntry> ParseScoresData(List<object> scoresData)
    {
        List<ILeaderboardEntry> leaderboard = new List<ILeaderboardEntry>();
        foreach (object score in scoresData)
        {
            var entry = (Dictionary<string, object>)score;
            var user = (Dictionary<string, object>)entry["user"];

            string userId = (string)user["id"];
            string userName = (string)user["name"];
            int s = Convert.ToInt32(entry["score"]);

            leaderboard.Add(new FacebookScoreEntry(userName, s));
        }
        return leaderboard;
    }

    public static void PostScore(int score)
    {
        if (FacebookLeaderboard.HasPublishActions)
        {
            var dict = new Dictionary<string, string>();
            dict["score"] = score.ToString();

            // Sends the score as a string form field to the current user's scores endpoint.
            FB.API("/me/scores", HttpMethod.POST, PostScoreCallback, dict);
        }
    }

    static void PostScoreCallback(IGraphResult result)
    {

        Debug.Log("PostScoreCallback result: " + result.RawResult);
    }

    /// <summary>
    /// False when logged out; otherwise true only if the current access token's permissions, read
    /// as a List&lt;string&gt;, contain publish_actions.
    /// </summary>
    public static bool HasPublishActions
    {
        get
        {
            // If the user is unauthenticated, return false
            if (!FB.IsLoggedIn)
                return false;

            // Try get the publish actions permission and return true if found    
            return (AccessToken.CurrentAccessToken.Permissions as List<string>).Contains("publish_actions");
        }
        private set
        {
        }
    }

    /// <summary>
    /// Builds BasicLeaderboardEntry items from data in response order; when ResultDictionary is
    /// null, it logs and returns an empty list.
    /// </summary>
    private List<ILeaderboardEntry> ParseFetchScoreResult(IGraphResult result)
    {
        List<ILeaderboardEntry> leaderboard = new List<ILeaderboardEntry>();

        if (result.ResultDictionary != null)
        {
            List<object> list = (List<object>)result.ResultDictionary["data"];
            for (int i = 0; i < list.Count; i++)
            {
                Dictionary<string, object> item = (Dictionary<string, object>)list[i];
                int score = Convert.ToInt32(item["score"]);
                Dictionary<string, object> user = (Dictionary<string, object>)item["user"];
                string userName = (string)user["name"];
                leaderboard.Add(new BasicLeaderboardEntry(userName, score));
            }
        }
        else
        {
            Debug.Log("result.ResultDictionary null");
        }

        return leaderboard;
    }

    /// <summary>
    /// Entry type returned by ParseScoresData, with the same shape as BasicLeaderboardEntry.
    /// </summary>
    private class FacebookScoreEntry : ILeaderboardEntry
    {
        public string DisplayName { get; set; }
        public int Score { get; set; }

        public FacebookScoreEntry(string name, int score)
        {
            DisplayName = name;
            Score = score;
        }
    };
}

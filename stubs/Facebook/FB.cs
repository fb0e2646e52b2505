// Stand-in for the Facebook SDK for Unity (Facebook.Unity): sign-in and the Graph API, without a
// server. Login grants the permissions asked for, to the user named by the FB_USER_NAME setting
// (default "Alex Player"); the Graph keeps posted scores in memory and answers from them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.Json;

[assembly: InternalsVisibleTo("Tests")]

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod
    {
        GET,
        POST,
        DELETE
    }

    public interface IResult
    {
        string Error { get; }
        IDictionary<string, object> ResultDictionary { get; }
        string RawResult { get; }
    }

    public interface ILoginResult : IResult
    {
    }

    public interface IGraphResult : IResult
    {
    }

    internal class Result : ILoginResult, IGraphResult
    {
        public Result(string error, IDictionary<string, object> resultDictionary)
        {
            Error = error;
            ResultDictionary = resultDictionary;
            RawResult = JsonSerializer.Serialize(error == null ? resultDictionary : new Dictionary<string, object> { { "error", error } });
        }

        public string Error { get; }
        public IDictionary<string, object> ResultDictionary { get; }
        public string RawResult { get; }
    }

    public class AccessToken
    {
        internal AccessToken(string userId, List<string> permissions)
        {
            UserId = userId;
            Permissions = permissions;
        }

        public static AccessToken CurrentAccessToken { get; internal set; }

        public string UserId { get; }

        public IEnumerable<string> Permissions { get; }
    }

    public static class FB
    {
        private static readonly Dictionary<string, string> userNames = new Dictionary<string, string>();
        private static readonly Dictionary<string, int> scores = new Dictionary<string, int>();

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
        {
            IsInitialized = true;
            // The callback runs at once, inside Init, and onHideUnity is ignored; the real SDK
            // finishes initializing asynchronously and calls back later.
            onInitComplete?.Invoke();
        }

        public static void ActivateApp()
        {
            // This only logs, whereas the real SDK reports an app activation event to Facebook.
            UnityEngine.Debug.Log("Facebook stand-in: app activated");
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            LogIn(permissions, callback);
        }

        public static void LogInWithPublishPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            LogIn(permissions, callback);
        }

        /// <summary>
        /// Answers POST /me/scores (needs publish_actions), GET /app/scores and GET /me.
        /// </summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            // The query string, such as fields=..., is discarded, so each answer has fixed fields,
            // whereas the Graph API returns the fields asked for.
            string path = query.Split('?')[0];
            string error = null;
            Dictionary<string, object> answer = null;
            string userId = IsLoggedIn ? AccessToken.CurrentAccessToken.UserId : null;
            if (userId == null)
            {
                error = "An active access token must be used to query information about the current user.";
            }
            else if (method == HttpMethod.POST && path == "/me/scores")
            {
                if (!AccessToken.CurrentAccessToken.Permissions.Contains("publish_actions"))
                {
                    error = "(#200) Requires extended permission: publish_actions";
                }
                else if (formData == null || !formData.TryGetValue("score", out string text) || !int.TryParse(text, out int score))
                {
                    error = "(#100) The parameter score is required";
                }
                else
                {
                    scores[userId] = score;
                    answer = new Dictionary<string, object> { { "success", true } };
                }
            }
            else if (method == HttpMethod.GET && path == "/app/scores")
            {
                List<object> data = scores.OrderByDescending(s => s.Value).Select(s => (object)new Dictionary<string, object>
                {
                    { "score", s.Value },
                    { "user", new Dictionary<string, object> { { "id", s.Key }, { "name", userNames[s.Key] } } },
                }).ToList();
                answer = new Dictionary<string, object> { { "data", data } };
            }
            else if (method == HttpMethod.GET && path == "/me")
            {
                answer = new Dictionary<string, object> { { "id", userId }, { "first_name", userNames[userId].Split(' ')[0] } };
            }
            else
            {
                error = "Unsupported " + method + " request: " + path;
            }
            // The callback runs synchronously, before API returns, unlike the real SDK, which
            // answers after a network request.
            callback?.Invoke(new Result(error, answer));
        }

        private static void LogIn(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            if (!IsInitialized)
            {
                callback?.Invoke(new Result("The SDK is not initialized", null));
                return;
            }
            string name = Environment.GetEnvironmentVariable("FB_USER_NAME");
            name = string.IsNullOrWhiteSpace(name) ? "Alex Player" : name.Trim();
            string userId = "user-" + name.ToLowerInvariant().Replace(' ', '-');
            List<string> granted = new List<string>();
            if (IsLoggedIn && AccessToken.CurrentAccessToken.UserId == userId)
            {
                granted.AddRange(AccessToken.CurrentAccessToken.Permissions);
            }
            granted.AddRange((permissions ?? Enumerable.Empty<string>()).Except(granted));
            userNames[userId] = name;
            AccessToken.CurrentAccessToken = new AccessToken(userId, granted);
            callback?.Invoke(new Result(null, new Dictionary<string, object> { { "user_id", userId }, { "granted_permissions", string.Join(",", granted) } }));
        }

        /// <summary>
        /// A fresh service: not initialized, nobody logged in and no scores.
        /// </summary>
        internal static void Reset()
        {
            IsInitialized = false;
            AccessToken.CurrentAccessToken = null;
            scores.Clear();
            userNames.Clear();
        }
    }

    public static class Utilities
    {
        public static string ToCommaSeparateList(IEnumerable<string> list)
        {
            return list == null ? string.Empty : string.Join(",", list);
        }

        public static bool TryGetValue<T>(IDictionary<string, object> dictionary, string key, out T value)
        {
            if (dictionary != null && dictionary.TryGetValue(key, out object found) && found is T typed)
            {
                value = typed;
                return true;
            }
            value = default(T);
            return false;
        }
    }
}

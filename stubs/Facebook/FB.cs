// Stand-in for the Facebook SDK for Unity (Facebook.Unity, 7.x): a local sign-in service with one user set by the host.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod
    {
        GET
    }

    public interface IResult
    {
        string Error { get; }
        string RawResult { get; }
        bool Cancelled { get; }
    }

    public interface ILoginResult : IResult
    {
    }

    public interface IGraphResult : IResult
    {
    }

    public interface IShareResult : IResult
    {
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }

        public string UserId { get; private set; }

        internal AccessToken(string userId)
        {
            UserId = userId;
        }
    }

    internal sealed class FBResult : ILoginResult, IGraphResult, IShareResult
    {
        static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        public string Error { get; set; }
        public string RawResult { get; set; }
        public bool Cancelled { get; set; }

        public static string Json(object value)
        {
            return JsonSerializer.Serialize(value, JsonOptions);
        }

        public static FBResult Fail(string error)
        {
            return new FBResult { Error = error, RawResult = Json(new Dictionary<string, object> { { "error", new Dictionary<string, string> { { "message", error } } } }) };
        }
    }

    public sealed class FB
    {
        // Host surface: the one local user a login signs in (no id: the login is cancelled), and every shared link.
        public static string LocalUserId;
        public static string LocalUserName;
        public static readonly List<string> Shares = new List<string>();

        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn { get; private set; }

        public static void ResetStandIn()
        {
            LocalUserId = null;
            LocalUserName = null;
            Shares.Clear();
            IsInitialized = false;
            IsLoggedIn = false;
            AccessToken.CurrentAccessToken = null;
        }

        /// <summary>
        /// onHideUnity and authResponse are ignored here, unlike the SDK, which calls onHideUnity
        /// when its dialogs hide or show the game.
        /// </summary>
        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            IsInitialized = true;
            if (onInitComplete != null)
            {
                onInitComplete();
            }
        }

        /// <summary>
        /// Empty here, whereas the SDK logs an app activation event.
        /// </summary>
        public static void ActivateApp()
        {
        }

        /// <summary>
        /// No login dialog appears and permissions are ignored, unlike the SDK: LocalUserId is
        /// signed in directly.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            FBResult result;
            if (!IsInitialized)
            {
                result = FBResult.Fail("FB.Init() has not been called");
            }
            else if (string.IsNullOrEmpty(LocalUserId))
            {
                result = new FBResult { Cancelled = true, RawResult = "{\"cancelled\":true}" };
            }
            else
            {
                IsLoggedIn = true;
                AccessToken.CurrentAccessToken = new AccessToken(LocalUserId);
                result = new FBResult { RawResult = FBResult.Json(new Dictionary<string, string> { { "user_id", LocalUserId } }) };
            }
            if (callback != null)
            {
                callback(result);
            }
        }

        public static void LogOut()
        {
            IsLoggedIn = false;
            AccessToken.CurrentAccessToken = null;
        }

        /// <summary>
        /// Answers only GET /me and ignores formData, whereas the SDK sends any Graph API request.
        /// </summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            FBResult result;
            string path = query == null ? string.Empty : query.Split('?')[0].TrimEnd('/');
            if (!IsLoggedIn)
            {
                result = FBResult.Fail("An active access token must be used to query information about the current user.");
            }
            else if (path == "/me" && method == HttpMethod.GET)
            {
                result = new FBResult { RawResult = FBResult.Json(new Dictionary<string, string> { { "id", LocalUserId }, { "name", LocalUserName ?? string.Empty } }) };
            }
            else
            {
                result = FBResult.Fail("Unsupported request: " + method + " " + query);
            }
            if (callback != null)
            {
                callback(result);
            }
        }

        /// <summary>
        /// Shows no share dialog, unlike the SDK; only the link is kept and the other fields are
        /// ignored.
        /// </summary>
        public static void FeedShare(string toId = "", Uri link = null, string linkName = "", string linkCaption = "", string linkDescription = "", Uri picture = null, string mediaSource = "", FacebookDelegate<IShareResult> callback = null)
        {
            FBResult result;
            if (!IsInitialized)
            {
                result = FBResult.Fail("FB.Init() has not been called");
            }
            else
            {
                Shares.Add(link == null ? string.Empty : link.ToString());
                string postId = (LocalUserId ?? "0") + "_" + Shares.Count;
                result = new FBResult { RawResult = FBResult.Json(new Dictionary<string, string> { { "id", postId } }) };
            }
            if (callback != null)
            {
                callback(result);
            }
        }
    }
}

// Stand-in for the Facebook SDK (Facebook.Unity), a sign-in service that is not rebuilt: it logs in
// as the account that the host hands it in FB.Account, answers the Graph calls from that account,
// and prints what would be posted. With no account, login answers as a cancelled login dialog does:
// Cancelled, with no error. Callbacks come at once, in the order of the calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET, POST, DELETE }

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface ILoginResult : IResult { }

    public interface IGraphResult : IResult { }

    public interface IShareResult : IResult { }

    public interface IAppRequestResult : IResult { }

    class Result : ILoginResult, IGraphResult, IShareResult, IAppRequestResult
    {
        public string Error { get; set; }
        public bool Cancelled { get; set; }
        public IDictionary<string, object> ResultDictionary { get; set; } = new Dictionary<string, object>();
    }

    public static class FB
    {
        /// <summary>The signed-in account, set by the host: id, email, first_name, last_name and
        /// friends (a List&lt;object&gt; of Dictionary&lt;string, object&gt; with id and name).</summary>
        public static IDictionary<string, object> Account;

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn { get; private set; }

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity, string authResponse)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            IsLoggedIn = Account != null;
            Console.WriteLine("[facebook] login asked for " + string.Join(", ", permissions) + (IsLoggedIn ? ": " + Account["id"] : ": refused"));
            callback?.Invoke(new Result { Cancelled = !IsLoggedIn });
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
        {
            Result result = new Result();
            if (!IsLoggedIn)
                result.Error = "Not logged in";
            else if (query == "me/friends")
                result.ResultDictionary["data"] = Account.TryGetValue("friends", out object friends) ? friends : new List<object>();
            else
            {
                result.ResultDictionary["id"] = Account["id"];
                string[] fields = query.Contains("fields=") ? query.Substring(query.IndexOf("fields=") + 7).Split(',') : new string[0];
                foreach (string field in fields.Where(Account.ContainsKey))
                    result.ResultDictionary[field] = Account[field];
            }
            callback?.Invoke(result);
        }

        public static void LogOut()
        {
            IsLoggedIn = false;
            Console.WriteLine("[facebook] logged out");
        }

        public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback = null)
        {
            Console.WriteLine($"[facebook] would share link {contentURL} \"{contentTitle}\" \"{contentDescription}\" photo {photoURL}");
            callback?.Invoke(new Result());
        }

        public static void AppRequest(string message, IEnumerable<string> to, IEnumerable<object> filters, IEnumerable<string> excludeIds, int? maxRecipients, string data, string title, FacebookDelegate<IAppRequestResult> callback)
        {
            Console.WriteLine($"[facebook] would send app request \"{title}\": \"{message}\"");
            callback?.Invoke(new Result());
        }
    }
}

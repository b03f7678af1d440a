// Stand-in for the Facebook SDK (Facebook.Unity): the sign-in and social service is not rebuilt.
// It holds one local test player in memory: logging in succeeds, the graph answers /me,
// /me/scores (GET and POST keep the score), /app/scores and /me/friends from what it holds, and
// shares, app requests and invites succeed. Each call prints what it did.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public enum HttpMethod { GET, POST, DELETE }
	public enum OGActionType { SEND, ASKFOR, TURN }

	public interface IResult
	{
		string Error { get; }
		bool Cancelled { get; }
		string RawResult { get; }
		IDictionary<string, object> ResultDictionary { get; }
	}

	public interface IGraphResult : IResult { Texture2D Texture { get; } }
	public interface ILoginResult : IResult { }
	public interface IAppLinkResult : IResult { string Url { get; } }
	public interface IAppRequestResult : IResult { }
	public interface IShareResult : IResult { }
	public interface IAppInviteResult : IResult { }

	class Result : IGraphResult, ILoginResult, IAppLinkResult, IAppRequestResult, IShareResult, IAppInviteResult
	{
		public string Error { get; set; }
		public bool Cancelled => false;
		public string RawResult { get; set; } = string.Empty;
		public IDictionary<string, object> ResultDictionary { get; set; } = new Dictionary<string, object>();
		public Texture2D Texture => null;
		public string Url => string.Empty;

		public static Result Of(Dictionary<string, object> data) => new Result { ResultDictionary = data, RawResult = JsonSerializer.Serialize(data) };
		public static Result Failed(string error) => new Result { Error = error };
	}

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; internal set; }

		public List<string> Permissions { get; } = new List<string>();
		public string UserId { get; internal set; }
	}

	public static class FB
	{
		const string PlayerId = "1", PlayerName = "Tester";
		static int? playerScore;
		static int nextId = 1;

		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn => AccessToken.CurrentAccessToken != null;

		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
		{
			IsInitialized = true;
			onInitComplete?.Invoke();
		}

		public static void Init(string appId, bool cookie, bool logging, bool status, bool xfbml, bool frictionlessRequests,
			string authResponse, string javascriptSDKLocale, HideUnityDelegate onHideUnity, InitDelegate onInitComplete) => Init(onInitComplete, onHideUnity);

		public static void ActivateApp() => Debug.Log("Facebook: app activated");

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback) => LogIn(permissions, callback);
		public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback) => LogIn(permissions, callback);

		static void LogIn(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			AccessToken.CurrentAccessToken = AccessToken.CurrentAccessToken ?? new AccessToken { UserId = PlayerId };
			AccessToken.CurrentAccessToken.Permissions.AddRange(permissions.Except(AccessToken.CurrentAccessToken.Permissions));
			Debug.Log("Facebook: " + PlayerName + " logged in with " + string.Join(", ", permissions));
			callback?.Invoke(Result.Of(new Dictionary<string, object> { ["user_id"] = PlayerId }));
		}

		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, IDictionary<string, string> formData = null)
		{
			string path = query.Split('?')[0];
			Result result;
			if (!IsLoggedIn) result = Result.Failed("An active access token must be used to query " + path);
			else if (path == "/me") result = Result.Of(new Dictionary<string, object> { ["first_name"] = PlayerName, ["id"] = PlayerId });
			else if (path == "/me/scores" && method == HttpMethod.POST)
			{
				playerScore = int.Parse(formData["score"]);
				Debug.Log("Facebook: score " + playerScore + " posted");
				result = Result.Of(new Dictionary<string, object> { ["success"] = true });
			}
			else if (path == "/me/scores" || path == "/app/scores") result = Result.Of(new Dictionary<string, object> { ["data"] = Scores() });
			else if (path == "/me/friends") result = Result.Of(new Dictionary<string, object> { ["data"] = new List<object>() });
			else result = Result.Failed("Unknown path " + path);
			callback?.Invoke(result);
		}

		static List<object> Scores()
		{
			var scores = new List<object>();
			if (playerScore.HasValue)
				scores.Add(new Dictionary<string, object> { ["score"] = playerScore.Value, ["user"] = new Dictionary<string, object> { ["name"] = PlayerName, ["id"] = PlayerId } });
			return scores;
		}

		public static void GetAppLink(FacebookDelegate<IAppLinkResult> callback) => callback?.Invoke(new Result());

		public static void FeedShare(string toId, Uri link, string linkName, string linkCaption, string linkDescription, Uri picture,
			string mediaSource, FacebookDelegate<IShareResult> callback) => Share(link + " " + linkName, callback);

		public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback) =>
			Share(contentURL + " \"" + contentDescription + "\"", callback);

		static void Share(string what, FacebookDelegate<IShareResult> callback)
		{
			Debug.Log("Facebook: shared " + what);
			callback?.Invoke(Result.Of(new Dictionary<string, object> { ["postId"] = PlayerId + "_" + nextId++ }));
		}

		public static void AppRequest(string message, OGActionType actionType, string objectId, IEnumerable<string> to, string data, string title,
			FacebookDelegate<IAppRequestResult> callback) => Request(message, to, callback);

		public static void AppRequest(string message, IEnumerable<string> to, IEnumerable<object> filters, IEnumerable<string> excludeIds,
			int? maxRecipients, string data, string title, FacebookDelegate<IAppRequestResult> callback) => Request(message, to, callback);

		static void Request(string message, IEnumerable<string> to, FacebookDelegate<IAppRequestResult> callback)
		{
			Debug.Log("Facebook: request \"" + message + "\" sent");
			callback?.Invoke(Result.Of(new Dictionary<string, object> { ["request"] = (nextId++).ToString(), ["to"] = (to ?? new string[0]).ToList() }));
		}

		public static class Mobile
		{
			public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl, FacebookDelegate<IAppInviteResult> callback)
			{
				Debug.Log("Facebook: invite to " + appLinkUrl + " sent");
				callback?.Invoke(Result.Of(new Dictionary<string, object> { ["didComplete"] = true }));
			}
		}

		/// <summary>Logs the player out and forgets the score (for the tests).</summary>
		public static void Reset()
		{
			AccessToken.CurrentAccessToken = null;
			playerScore = null;
			IsInitialized = false;
		}
	}
}

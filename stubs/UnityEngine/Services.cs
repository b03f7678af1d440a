// Stand-ins for Unity's Social API (one local player who signs in when asked) and Analytics: both
// keep and print what they are sent, so the host and the tests can read it back.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		string userName { get; }
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine
{
	public static class Social
	{
		class LocalUser : ILocalUser
		{
			public bool authenticated { get; set; }
			public string userName => "Player";

			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				Debug.Log("Social: " + userName + " signed in");
				callback?.Invoke(true);
			}
		}

		public static ILocalUser localUser { get; private set; } = new LocalUser();
		public static readonly List<(string board, long score)> ReportedScores = new List<(string, long)>();
		public static readonly List<(string achievement, double progress)> ReportedProgress = new List<(string, double)>();

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			ReportedScores.Add((board, score));
			Debug.Log("Social: score " + score + " reported to " + board);
			callback?.Invoke(true);
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			ReportedProgress.Add((achievementID, progress));
			Debug.Log("Social: achievement " + achievementID + " at " + progress + "%");
			callback?.Invoke(true);
		}

		/// <summary>Signs the player out and forgets what was reported (for the tests).</summary>
		public static void Reset()
		{
			localUser = new LocalUser();
			ReportedScores.Clear();
			ReportedProgress.Clear();
		}
	}
}

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult { Ok }

	public static class Analytics
	{
		public static readonly List<(string name, Dictionary<string, object> data)> Events = new List<(string, Dictionary<string, object>)>();

		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			var data = new Dictionary<string, object>(eventData);
			Events.Add((customEventName, data));
			Debug.Log("Analytics: " + customEventName + string.Concat(data.Select(p => " " + p.Key + "=" + p.Value)));
			return AnalyticsResult.Ok;
		}
	}
}

// Stand-in for Google Play Games (sign-in, leaderboard, achievements): PlayGamesPlatform, the social platform
// that Activate makes UnityEngine.Social's active one. One local player signs in (interactive and silent
// sign-in both succeed); scores and achievement progress are kept in memory for a signed-in player.
// The real-time rooms are in RealTimeMultiplayer.cs (PlayGamesPlatform.Instance.RealTime).
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		private static PlayGamesPlatform instance = null;

		/// <summary>When true, the stand-in logs sign-in, room, score, achievement and leaderboard events.</summary>
		public static bool DebugLogEnabled { get; set; }

		public static PlayGamesPlatform Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new PlayGamesPlatform();
				}
				return instance;
			}
		}

		/// <summary>Makes Play Games the platform behind UnityEngine.Social.</summary>
		public static PlayGamesPlatform Activate()
		{
			UnityEngine.Social.Active = Instance;
			return Instance;
		}

		private PlayGamesLocalUser user;
		private RealTimeMultiplayerClient realTime;

		/// <summary>Best score reported per leaderboard id (signed-in reports only). Tests may read or clear it.</summary>
		public Dictionary<string, long> Scores = new Dictionary<string, long>();
		/// <summary>Highest progress reported per achievement id (signed-in reports only). Tests may read or clear it.</summary>
		public Dictionary<string, double> Achievements = new Dictionary<string, double>();
		/// <summary>Leaderboard ids whose UI was shown, in order. Tests may read or clear it.</summary>
		public List<string> ShownLeaderboards = new List<string>();

		private PlayGamesPlatform()
		{
			user = new PlayGamesLocalUser();
			realTime = new RealTimeMultiplayerClient(this);
		}

		public ILocalUser localUser
		{
			get { return user; }
		}

		public RealTimeMultiplayerClient RealTime
		{
			get { return realTime; }
		}

		/// <summary>Signs the local player in; silent or not, it succeeds.</summary>
		public void Authenticate(Action<bool> callback, bool silent)
		{
			user.Authenticate(callback);
		}

		public void SignOut()
		{
			user.SetSignedIn(false);
			Log("Signed out.");
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			Report(Scores, board, score, "Score " + score + " on " + board, callback);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Report(Achievements, achievementID, progress, "Achievement " + achievementID + " progress " + progress, callback);
		}

		// Keeps the best value reported for the id while a player is signed in, logs it, and answers.
		private void Report<T>(Dictionary<string, T> best, string id, T value, string what, Action<bool> callback) where T : IComparable<T>
		{
			bool ok = user.authenticated;
			T old;
			if (ok && (!best.TryGetValue(id, out old) || value.CompareTo(old) > 0))
			{
				best[id] = value;
			}
			Log(what + (ok ? " reported." : " refused: not signed in."));
			if (callback != null)
			{
				callback(ok);
			}
		}

		/// <summary>Shows nothing: records the board id as shown when a player is signed in.</summary>
		public void ShowLeaderboardUI(string leaderboardId)
		{
			if (!user.authenticated)
			{
				Log("Leaderboard not shown: not signed in.");
				return;
			}
			ShownLeaderboards.Add(leaderboardId);
			Log("Leaderboard " + leaderboardId + " shown.");
		}

		internal static void Log(string message)
		{
			if (DebugLogEnabled)
			{
				UnityEngine.Debug.Log("[Play Games] " + message);
			}
		}
	}

	/// <summary>The local player. The name is the display name of RealTime.GetSelf() ("" while signed out).</summary>
	public class PlayGamesLocalUser : ILocalUser
	{
		private bool signedIn;

		internal PlayGamesLocalUser()
		{
		}

		public bool authenticated
		{
			get { return signedIn; }
		}

		public string userName
		{
			get
			{
				if (!signedIn)
				{
					return "";
				}
				return PlayGamesPlatform.Instance.RealTime.GetSelf().DisplayName;
			}
		}

		/// <summary>Signs in (always succeeds) and answers at once.</summary>
		public void Authenticate(Action<bool> callback)
		{
			SetSignedIn(true);
			PlayGamesPlatform.Log("Signed in as " + userName + ".");
			if (callback != null)
			{
				callback(true);
			}
		}

		internal void SetSignedIn(bool value)
		{
			signedIn = value;
		}
	}
}

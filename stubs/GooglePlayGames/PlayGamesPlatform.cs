// Stand-in for the sign-in and achievements plugin (GooglePlayGames): a local stand-in player
// signs in, or turns the prompt down; achievement progress and reported scores are kept in memory
// and printed, and refused while nobody is signed in.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static readonly PlayGamesPlatform Instance = new PlayGamesPlatform();

		bool signedIn;
		/// <summary>The player's answer to the sign-in prompt, set by the host's signin command.</summary>
		public bool SignInAnswer = true;
		readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
		readonly Dictionary<string, int> increments = new Dictionary<string, int>();
		readonly Dictionary<string, long> scores = new Dictionary<string, long>();

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser { get { return this; } }
		public bool IsAuthenticated() { return signedIn; }

		/// <summary>
		/// The plugin's Authenticate runs a sign-in flow and answers later. This stub shows no
		/// prompt and calls back at once with SignInAnswer.
		/// </summary>
		public void Authenticate(Action<bool> callback)
		{
			signedIn = SignInAnswer;
			Debug.Log(signedIn ? "[PlayGames] signed in as the local player" : "[PlayGames] sign-in turned down");
			callback(signedIn);
		}

		/// <summary>Progress 0 reveals, 100 unlocks; progress never goes back.</summary>
		public void ReportProgress(string id, double progress, Action<bool> callback)
		{
			if (!signedIn) { callback(false); return; }
			double old;
			achievements.TryGetValue(id, out old);
			achievements[id] = Math.Max(old, progress);
			Debug.Log("[PlayGames] achievement " + id + (progress >= 100 ? " unlocked" : " revealed"));
			callback(true);
		}

		public void IncrementAchievement(string id, int steps, Action<bool> callback)
		{
			if (!signedIn) { callback(false); return; }
			int n;
			increments.TryGetValue(id, out n);
			increments[id] = n + steps;
			Debug.Log("[PlayGames] achievement " + id + " incremented to " + increments[id]);
			callback(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!signedIn) { callback(false); return; }
			scores[board] = score;
			Debug.Log("[PlayGames] score " + score + " reported to " + board);
			callback(true);
		}

		public double Progress(string id) { double p; return achievements.TryGetValue(id, out p) ? p : -1; }
		public long Score(string board) { long s; return scores.TryGetValue(board, out s) ? s : 0; }

		/// <summary>
		/// The plugin opens its own achievements screen, while this stub only logs each achievement
		/// it has been told of.
		/// </summary>
		public void ShowAchievementsUI()
		{
			Debug.Log("[PlayGames] achievements:");
			foreach (string id in achievements.Keys.Union(increments.Keys))
				Debug.Log("  " + id + ": " + (Progress(id) >= 100 ? "unlocked" : Progress(id) >= 0 ? "revealed" : "hidden") + (increments.ContainsKey(id) ? ", " + increments[id] + " steps" : ""));
		}

		/// <summary>
		/// The plugin opens the board's leaderboard screen, while this stub logs only the last
		/// score reported to that board.
		/// </summary>
		public void ShowLeaderboardUI(string board)
		{
			Debug.Log("[PlayGames] leaderboard " + board + ": " + (scores.ContainsKey(board) ? "best " + scores[board] : "no score"));
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	public enum ResponseStatus { Success = 1, InternalError = -2 }
}

namespace GooglePlayGames.BasicApi.Events
{
	public interface IEvent { }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation { }

	public class TurnBasedMatch { }
}

namespace GooglePlayGames.BasicApi.Nearby
{
	public struct EndpointDetails { }
}

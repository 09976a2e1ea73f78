// Stand-in for the game engine's social API (Social, UnityEngine.SocialPlatforms): calls go to the
// platform made active, as the sign-in plugin's Activate does.
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
	}
}

namespace UnityEngine
{
	using UnityEngine.SocialPlatforms;

	public static class Social
	{
		public static ISocialPlatform Active;

		public static ILocalUser localUser { get { return Active.localUser; } }

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (Active == null) { callback(false); return; }
			Active.ReportScore(score, board, callback);
		}
	}
}

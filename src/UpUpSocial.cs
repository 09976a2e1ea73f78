/*
 * Wraps Google Play Games for sign-in, the leaderboard and achievement screens, and achievement
 * progress; the progress callbacks are ignored.
 */
using UnityEngine;
using GooglePlayGames;

public static class UpUpSocial
{
	public static bool isAutheticated {
		get { return PlayGamesPlatform.Instance.IsAuthenticated();}
	}

	public static void Login()
	{
		// Activate makes Play Games the platform behind Unity's Social API, which Authenticate
		// then uses.
		PlayGamesPlatform.Activate();

		Social.localUser.Authenticate ((bool success) => {
			Debug.Log("[UpUpSocial] authenticated=" + success);
			// Runs whether or not sign-in succeeded.
			SuperiorBar.LoginCallBack();
		});
	}
	
	public static void ShowAchievements()
	{
		PlayGamesPlatform.Instance.ShowAchievementsUI();
	}
	
	public static void ShowRanking()
	{
		PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID_PLACEHOLDER");
	}
	
	public static void Increment(string id)
	{
		PlayGamesPlatform.Instance.IncrementAchievement(id, 1, (bool success) => {});
	}

	public static void Unlock(string id)
	{
		// Reporting 0% first reveals a hidden achievement before the 100% report unlocks it.
		Reveal (id);
		
		PlayGamesPlatform.Instance.ReportProgress(id, 100.0f,
			(bool success) => {
				
			}
		);
	}
	
	public static void Reveal(string id)
	{
		PlayGamesPlatform.Instance.ReportProgress(id, 0.0f, (bool success) => {});
	}
}

/*
 * Persists player progress, options, stars, language and best time in PlayerPrefs, using enum
 * names or star names as keys. Save writes a character's upgrades and stats. Load reads them back
 * only when HasSave sees a positive run count, and ResetSave clears that count. SetRank keeps the
 * lowest positive time and reports it to the leaderboard.
 */
using UnityEngine;

public static class StorageSystem
{
	/// <summary>
	/// Values are stored under the member names via ToString, so renaming a member leaves the saved
	/// value behind under the old name.
	/// </summary>
	public enum Key : int
	{
	    upgradeLevel0,
	    upgradeLevel1,
	    upgradeLevel2,
	    upgradeLevel3,
	    crystals,
	    nRuns,
	    recordHeight,
	    totalTime,
		sfxVolume,
		bgmVolume,
		runTimer,
		language,
	    nCompletes,
	    nSessions,
	    totalCrystals,
	    recordCrystalsInOneTry,
	    totalBuffs,
		rankTime,
		rating,
		tutorialPlay,
		tutorialMarket,
		tutorialMarketBoost,
		tutorialSafeHouse,
	}

	public static string StarName = "Stars_Star";
	
	public static void Save(CharacterScript c)
	{
		// Unity's bool test on an object also skips a destroyed character, not only null.
		if (!c) return;

		PlayerPrefs.SetInt(Key.upgradeLevel0.ToString(), c.attLevel[Att.Speed]);
		PlayerPrefs.SetInt(Key.upgradeLevel1.ToString(), c.attLevel[Att.Coat]);
		PlayerPrefs.SetInt(Key.upgradeLevel2.ToString(), c.attLevel[Att.Jump]);
		PlayerPrefs.SetInt(Key.upgradeLevel3.ToString(), c.attLevel[Att.Spike]);
		
		PlayerPrefs.SetInt(Key.crystals.ToString(),  c.crystals  );
		PlayerPrefs.SetInt(Key.nRuns.ToString(),     c.nRuns     );
		PlayerPrefs.SetInt(Key.recordHeight.ToString(), c.recordHeight );
		PlayerPrefs.SetFloat(Key.totalTime.ToString(), c.totalTime );
		
		PlayerPrefs.Save();
	}

	public static void Load(CharacterScript c)
	{
		if (!HasSave()) return;
		
		c.attLevel[Att.Speed] = PlayerPrefs.GetInt(Key.upgradeLevel0.ToString());
		c.attLevel[Att.Coat] = PlayerPrefs.GetInt(Key.upgradeLevel1.ToString());
		c.attLevel[Att.Jump] = PlayerPrefs.GetInt(Key.upgradeLevel2.ToString());
		c.attLevel[Att.Spike] = PlayerPrefs.GetInt(Key.upgradeLevel3.ToString());

		c.crystals =    PlayerPrefs.GetInt(Key.crystals.ToString());
		c.nRuns =       PlayerPrefs.GetInt(Key.nRuns.ToString());
		c.recordHeight =PlayerPrefs.GetInt(Key.recordHeight.ToString());
		c.totalTime =   PlayerPrefs.GetFloat(Key.totalTime.ToString());
	}

	public static bool HasSave()
	{
		return ( PlayerPrefs.HasKey(Key.nRuns.ToString()) &&
		        (PlayerPrefs.GetInt(Key.nRuns.ToString())) > 0 );
	}

	public static void ResetSave()
	{
		// Only nRuns is deleted; the other values stay, but Load ignores them until a positive
		// nRuns is saved again.
		PlayerPrefs.DeleteKey(Key.nRuns.ToString());
	}

	public static void SaveStar(string name)
	{
		PlayerPrefs.SetInt(name, 1);
		PlayerPrefs.Save();
	}

	public static bool HasStar(int n)
	{
		// For example, n = 3 checks the key Stars_Star3.
		return HasStar(StarName+n);
	}

	public static bool HasStar(string name)
	{
		return PlayerPrefs.HasKey(name);
	}

	public static bool HasAllStars()
	{
		// Stars are numbered 0 to 4, so all five must be saved for this to return true.
		for (int i=0; i<5; i++)
		{
			if (!HasStar(StarName+i)) {
				return false;
			}
		}
		return true;
	}

	public static int SetOption(Key option, int value)
	{
		PlayerPrefs.SetInt(option.ToString(), value);
		return value;
	}

	public static void SetOption(Key option, bool value)
	{
		PlayerPrefs.SetInt(option.ToString(), (value)? 1:0);
	}

	public static bool IsOptionOn(Key option) // like sfx and bgm
	{
		// An unset key reads as 0, so an option that was never set counts as off.
		return (PlayerPrefs.GetInt(option.ToString()) != 0);
	}

	public static int GetOption(Key option)
	{
		return PlayerPrefs.GetInt(option.ToString());
	}

	public static int Increment(Key id)
	{
		int valor = 1 + GetOption(id);
		return SetOption(id, valor);
	}

	public static string GetLang()
	{
		// Returns an empty string when nothing is saved, and Language.Init then falls back to the
		// system language.
		return PlayerPrefs.GetString(Key.language.ToString() );
	}

	public static void SetLang()
	{
		PlayerPrefs.SetString( Key.language.ToString(),
		                      Language.Get("SystemLanguage") );
	}

	/* Sets a new rank. For now, lower is better. */
	public static void SetRank(float newRank)
	{
		float r = PlayerPrefs.GetFloat(Key.rankTime.ToString());

		// GetFloat returns 0 for an unset key, so r <= 0 means no time has been stored yet;
		// otherwise only a lower time replaces the stored one.
		if ( r<=0 || newRank < r) {
			PlayerPrefs.SetFloat(Key.rankTime.ToString(), newRank);
		}

		SendRank();
	}

	public static void SendRank()
	{
		float r = PlayerPrefs.GetFloat(Key.rankTime.ToString());
		if (r>0)
		{
			// The time is multiplied by 1000 and truncated to a long, so 12.3456 becomes 12345;
			// the result callback is ignored.
			Social.ReportScore(
				(long)(r*1000 ),
				"LEADERBOARD_ID_PLACEHOLDER",
				(bool success) => {}
			);
		}
	}
}

/*
 * Checks the end of the climb at the flag: the stored best time, the leaderboard score, the
 * achievements, the ending screen and the ending art picked by language. AtTheFlag reaches the top
 * by setting the block count by hand.
 */
using UnityEngine;
using Xunit;

/// <summary>The top of the mountain.</summary>
public class TopTests
{
	static Play AtTheFlag(string language)
	{
		Play game = new Play();
		if (language != null) PlayerPrefs.SetString("language", language);
		game.ToClimb();
		BlockManager bm = BlockManager.Instance;
		CharacterScript c = CharacterScript.Instance;
		// Setting blocksCount to 21 makes the next placement produce the block named b.
		bm.blocksCount = 21;
		c.transform.position = bm.block1.GameObject.transform.position + new Vector3(bm.BlockPixelWidth / 2 + 1, 1);
		game.Run("wait 1");
		Assert.Equal("b", bm.block1.GameObject.name);
		// The character is put 8 right and 3 below that block and held running right for 120 units
		// until the climb ends.
		c.transform.position = bm.block1.GameObject.transform.position + new Vector3(8, -3);
		return game.Run("hold Right 120", "wait 120");
	}

	[Fact]
	public void TheFlagEndsTheClimb()
	{
		using (Play game = AtTheFlag(null))
		{
			CharacterScript c = CharacterScript.Instance;
			Assert.True(c.gameOver);
			float time = c.totalTime;
			Assert.Equal(time, PlayerPrefs.GetFloat("rankTime"));
			// The leaderboard score is the time in milliseconds, cut to a whole number: a time of
			// 95.5 gives 95500.
			Assert.Equal((long)(time * 1000), GooglePlayGames.PlayGamesPlatform.Instance.Score("LEADERBOARD_ID_PLACEHOLDER"));
			Assert.Equal(100, GooglePlayGames.PlayGamesPlatform.Instance.Progress(Achiev.MountainMaster));
			Assert.Equal(100, GooglePlayGames.PlayGamesPlatform.Instance.Progress(Achiev.HaveYouHeardOfSpeedrunning));
			Assert.False(StorageSystem.HasSave());
			Assert.Equal(1, StorageSystem.GetOption(StorageSystem.Key.nCompletes));
			Assert.True(StorageSystem.IsOptionOn(StorageSystem.Key.runTimer));
			Assert.True(GameManager.Instance.endingScreen.activeSelf);
			Assert.Equal("YOU CLIMBED <size=50>1</size> TIMES", Play.Text("ClimbedTimes"));
			Assert.Equal("Sprites/Play/ending", GameManager.Instance.endingScreenBG.sprite.name);

			// a slower climb keeps the best time
			StorageSystem.SetRank(time + 50);
			Assert.Equal(time, PlayerPrefs.GetFloat("rankTime"));

			game.Run("click EndingMenu", "wait 2");
			Assert.Equal("Start", Application.loadedLevelName);
			Assert.NotNull(Play.Find("ContinueDisabled"));
			Assert.Equal(0, Engine.Errors);
		}
	}

	[Fact]
	public void PortugueseEndingArt()
	{
		using (Play game = AtTheFlag("HUE"))
		{
			Assert.Equal("Sprites/Play/ending_pt", GameManager.Instance.endingScreenBG.sprite.name);
			Language.Change(0);
		}
	}
}

/*
 * Brings a climb to the rest stop and checks what happens there: the menu, the halted cold, the
 * upgrade prices, buying with crystals and buying the map through an ad. AtRestStop builds the
 * shared starting point: it waits past the stop's cool-down, keeps placing blocks until the stop
 * appears, and leaves the character standing inside it at health 10.
 */
using UnityEngine;
using Xunit;

/// <summary>The rest stop.</summary>
public class RestStopTests
{
	/// <summary>Climbs past the stop's 30 s cool-down, placing blocks until one holds the stop,
	/// then walks in.</summary>
	static Play AtRestStop()
	{
		Play game = new Play().ToClimb();
		CharacterScript c = CharacterScript.Instance;
		BlockManager bm = BlockManager.Instance;
		StorageSystem.SetOption(StorageSystem.Key.tutorialMarket, true);
		// Health is refilled before each 60-unit wait, so the climber survives until Time.time
		// passes 31.
		while (Time.time < 31) { c.healthTime = 40; game.Run("wait 60"); }
		// Up to eight blocks are placed; the loop ends early once the stop is shown.
		for (int i = 0; i < 8 && !SafeHouse.GameObject.activeSelf; i++)
		{
			c.transform.position = bm.block1.GameObject.transform.position + new Vector3(bm.BlockPixelWidth / 2 + 1, 1);
			game.Run("wait 1");
		}
		Assert.True(SafeHouse.GameObject.activeSelf);
		Assert.True(SafeHouse.GameObject.transform.parent == bm.block1.GameObject.transform);
		c.transform.position = SafeHouse.GameObject.transform.position + new Vector3(0, 0.2f);
		c.healthTime = 10;
		return game.Run("wait 5");
	}

	[Fact]
	public void WalkingInOpensTheMenuAndStopsTheCold()
	{
		using (Play game = AtRestStop())
		{
			CharacterScript c = CharacterScript.Instance;
			SafeHouse sh = SafeHouse.GameObject.GetComponent<SafeHouse>();
			Assert.True(c.isSafe);
			Assert.True(sh.menu.activeSelf);
			Assert.True(sh.tutorial.activeSelf);
			// Only the red channel of the life bar's tint is compared against 246.
			Assert.Equal(new Color32(246, 213, 2, 255).r, ((Color32)GameObject.Find("front").GetComponent<SpriteRenderer>().color).r);
			float health = c.healthTime, time = c.totalTime;
			game.Run("wait 60");
			Assert.Equal(health, c.healthTime);
			Assert.Equal(time, c.totalTime);

			game.Run("tap HealButton", "wait 70");
			Assert.Equal("RESTORES HEALTH", sh.hint.text);
			Assert.Equal("3", sh.priceText.text);
			Assert.Null(Play.Find("MapButton"));
			game.Run("tap back", "wait 70", "tap MagnetButton", "wait 70");
			Assert.Equal("ATTRACTS CRYSTALS", sh.hint.text);
			Assert.Null(Play.Find("HealButton"));
			game.Run("tap back", "wait 70", "tap HealButton", "wait 70", "tap crystalButton");
			// With the crystals held after the climb, this tap buys nothing and health stays at
			// 10.
			Assert.Equal(10, c.healthTime, 1);

			c.crystals = 4;
			// With 4 crystals the heal costs 3, leaving 1, and health goes from 10 to 30.
			game.Run("tap crystalButton", "wait 2");
			Assert.Equal(1, c.crystals);
			Assert.Equal(30, c.healthTime, 1);
			Assert.False(sh.menu.activeSelf);
			Assert.Equal(1, c.GetBuffCount());
			Assert.Equal(100, GooglePlayGames.PlayGamesPlatform.Instance.Progress(Achiev.PowerUp));

			// out and in again: no second purchase on this visit
			Vector3 inside = c.transform.position;
			// Moving 8 right and 2 up takes the character out of the stop; coming back in marks it
			// safe again, but the menu stays shut.
			c.transform.position = inside + new Vector3(8, 2);
			game.Run("wait 30");
			Assert.False(c.isSafe);
			c.transform.position = inside;
			game.Run("wait 5");
			Assert.True(c.isSafe);
			Assert.False(sh.menu.activeSelf);
			Assert.Equal(0, Engine.Errors);
		}
	}

	[Fact]
	public void MapBoughtWithAnAdLowersTheLevelBehindTheLoadingScreen()
	{
		using (Play game = AtRestStop())
		{
			BlockManager bm = BlockManager.Instance;
			int level = bm.currentLevel;
			// Buying the map through the ad lowers currentLevel by one and pauses time behind the
			// loading screen, without opening the pause screen.
			game.Run("tap MapButton", "wait 70", "tap adButton");
			Assert.Equal(level - 1, bm.currentLevel);
			Assert.True(GameManager.Instance.loadingScreen.activeSelf);
			Assert.Equal(0, Time.timeScale);
			Assert.False(GameManager.Instance.pauseScreen.activeSelf);
			game.Run("wait 10");
			Assert.False(GameManager.Instance.loadingScreen.activeSelf);
			Assert.Equal(1, Time.timeScale);
			Assert.Equal(1, CharacterScript.Instance.GetBuffCount());

			// freeing its block hides the stop, and none comes back for 30 s
			Assert.True(SafeHouse.GameObject.transform.parent == bm.block0.GameObject.transform);
			// Six more blocks are placed after the block that held the stop has become block0, and
			// the stop stays hidden after each one.
			for (int i = 0; i < 6; i++)
			{
				CharacterScript.Instance.transform.position = bm.block1.GameObject.transform.position + new Vector3(bm.BlockPixelWidth / 2 + 1, 1);
				game.Run("wait 1");
				Assert.False(SafeHouse.GameObject.activeSelf);
			}
		}
	}
}

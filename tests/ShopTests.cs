/*
 * Checks the path after a death, from the score screen through the shop to the next run, along
 * with buying upgrades, the one-run boost, the rating popup and Continue. Each test starts from
 * Dead, which begins a climb and sets health to zero.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>After a death, the score screen, the upgrade shop, the next run.</summary>
public class ShopTests
{
	/// <summary>
	/// Sets healthTime to zero after the climb starts; 130 units later the score screen is up.
	/// </summary>
	static Play Dead()
	{
		Play game = new Play().ToClimb();
		CharacterScript.Instance.healthTime = 0;
		return game.Run("wait 130");
	}

	[Fact]
	public void ScoreScreenThenShopThenNextRun()
	{
		using (Play game = Dead())
		{
			CharacterScript c = CharacterScript.Instance;
			Assert.False(c.isAlive);
			Assert.NotNull(Play.Find("Score(Clone)"));
			Assert.Equal("+0", Play.Find("CrystalsText").GetComponent<TextMesh>().text);
			// The height shown is a number from 7 to 10 followed by m.
			Assert.Matches("^([7-9]|10)m$", Play.Find("HeightText").GetComponent<TextMesh>().text);
			Assert.True(Play.Find("you_died").transform.localPosition.y < 3);
			game.Run("press Jump", "wait 2");
			Assert.Null(Play.Find("Score(Clone)"));
			Assert.True(GameManager.Instance.market.gameObject.activeSelf);
			Assert.Single(Object.FindObjectsOfType<TutorialMarket>());
			Assert.Equal(c.MaxH, c.recordHeight);

			game.Run("wait 61", "press Jump", "wait 2", "click Done", "wait 60");
			Assert.False(GameManager.Instance.market.gameObject.activeSelf);
			Assert.True(c.isAlive);
			Assert.Equal(2, c.nRuns);
			Assert.Equal(0, Engine.Errors);
		}
	}

	[Fact]
	public void BuyingRaisesLevelsUpToAOneRunBoost()
	{
		using (Play game = Dead())
		{
			CharacterScript c = CharacterScript.Instance;
			StorageSystem.SetOption(StorageSystem.Key.tutorialMarket, true);
			c.crystals = 2;
			game.Run("press Jump", "wait 2");
			Market market = GameManager.Instance.market;
			// With 2 crystals the speed upgrade, priced at 3, cannot be bought, so the Speed click
			// changes nothing while the warmth click spends both crystals.
			Assert.False(market.button[0].interactable);
			Assert.Equal("3", Play.Text("CostSpeed"));
			game.Run("click ButtonSpeed", "click ButtonWarmth");
			Assert.Equal(0, c.attLevel[0]);
			Assert.Equal(1, c.attLevel[1]);
			Assert.Equal(0, c.crystals);
			Assert.Equal(1, PlayerPrefs.GetInt("upgradeLevel1"));

			c.crystals = 20;
			c.attLevel[3] = 3;
			game.Run("click Done", "wait 60");
			// With warmth at level 1, the next run starts with health between 78 and 80.
			Assert.InRange(c.healthTime, 78, 80);
			c.healthTime = 0;
			game.Run("wait 130", "press Jump", "wait 2", "click ButtonStability");
			Assert.Equal(4, c.attLevel[3]);
			Assert.NotNull(Play.Find("BoostPanelStability"));
			Assert.Null(Play.Find("BoostOnStability"));
			Assert.Single(Object.FindObjectsOfType<TutorialMarket>());
			Assert.Equal(100, GooglePlayGames.PlayGamesPlatform.Instance.Progress("ACHIEVEMENT_ID_FIRST_BOOST"));
			game.Run("wait 61", "press Jump", "wait 2", "click ButtonStability");
			// Buying stability a second time raises it to level 5 and turns the boost on.
			Assert.Equal(5, c.attLevel[3]);
			Assert.NotNull(Play.Find("BoostOnStability"));

			game.Run("press Return", "wait 60");
			c.healthTime = 0;
			game.Run("wait 130", "press Jump", "wait 2");
			// After one more run and death, stability is back at 4, so the boost lasts a single
			// run.
			Assert.Equal(4, c.attLevel[3]);
		}
	}

	[Fact]
	public void RatingPopupShowsOnceAfterTwoMinutes()
	{
		using (Play game = Dead())
		{
			// A totalTime over 120 makes the rating popup show when the shop opens.
			CharacterScript.Instance.totalTime = 121;
			game.Run("press Jump", "wait 2");
			Assert.NotNull(Play.Find("PopupRating(Clone)"));
			game.Run("click Rate");
			Assert.Null(Play.Find("PopupRating(Clone)"));
			Assert.True(StorageSystem.IsOptionOn(StorageSystem.Key.rating));
		}
	}

	[Fact]
	public void ContinueRestoresTheSavedGame()
	{
		using (Play game = Dead())
		{
			CharacterScript c = CharacterScript.Instance;
			c.crystals = 5;
			c.attLevel[2] = 2;
			StorageSystem.SetOption(StorageSystem.Key.tutorialMarket, true);
			game.Run("press Jump", "wait 2", "click MarketConfig", "click MENU", "click QuitYes", "wait 2", "click Continue", "wait 60");
			c = CharacterScript.Instance;
			Assert.Equal(5, c.crystals);
			Assert.Equal(2, c.attLevel[2]);
			Assert.Equal(2, c.nRuns);
			Assert.True(c.totalTime > 0);
		}
	}
}

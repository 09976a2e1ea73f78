/*
 * Checks the splash, the start menu, its buttons and keys, the sign-in state on the top bar and
 * the Fire2 and Fire3 hold on the menu. Language changes are undone before a test ends, because
 * the Play constructor leaves the language as it is.
 */
using UnityEngine;
using Xunit;

/// <summary>The splash and the start screen.</summary>
public class StartTests
{
	[Fact]
	public void SplashPreloadsBlocksThenOpensTheMenu()
	{
		using (Play game = new Play())
		{
			// 120 units in, the splash is still showing and the ad is already ready; ToStart then
			// waits a further 360.
			game.Run("wait 120");
			Assert.Equal("Splash", Application.loadedLevelName);
			Assert.True(UnityEngine.Advertisements.Advertisement.isReady());
			game.ToStart();
			Assert.Equal("Start", Application.loadedLevelName);
			// The splash has loaded 15 blocks by the time the menu opens, and the BlockManager
			// object is still present in the Start scene.
			Assert.Equal(15, BlockManager.Instance.blocksloaded);
			Assert.NotNull(GameObject.Find("BlockManager"));
			Assert.Equal(1, StorageSystem.GetOption(StorageSystem.Key.nSessions));
			Assert.Equal("NEW GAME", Play.Text("btNewGame"));
			Assert.Equal(0, Engine.Errors);

			// the next start counts a session and keeps the language chosen
			Language.Change(1);
			// A second start on the same prefs file counts a second session and shows the chosen
			// language.
			new Play(prefs: game.Prefs).ToStart();
			Assert.Equal(2, StorageSystem.GetOption(StorageSystem.Key.nSessions));
			Assert.Equal("NOVO JOGO", Play.Text("btNewGame"));
			Language.Change(0);

			// a second splash, as after a scene reload, keeps the blocks already loaded
			Application.LoadLevel("Splash");
			game.ToStart();
			Assert.Equal(15, BlockManager.Instance.blocksloaded);
		}
	}

	[Fact]
	public void MenuButtonsAndKeys()
	{
		using (Play game = new Play().ToStart())
		{
			Assert.True(Play.Find("ContinueDisabled").activeSelf);
			game.Run("click Options");
			Assert.True(Play.Find("PauseScreen").activeInHierarchy);
			game.Run("press Escape", "click Credits");
			Assert.True(Play.Find("CreditsScreen").activeInHierarchy);
			Assert.Null(Play.Find("Menu"));
			Assert.Equal(100, GooglePlayGames.PlayGamesPlatform.Instance.Progress(Achiev.ThankYou));
			game.Run("press Escape");
			Assert.True(Play.Find("Menu").activeInHierarchy);
			game.Run("press Return", "wait 2");
			Assert.Equal("Play", Application.loadedLevelName);
		}
	}

	[Fact]
	public void NewGameAsksFirstWhenASaveExists()
	{
		using (Play game = new Play().ToStart())
		{
			// A positive nRuns makes a save exist, so NewGame asks for confirmation first.
			PlayerPrefs.SetInt("nRuns", 3);
			game.Run("click NewGame");
			Assert.True(Play.Find("Confirmation").activeSelf);
			game.Run("click ConfirmNo");
			Assert.Null(Play.Find("Confirmation"));
			game.Run("click NewGame", "click ConfirmYes", "wait 2");
			Assert.Equal("Play", Application.loadedLevelName);
			Assert.False(StorageSystem.HasSave());
		}
	}

	[Fact]
	public void EscapeOnTheMenuQuits()
	{
		using (Play game = new Play().ToStart())
		{
			game.Run("press Escape");
			Assert.True(Application.quitting);
		}
	}

	[Fact]
	public void TopBarShowsHeldStarsAndSignsIn()
	{
		using (Play game = new Play())
		{
			StorageSystem.SaveStar("Stars_Star2");
			game.ToStart();
			Assert.True(Play.Find("StarDisplay").activeSelf);
			Assert.Null(Play.Find("Star0"));
			Assert.NotNull(Play.Find("Star2"));
			Assert.True(UpUpSocial.isAutheticated);
			Assert.Null(Play.Find("Login"));
			Assert.NotNull(Play.Find("Achievements"));
		}
	}

	[Fact]
	public void ATurnedDownSignInLeavesLoginOnTheTopBar()
	{
		// The signin no command goes before ToStart, so the first sign-in attempt is turned down.
		using (Play game = new Play().Run("signin no").ToStart())
		{
			Assert.False(UpUpSocial.isAutheticated);
			Assert.Null(Play.Find("Achievements"));
			Assert.Null(Play.Find("Leaderboard"));
			game.Run("signin yes", "click Login");
			Assert.True(UpUpSocial.isAutheticated);
			Assert.Null(Play.Find("Login"));
			Assert.NotNull(Play.Find("Achievements"));
			Assert.NotNull(Play.Find("Leaderboard"));
		}
	}

	[Fact]
	public void HoldingFire2AndFire3WipesDataOrSwitchesToTheJokeLanguage()
	{
		using (Play game = new Play().ToStart())
		{
			PlayerPrefs.SetInt("nRuns", 3);
			// A 170-unit hold keeps the save; another 20 units, 190 in all, wipes it.
			game.Run("hold Fire2 170", "hold Fire3 170", "wait 170");
			Assert.True(StorageSystem.HasSave());
			game.Run("hold Fire2 20", "hold Fire3 20", "wait 20");
			Assert.False(StorageSystem.HasSave());
			Assert.True(Play.Find("ContinueDisabled").activeSelf);

			game.Run("click Credits", "hold Fire2 190", "hold Fire3 190", "wait 190");
			Assert.Equal("HUE", Language.Get("SystemLanguage"));
			// Language is set back to index 0, because the Play constructor does not reset it.
			Language.Change(0);
		}
	}
}

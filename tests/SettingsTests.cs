/*
 * Checks the options and pause screens: the audio toggles and the language, which must survive a
 * fresh start; the run timer, which stays locked until nCompletes is set; pausing on Escape or on
 * lost focus; quitting to the menu; and restarting.
 */
using UnityEngine;
using Xunit;

/// <summary>The settings and pause screen.</summary>
public class SettingsTests
{
	[Fact]
	public void ToggleAndLanguageChoicesAreKeptForTheNextStart()
	{
		using (Play game = new Play().ToStart())
		{
			game.Run("click Options", "click BGM");
			Assert.True(Audio.BGM.mute);
			Assert.Contains("OFF", Play.Text("BGMText"));
			game.Run("click SFX", "click SFX");
			Assert.False(Audio.SFX.mute);
			game.Run("click LANG");
			Assert.Equal("AJUSTES", Play.Text("Title"));
			Assert.Equal("NOVO JOGO", Play.Text("btNewGame"));

			// A new Play on the same prefs file resets the statics and starts a new host, so the
			// mute states and the language must come back from the saved file.
			new Play(prefs: game.Prefs).ToStart().Run("click Options");
			Assert.True(Audio.BGM.mute);
			Assert.False(Audio.SFX.mute);
			Assert.Equal("IDIOMA", Play.Text("LANGText").Substring(0, 6));
			game.Run("click LANG");
			Assert.Equal("LANGUAGE", Play.Text("LANGText").Substring(0, 8));
		}
	}

	[Fact]
	public void RunTimerIsLockedUntilAClimbIsFinished()
	{
		using (Play game = new Play().ToStart())
		{
			game.Run("click Options");
			Assert.NotNull(Play.Find("TimerDisabled"));
			game.Run("click TIMER");
			Assert.False(StorageSystem.IsOptionOn(StorageSystem.Key.runTimer));

			// Setting nCompletes to 1 unlocks the timer once the options screen is reopened.
			StorageSystem.SetOption(StorageSystem.Key.nCompletes, 1);
			game.Run("click OK", "click Options");
			Assert.Null(Play.Find("TimerDisabled"));
			game.Run("click TIMER");
			Assert.True(StorageSystem.IsOptionOn(StorageSystem.Key.runTimer));
			Assert.Contains("ON", Play.Text("TIMERText"));
		}
	}

	[Fact]
	public void PauseInPlayStopsTimeAndQuitsToTheMenuSaved()
	{
		using (Play game = new Play().ToClimb())
		{
			GameObject pause = GameManager.Instance.pauseScreen;
			game.Run("press Escape");
			Assert.True(pause.activeSelf);
			Assert.Equal(0, Time.timeScale);
			Assert.Equal("PAUSE", Play.Text("Title"));
			game.Run("click OK");
			Assert.Equal(1, Time.timeScale);

			game.Run("focus off");
			Assert.True(pause.activeSelf);
			game.Run("press Start");
			Assert.False(pause.activeSelf);

			// With LostFocusByAd set, losing focus leaves the pause screen closed.
			GameManager.LostFocusByAd = true;
			game.Run("focus off");
			Assert.False(pause.activeSelf);

			CharacterScript.Instance.crystals = 4;
			game.Run("press Return", "click MENU", "click QuitYes", "wait 2");
			Assert.Equal("Start", Application.loadedLevelName);
			// Quitting to the menu writes the crystals to PlayerPrefs, and the menu then offers
			// Continue.
			Assert.Equal(4, PlayerPrefs.GetInt("crystals"));
			Assert.Null(Play.Find("ContinueDisabled"));
		}
	}

	[Fact]
	public void RestartClearsTheSaveAndLoadsPlayAfresh()
	{
		using (Play game = new Play().ToClimb())
		{
			game.Run("press Return", "click Restart", "wait 2");
			Assert.False(StorageSystem.HasSave());
			Assert.Equal("Play", Application.loadedLevelName);
			Assert.True(GameManager.Instance.loadingScreen.activeSelf);
			game.Run("wait 60");
			Assert.Equal(1, CharacterScript.Instance.nRuns);
			Assert.Equal(1, Time.timeScale);
		}
	}
}

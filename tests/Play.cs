using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A new start of the game with its own PlayerPrefs file, driven by typed commands.</summary>
public sealed class Play : IDisposable
{
	public readonly string Prefs;
	public Program Host;

	public Play(bool phone = false, string prefs = null)
	{
		Prefs = prefs ?? Path.GetTempFileName();
		// a fresh process: the game's statics as they start, an English machine, a fixed draw
		TutorialPlay.IsActive = GameManager.isDebug = GameManager.LostFocusByAd = false;
		typeof(SafeHouse).GetField("LastDestroyed", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0f);
		CultureInfo.CurrentUICulture = new CultureInfo("en-US");
		UnityEngine.Random.seed = 7;
		GooglePlayGames.PlayGamesPlatform.Instance.SignInAnswer = true;
		Host = new Program(phone, Prefs);
		Engine.Errors = 0;
	}

	public Play Run(params string[] commands)
	{
		foreach (string c in commands) Host.Execute(c);
		return this;
	}

	/// <summary>From the splash to the start menu.</summary>
	public Play ToStart() { return Run("wait 360"); }

	/// <summary>A new game, waiting until the loading screen is gone and the first-run tutorial
	/// is passed.</summary>
	public Play ToClimb()
	{
		ToStart().Run("click NewGame", "wait 60");
		for (int i = 0; i < 5 && TutorialPlay.IsActive; i++) Run("wait 61", "press Jump");
		return Run("wait 10");
	}

	public static GameObject Find(string name) { return GameObject.Find(name); }

	public static string Text(string name) { return GameObject.Find(name).GetComponent<UnityEngine.UI.Text>().text; }

	public void Dispose() { File.Delete(Prefs); }
}

using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class Scratch
{
	static StringWriter log = new StringWriter();
	static void P(string s) { log.WriteLine(s); File.WriteAllText("/tmp/scratch.txt", log.ToString()); }

	[Fact]
	public void Walk()
	{
		var old = Console.Out; Console.SetOut(log);
		try {
		using (Play game = new Play(true).ToStart())
		{
			game.Run("click NewGame", "wait 120");
			for (int i = 0; i < 4; i++) game.Run("touch 0.5 0.5", "wait 62");
			CharacterScript c = CharacterScript.Instance;
			P("tut " + TutorialPlay.IsActive + " pos " + c.transform.position + " touch " + GameManager.Instance.touch.activeInHierarchy);
			game.Run("touch 0.3 0.2 120", "wait 30", "touch 0.8 0.2 20", "wait 90");
			P("pos " + c.transform.position);
			game.Run("touch 0.05 0.2 60", "wait 61");
			P("pos " + c.transform.position);
			game.Run("touch 0.9 0.9", "wait 2");
			P("ts " + Time.timeScale);
			P("errors " + Engine.Errors);
		}
		} finally { Console.SetOut(old); }
	}
}

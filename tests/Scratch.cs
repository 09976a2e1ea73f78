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
		using (Play game = new Play().ToClimb())
		{
			CharacterScript c = CharacterScript.Instance;
			BlockManager bm = BlockManager.Instance;
			bm.blocksCount = 21;
			c.transform.position = bm.block1.GameObject.transform.position + new Vector3(9, -5);
			game.Run("wait 60");
			P("b1 " + bm.block1.GameObject.name + " " + bm.block1.GameObject.transform.position + " pos " + c.transform.position);
			c.transform.position = bm.block1.GameObject.transform.position + new Vector3(8, -5);
			game.Run("hold Right 200", "wait 200", "show");
			P("over " + c.gameOver + " pos " + c.transform.position + " rank " + PlayerPrefs.GetFloat("rankTime") + " completes " + StorageSystem.GetOption(StorageSystem.Key.nCompletes));
			game.Run("click EndingMenu", "wait 5", "show");
			P("errors " + Engine.Errors);
		}
		} finally { Console.SetOut(old); }
	}
}

using UnityEngine;
using Xunit;

public class BuildTests
{
	[Fact]
	public void SavedCharacterComesBackFromThePrefsFile()
	{
		using (Play game = new Play().ToClimb())
		{
			CharacterScript c = CharacterScript.Instance;
			c.crystals = 12;
			c.attLevel[2] = 3;
			StorageSystem.Save(c);
			PlayerPrefs.FilePath = game.Prefs;
			c.crystals = 0;
			c.attLevel[2] = 0;
			StorageSystem.Load(c);
			Assert.Equal(12, c.crystals);
			Assert.Equal(3, c.attLevel[2]);
			Assert.Equal(0, Engine.Errors);
		}
	}
}

/*
 * Drives whole game starts through Play and checks the climb itself: walking and jumping from the
 * start block, the side of a step, block placement up to the top, cold, hazards, crystals, stars,
 * the tutorial, debug keys and touch pads. Each test opens a Play in a using block, so its
 * PlayerPrefs file is deleted at the end, and it moves the game on only through Run commands
 * between asserts. Tests read and set the game's singletons directly, often moving the character
 * by hand or topping up healthTime so the cold cannot end a run midway.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>A climb, and the rules it rests on.</summary>
public class ClimbTests
{
	/// <summary>
	/// Casts a ray straight down from (x, top), up to 40 units long, against only the layer named
	/// Colliders, and returns the y of the hit point; top must lie above the surface being
	/// measured.
	/// </summary>
	static float Ground(float x, float top)
	{
		return Physics2D.Raycast(new Vector2(x, top), -Vector2.up, 40, 1 << LayerMask.NameToLayer("Colliders")).point.y;
	}

	[Fact]
	public void WalkAndJumpFromTheStartBlock()
	{
		// Made without ToStart so that the run timer can be switched on before the menu loads; its
		// text is checked further down.
		using (Play game = new Play())
		{
			StorageSystem.SetOption(StorageSystem.Key.runTimer, true);
			game.ToStart().Run("click NewGame", "wait 3");
			Assert.True(GameManager.Instance.loadingScreen.activeSelf);
			game.ToClimb();
			CharacterScript c = CharacterScript.Instance;
			Assert.False(GameManager.Instance.loadingScreen.activeSelf);
			float ground = c.transform.position.y;
			// The character rests 0.45 above the ray's hit at its own x, compared to two decimal
			// places.
			Assert.Equal(Ground(c.transform.position.x, 10) + 0.45f, ground, 2);

			game.Run("hold Right 40", "wait 20", "hold Jump 15", "wait 10");
			Assert.True(c.transform.position.y > ground + 0.5f);
			game.Run("wait 60");
			Assert.True(c.transform.position.x > 1002.5f);
			Assert.Equal(ground, c.transform.position.y, 2);
			// With runTimer on, the timer reads 0: and then a two-digit second count starting with
			// 0, so the run has lasted under ten seconds.
			Assert.Matches("^0:0[0-9]$", Play.Text("RunTimer"));

			// the camera and the character stay right of the blocks' left edge
			float left = BlockManager.Instance.GetLeftPos();
			c.transform.position = new Vector3(left - 3, ground + 1);
			game.Run("wait 2");
			Assert.True(c.transform.position.x >= left + 0.5f);
			// aspect times orthographicSize is half the view width of an orthographic camera, so
			// the camera's left view edge must not lie left of the blocks' edge, with 0.01 of
			// slack.
			Assert.True(Camera.main.transform.position.x >= left + Camera.main.aspect * Camera.main.orthographicSize - 0.01f);
			Assert.Equal(0, Engine.Errors);
		}
	}

	[Fact]
	public void AStepsSideIsNoGround()
	{
		using (Play game = new Play().ToClimb())
		{
			CharacterScript c = CharacterScript.Instance;
			// Holding Right for 400 units walks the character into the face of a step; its resting
			// place there is kept as wall.
			game.Run("hold Right 400", "wait 300");
			Vector3 wall = c.transform.position;
			game.Run("press Jump", "wait 10");
			Assert.True(c.transform.position.y < wall.y + 0.3f);

			// falling along the step's face, a press of Jump does nothing
			c.transform.position = wall + new Vector3(0, 0.5f);
			// After three units of falling from half a unit above that spot, a Jump press must
			// leave the vertical velocity still negative.
			game.Run("wait 3", "press Jump", "wait 1");
			Assert.True(c.GetComponent<Rigidbody2D>().velocity.y < 0);
		}
	}

	[Fact]
	public void EachBlockMeetsTheLastOneAndTheTopComesAfterTwentyOne()
	{
		using (Play game = new Play().ToClimb())
		{
			BlockManager bm = BlockManager.Instance;
			CharacterScript c = CharacterScript.Instance;
			var seen = new List<GameObject>();
			// Each pass stands the character half a block width plus one right of block1's
			// position and one unit up, which places the next block within a single wait.
			for (int i = 1; i <= 21; i++)
			{
				Vector3 b1 = bm.block1.GameObject.transform.position;
				// Health is refilled to 40 on every pass so that the cold cannot end the run
				// during the 21 placements.
				c.healthTime = 40;
				c.transform.position = b1 + new Vector3(bm.BlockPixelWidth / 2 + 1, 1);
				game.Run("wait 1");
				Vector3 next = bm.block1.GameObject.transform.position;
				Assert.Equal(b1.x + bm.BlockPixelWidth, next.x, 3);
				Assert.Equal(Ground(next.x - 0.2f, next.y), Ground(next.x + 0.2f, next.y), 3);
				Assert.Equal(i + 1, bm.blocksCount);
				// By integer division the level rises once every three blocks: pass 1 gives 2/3 =
				// 0, pass 2 gives 1, pass 21 gives 22/3 = 7.
				Assert.Equal((i + 1) / 3, bm.currentLevel);
				seen.Add(bm.block0.GameObject);
			}
			Assert.Equal("b", bm.block1.GameObject.name);
			game.Run("wait 1");
			// Unity's == null is true for a destroyed object: one wait later the block0 seen on
			// pass 20 is gone, while the one from pass 21 remains.
			Assert.True(seen[19] == null);
			Assert.True(seen[20] != null);
		}
	}

	[Fact]
	public void ColdDrainsTheLifeBarAndKills()
	{
		using (Play game = new Play().ToClimb())
		{
			CharacterScript c = CharacterScript.Instance;
			SpriteRenderer front = GameObject.Find("front").GetComponent<SpriteRenderer>();
			Sprite shown = front.sprite;
			game.Run("wait 600");
			Assert.True(shown == null);
			// The new sprite's width is the texture width scaled by healthTime over 40; a 200-wide
			// texture at healthTime 30 gives 150.
			Assert.Equal(front.sprite.texture.width * c.healthTime / 40, front.sprite.rect.width, 1);
			Assert.True(c.healthTime < 31);
			// Death has to come between 2360 and 2420 units into the climb.
			game.Run("wait 1760");
			Assert.True(c.isAlive);
			game.Run("wait 60");
			Assert.False(c.isAlive);
		}
	}

	[Fact]
	public void SpikesAndActiveGeysersKill()
	{
		using (Play game = new Play().ToClimb())
		{
			CharacterScript c = CharacterScript.Instance;
			// A bare object named DeathCollider9 with a box collider acts as a spike, set 1.5
			// right and 0.2 below the character, in its walking path.
			GameObject spike = new GameObject("DeathCollider9");
			spike.AddComponent<BoxCollider2D>();
			spike.transform.position = c.transform.position + new Vector3(1.5f, -0.2f);
			game.Run("hold Right 60", "wait 60");
			Assert.False(c.isAlive);

			// A second Play on the same prefs file resets the statics and builds a new host; game
			// takes over that host, so game's Dispose still deletes the shared file.
			game.Host = new Play(prefs: game.Prefs).ToClimb().Host;
			c = CharacterScript.Instance;
			GameObject geyser = (GameObject)Object.Instantiate(Resources.Load("Prefabs/Geyser"));
			geyser.name = "Geyser9";
			geyser.transform.position = c.transform.position;
			Animator animator = geyser.GetComponent<Animator>();
			game.Run("wait 2");
			Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("idle"));
			Assert.False(geyser.GetComponent<Collider2D>().enabled);
			Assert.True(c.isAlive);
			// Steps one unit at a time, for at most 400 units, until the animator leaves idle.
			for (int i = 0; i < 400 && animator.GetCurrentAnimatorStateInfo(0).IsName("idle"); i++) game.Run("wait 1");
			Assert.True(geyser.GetComponent<Collider2D>().enabled);
			game.Run("wait 1");
			Assert.False(c.isAlive);
			game.Run("wait 400");
			Assert.False(animator.GetCurrentAnimatorStateInfo(0).IsName("active") && !geyser.GetComponent<Collider2D>().enabled);
		}
	}

	[Fact]
	public void CrystalsAreTakenAndDrawnByTheMagnet()
	{
		using (Play game = new Play().ToClimb())
		{
			CharacterScript c = CharacterScript.Instance;
			Transform crystal = BlockManager.Instance.block0.GameObject.transform.Find("Crystals").GetChild(0);
			c.magnet = 2;
			// The crystal starts about 1.53 from the character (1.5 across, 0.3 up); with magnet
			// at 2 it must be under 1.5 away one unit later.
			Vector3 start = c.transform.position + new Vector3(1.5f, 0.3f);
			crystal.position = start;
			game.Run("wait 1");
			Assert.True(Vector3.Distance(crystal.position, c.transform.position) < 1.5f);
			game.Run("wait 20");
			Assert.True(crystal == null);
			Assert.Equal(1, c.crystals);
			Assert.Equal(1, c.crystalsInThisRun);
			Assert.Equal(1, StorageSystem.GetOption(StorageSystem.Key.totalCrystals));
			Assert.Equal(1, StorageSystem.GetOption(StorageSystem.Key.recordCrystalsInOneTry));
		}
	}

	[Fact]
	public void StarsAreKeptAndDoNotComeBack()
	{
		using (Play game = new Play().ToClimb())
		{
			CharacterScript c = CharacterScript.Instance;
			GameObject star = (GameObject)Object.Instantiate(Resources.Load("Prefabs/Star"));
			// Stars 0 to 3 are saved first, so taking this one, named as star 4, completes the
			// set.
			star.name = "Stars_Star4";
			for (int i = 0; i < 4; i++) StorageSystem.SaveStar("Stars_Star" + i);
			star.transform.position = c.transform.position;
			game.Run("wait 2");
			Assert.True(star == null);
			Assert.True(StorageSystem.HasStar(4));
			Assert.Equal(100, GooglePlayGames.PlayGamesPlatform.Instance.Progress(Achiev.FullConstellation));
			Assert.Equal(100, GooglePlayGames.PlayGamesPlatform.Instance.Progress(Achiev.SecretStar));
			Assert.Empty(Object.FindObjectsOfType<Star>());
		}
	}

	[Fact]
	public void TutorialFramesShowOneByOne()
	{
		using (Play game = new Play().ToStart())
		{
			game.Run("click NewGame", "wait 120");
			Assert.True(TutorialPlay.IsActive);
			Assert.False(GameManager.Instance.pauseButton.activeSelf);
			Assert.NotNull(Play.Find("TutorialObjective"));
			// Each Jump press followed by 61 units moves the tutorial on to its next frame.
			game.Run("press Jump", "wait 61");
			Assert.Null(Play.Find("TutorialObjective"));
			Assert.NotNull(Play.Find("TutorialCrystal"));
			game.Run("press Jump", "wait 61", "press Jump", "wait 61", "press Jump", "wait 2");
			Assert.False(TutorialPlay.IsActive);
			Assert.True(GameManager.Instance.pauseButton.activeSelf);
		}
	}

	[Fact]
	public void DebugModeShowsLevelsAndKeepsTheClimberAlive()
	{
		using (Play game = new Play().ToClimb())
		{
			CharacterScript c = CharacterScript.Instance;
			// Fire2 and Fire3 held together for 190 units switch debug mode on, and the same hold
			// later switches it off.
			game.Run("hold Fire2 190", "hold Fire3 190", "wait 190");
			Assert.True(GameManager.isDebug);
			game.Run("press T", "press U", "press O", "wait 1");
			Assert.Equal(1, c.attLevel[0]);
			Assert.Equal(1, c.attLevel[2]);
			Assert.Equal(100, c.crystals);
			Assert.Contains("Level (O/L): 1", GameManager.Instance.DebugLevelsText.text);
			Assert.Contains("fps", GameManager.Instance.DebugText.text);
			Assert.True(GameManager.Instance.snowflakes.isStopped);
			c.healthTime = 0;
			game.Run("wait 2");
			Assert.True(c.isAlive);
			game.Run("hold Fire2 190", "hold Fire3 190", "wait 190");
			Assert.False(GameManager.isDebug);
		}
	}

	[Fact]
	public void PadsMoveAndPauseOnAPhone()
	{
		using (Play game = new Play(true).ToStart())
		{
			game.Run("click NewGame", "wait 120");
			// Four touches at the screen centre, each followed by 62 units, step through the
			// tutorial frames.
			for (int i = 0; i < 4; i++) game.Run("touch 0.5 0.5", "wait 62");
			CharacterScript c = CharacterScript.Instance;
			Assert.True(GameManager.Instance.touch.activeInHierarchy);
			float x = c.transform.position.x, y = c.transform.position.y;
			game.Run("touch 0.3 0.2 60", "wait 30", "touch 0.8 0.2 15", "wait 10");
			Assert.True(c.transform.position.y > y + 0.5f);
			game.Run("wait 30");
			Assert.True(c.transform.position.x > x + 1);
			x = c.transform.position.x;
			game.Run("touch 0.05 0.2 60", "wait 61");
			Assert.True(c.transform.position.x < x);
			// A touch near the top-right corner pauses the game, leaving timeScale at 0.
			game.Run("touch 0.9 0.9", "wait 2");
			Assert.Equal(0, Time.timeScale);
		}
	}
}

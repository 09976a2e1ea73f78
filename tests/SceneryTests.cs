/*
 * Checks the parallax background, the drifting clouds, and two parts added by hand to a scene: the
 * HealthBar box drawing and the OldGeyser motion.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Scenery and the spare components.</summary>
public class SceneryTests
{
	[Fact]
	public void BackgroundTilesFollowTheCameraAtAFifth()
	{
		using (Play game = new Play().ToClimb())
		{
			Transform bg1 = Play.Find("Background1").transform, bg2 = Play.Find("Background2").transform;
			float width = bg1.GetComponent<SpriteRenderer>().bounds.size.x;
			Vector3 cam = Camera.main.transform.position;
			// The tile sits at cam.x minus the remainder of cam.x/5 over the tile width: with
			// cam.x 60 and width 20 that is 60 - 12 = 48, and with cam.x 100 it is 100 - 0 = 100.
			Assert.Equal(cam.x - (cam.x / 5f) % width, bg1.position.x, 2);
			Assert.Equal(bg1.position.x + width, bg2.position.x, 2);
			Assert.Equal(cam.z + 10, bg1.position.z, 2);
		}
	}

	[Fact]
	public void CloudsDriftRightAndGoPastTen()
	{
		using (Play game = new Play().ToStart())
		{
			Cloud cloud = Object.FindObjectsOfType<Cloud>().First();
			Assert.StartsWith("Sprites/Start/nuvem_", cloud.GetComponent<SpriteRenderer>().sprite.name);
			float x = cloud.transform.position.x;
			game.Run("wait 10");
			Assert.True(cloud.transform.position.x > x);
			cloud.transform.position = new Vector3(9.99f, 1);
			game.Run("wait 2");
			Assert.True(cloud == null);
		}
	}

	[Fact]
	public void HealthBarDrawsAGrowingBox()
	{
		using (Play game = new Play().ToStart())
		{
			HealthBar bar = new GameObject("HealthBar").AddComponent<HealthBar>();
			game.Run("wait 1");
			// GUI.Boxes records the drawn boxes; one wait yields two of them.
			Assert.Equal(2, GUI.Boxes.Count);
			float first = GUI.Boxes[1].Key.width;
			game.Run("wait 60");
			Assert.Equal(60, GUI.Boxes[0].Key.width);
			// The second box widens by 0.05 per unit, so 60 units add 3.
			Assert.Equal(first + 60 * 0.05f, GUI.Boxes[1].Key.width, 1);
		}
	}

	[Fact]
	public void OldGeyserRisesAndFallsWithItsColliderOffWhileDown()
	{
		using (Play game = new Play().ToStart())
		{
			GameObject go = new GameObject("OldGeyser");
			go.AddComponent<BoxCollider2D>();
			OldGeyser geyser = go.AddComponent<OldGeyser>();
			geyser.SetPos(new Vector3(2, 1));
			game.Run("wait 2");
			Assert.False(go.GetComponent<Collider2D>().enabled);
			float low = 1, high = 1;
			for (int i = 0; i < 600; i++)
			{
				game.Run("wait 1");
				float y = go.transform.localPosition.y;
				low = Mathf.Min(low, y);
				high = Mathf.Max(high, y);
				if (y > 1) Assert.True(go.GetComponent<Collider2D>().enabled);
			}
			// Over 600 units the geyser swings between about 0.75 and 1.244, checked to one
			// decimal, and its collider is on whenever it is above 1.
			Assert.Equal(0.75f, low, 1);
			Assert.Equal(1.244f, high, 1);
			Assert.Equal(2, go.transform.localPosition.x);
		}
	}
}

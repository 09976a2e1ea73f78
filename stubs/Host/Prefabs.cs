// The prefabs under Resources/Prefabs, built in code in place of the engine's prefab files: the
// objects, names, tags, components and field values that the scripts look up.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	static class Prefabs
	{
		public static GameObject Build(string path)
		{
			switch (path)
			{
				case "Prefabs/Character": return Character();
				case "Prefabs/Score": return Score();
				case "Prefabs/Crystal": return Pickup("Crystal", 0.5f, 0.5f).AddComponent<Crystal>().gameObject;
				case "Prefabs/Star": return Pickup("Star", 0.6f, 0.6f).AddComponent<Star>().gameObject;
				case "Prefabs/Flag": return Pickup("Flag", 1f, 2f);
				case "Prefabs/SafeHouse": return SafeHouse();
				case "Prefabs/PopupRating": return Rating();
				case "Prefabs/Tutorial/TutorialPlay": return TutorialPlay();
				case "Prefabs/Tutorial/TutorialMarket": return TutorialMarket("TutorialMarket", "TutorialMarket");
				case "Prefabs/Tutorial/TutorialMarketBoost": return TutorialMarket("TutorialMarketBoost", "TutorialBoost");
				case "Prefabs/Geyser": return Geyser();
				default: return null;
			}
		}

		static GameObject Character()
		{
			GameObject c = Make.Sprite("Character", null, 0, 0, "Sprites/Play/character").gameObject;
			c.tag = "Player";
			c.AddComponent<Animator>().controller = new AnimatorController("idle").Transition("", "death", "dead").Transition("dead", "revive", "idle");
			c.AddComponent<Rigidbody2D>();
			Make.Box(c, 0.5f, 0.9f, false);
			Make.Obj("GroundCheck", c.transform, 0, -0.5f);
			c.AddComponent<CharacterScript>();
			return c;
		}

		static GameObject Score()
		{
			ScoreManager s = Make.Obj("Score", null).AddComponent<ScoreManager>();
			SpriteRenderer shade = Make.Sprite("Shade", s.transform, 0, 0, "Sprites/Score/shade", 20);
			shade.color = new Color(0, 0, 0, 0.6f);
			shade.gameObject.AddComponent<Fader>();
			Make.Sprite("you_died", s.transform, 0, 3, "Sprites/Score/you_died");
			s.youDiedPT = Resources.Load<Sprite>("Sprites/Score/you_died_pt");
			Make.Sprite("dead_char", s.transform, 0, 0, "Sprites/Play/character_dead");
			Transform panel = Make.Obj("Panel", s.transform).transform;
			Transform stats = Make.Obj("Stats", panel, 5, 0).transform;
			s.mountainSR = Make.Sprite("Mountain", stats, 0, -2, "Sprites/Score/mountain", 3);
			s.record = Make.Obj("RecordMarker", stats, -1.5f, -2).transform;
			s.recordText = Make.TextMesh("RecordText", s.record, 0, 0);
			Make.TextMesh("Record", s.record, 0, 0.3f, true);
			s.recordMaxPos = Make.Obj("RecordMax", stats, -1.5f, 1).transform;
			s.height = Make.Obj("HeightMarker", stats, 1.5f, -2).transform;
			s.heightText = Make.TextMesh("HeightText", s.height, 0, 0);
			s.heightMaxPos = Make.Obj("HeightMax", stats, 1.5f, 1).transform;
			s.crystalsText = Make.TextMesh("CrystalsText", panel, 5, -3);
			return s.gameObject;
		}

		/// <summary>A sprite with a trigger box, to be touched.</summary>
		static GameObject Pickup(string name, float width, float height)
		{
			GameObject go = Make.Sprite(name, null, 0, 0, "Sprites/Play/" + name.ToLower()).gameObject;
			Make.Box(go, width, height, true);
			return go;
		}

		static GameObject SafeHouse()
		{
			GameObject root = Make.Sprite("SafeHouse", null, 0, 0, "Sprites/Play/SafeHouse/sh_inside", 3).gameObject;
			Make.Box(root, 1f, 0.7f, true);
			root.AddComponent<AudioSource>().loop = true;
			SafeHouse sh = root.AddComponent<SafeHouse>();
			sh.outside = Make.Sprite("outside", root.transform, 0, 0, "Sprites/Play/SafeHouse/sh_outside");
			sh.menu = Make.Obj("menu", root.transform, 0, 0.8f);
			Transform menu = sh.menu.transform;
			sh.powerupsButtons = new List<GameObject>();
			string[] buttons = { "HealButton", "MapButton", "MagnetButton" }, art = { "cura", "mapa", "ima" };
			for (int i = 0; i < 3; i++) sh.powerupsButtons.Add(Make.Sprite(buttons[i], menu, -0.35f + 0.35f * i, 0, "Sprites/Play/SafeHouse/sh_" + art[i], 0.1f).gameObject);
			sh.hint = Make.TextMesh("hint", menu, 0, 0.25f);
			sh.secondRow = Make.Obj("secondRow", menu, 0.1f, -0.3f);
			sh.adButton = Make.Sprite("adButton", sh.secondRow.transform, -0.25f, 0, "Sprites/Play/SafeHouse/sh_ad", 0.1f);
			sh.crystalButton = Make.Sprite("crystalButton", sh.secondRow.transform, 0.05f, 0, "Sprites/Play/SafeHouse/sh_crystal", 0.1f);
			sh.priceText = Make.TextMesh("priceText", sh.crystalButton.transform, 0, 0);
			sh.priceTextShadow = Make.TextMesh("priceTextShadow", sh.crystalButton.transform, 0, 0);
			Make.Sprite("back", sh.secondRow.transform, 0.35f, 0, "Sprites/Play/SafeHouse/sh_back", 0.1f);
			sh.wallet = Make.Obj("wallet", menu).transform;
			sh.walletText = Make.TextMesh("walletText", sh.wallet, 0, 0);
			sh.tutorial = Make.TextMesh("TutorialSafeHouse", root.transform, 0, 0.5f, true).gameObject;
			return root;
		}

		static GameObject Rating()
		{
			Canvas canvas = Make.Canvas("PopupRating");
			Rating r = canvas.gameObject.AddComponent<Rating>();
			r.canvas = canvas;
			Make.Image("RatingWindow", canvas.transform, 0, 0, 700, 450);
			Make.Label("RatingTitle", canvas.transform, 0, 120);
			Make.Label("RatingDescription", canvas.transform, 0, 40);
			Make.Button("Rate", canvas.transform, -150, -120, "btRate", r, "ButtonRateClicked");
			Make.Button("Close", canvas.transform, 150, -120, null, "X").onClick.AddPersistentListener(r, "ButtonCloseClicked");
			return r.gameObject;
		}

		static GameObject TutorialPlay()
		{
			GameObject root = Make.UI("TutorialPlay", null, 0, 0, 1280, 720);
			root.AddComponent<TutorialPlay>();
			Make.Image("Shade", root.transform, 0, 0, 1280, 720).gameObject.AddComponent<Canvas>();
			foreach (string frame in new[] { "TutorialObjective", "TutorialCrystal", "TutorialSpike", "TutorialCold" })
			{
				GameObject f = Make.UI(frame + "Frame", root.transform, 0, 0, 1280, 720);
				f.AddComponent<Canvas>();
				Make.Label(frame, f.transform, 0, 0);
				f.SetActive(false);
			}
			return root;
		}

		static GameObject TutorialMarket(string name, string text)
		{
			TutorialMarket t = Make.UI(name, null, 0, 0, 1280, 720).AddComponent<TutorialMarket>();
			Make.Image("TutorialShade", t.transform, 0, 0, 1280, 720);
			t.group = (RectTransform)Make.UI("Group", t.transform, 0, 0, 400, 200).transform;
			Make.Label(text, t.group, 0, 60);
			t.crystals = Make.Label("TutorialCrystals", t.transform, 450, 300, false);
			return t.gameObject;
		}

		static GameObject Geyser()
		{
			GameObject g = Make.Sprite("Geyser", null, 0, 0, "Sprites/Play/geyser").gameObject;
			g.AddComponent<Animator>().controller = new AnimatorController("idle").Transition("idle", "change", "active").Transition("active", "change", "idle").OnEnter("active", "ActivateCollider");
			Make.Box(g, 0.6f, 1.2f, true, 0.4f).enabled = false;
			g.AddComponent<Geyser>();
			return g;
		}
	}
}

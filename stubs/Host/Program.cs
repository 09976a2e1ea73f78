// The start of the headless build: loads the Splash scene and runs the typed commands that the
// README lists, one a line from standard input. It stands in for the engine's player.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public class Program
	{
		readonly Dictionary<string, int> holds = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
		/// <summary>Touches under way: position, frames done, frames held.</summary>
		readonly List<Tuple<Vector3, int[]>> fingers = new List<Tuple<Vector3, int[]>>();

		public static void Main(string[] args)
		{
			// Unlike the engine's player, which runs frames on its own clock, no frame runs here
			// except when a command steps one.
			Program host = new Program(args.Contains("--phone") || Environment.GetEnvironmentVariable("GAME_PLATFORM") == "Android");
			string line;
			while (!Application.quitting && (line = Console.ReadLine()) != null) host.Execute(line);
		}

		/// <summary>A new start of the game: everything built afresh from the Splash scene.</summary>
		public Program(bool phone, string prefsPath = null)
		{
			Engine.Reset();
			Application.quitting = false;
			Application.platform = phone ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
			if (prefsPath != null) PlayerPrefs.FilePath = prefsPath;
			Engine.SceneBuilder = Scenes.Build;
			Engine.PrefabBuilder = Prefabs.Build;
			Engine.LoadScene("Splash");
		}

		public void Execute(string line)
		{
			int hash = line.IndexOf('#');
			string[] w = (hash >= 0 ? line.Substring(0, hash) : line).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) return;
			try { Run(w); }
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is OverflowException) { Console.WriteLine("bad command: " + line); }
		}

		void Run(string[] w)
		{
			switch (w[0])
			{
				case "wait": Wait(Count(w, 1, 1)); break;
				case "press": Frame(new[] { w[1] }); Frame(); break;
				case "hold": holds[w[1]] = Count(w, 2, 1); break;
				case "click": Click(w[1]); break;
				case "tap": Tap(w[1]); break;
				case "touch": fingers.Add(Tuple.Create(new Vector3(Fraction(w[1]) * Screen.width, Fraction(w[2]) * Screen.height), new[] { 0, Count(w, 3, 1) })); break;
				case "focus": Engine.Broadcast("OnApplicationFocus", w.Length > 1 && w[1] == "on"); Frame(); break;
				case "show": Show(); break;
				case "signin": GooglePlayGames.PlayGamesPlatform.Instance.SignInAnswer = w[1] == "yes"; break;
				default: Console.WriteLine("unknown command: " + w[0]); break;
			}
		}

		static int Count(string[] w, int i, int fallback) { return w.Length > i ? int.Parse(w[i], CultureInfo.InvariantCulture) : fallback; }
		static float Fraction(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		void Wait(int frames) { for (int i = 0; i < frames && !Application.quitting; i++) Frame(); }

		/// <summary>One frame with the held keys, the ones given, and the mouse and touches.</summary>
		void Frame(IEnumerable<string> pressed = null, bool mouse = false, Vector3 mousePos = default(Vector3), Touch[] touches = null)
		{
			List<string> down = holds.Where(h => h.Value > 0).Select(h => h.Key).Concat(pressed ?? new string[0]).ToList();
			float axis = (down.Contains("Right", StringComparer.OrdinalIgnoreCase) ? 1 : 0) - (down.Contains("Left", StringComparer.OrdinalIgnoreCase) ? 1 : 0);
			List<Touch> all = (touches ?? new Touch[0]).ToList();
			foreach (var f in fingers)
				all.Add(new Touch { position = f.Item1, phase = f.Item2[0] == 0 ? TouchPhase.Began : f.Item2[0] >= f.Item2[1] ? TouchPhase.Ended : TouchPhase.Stationary });
			Input.SetFrame(down, mouse, mousePos, all.ToArray(), axis);
			foreach (string key in holds.Keys.ToList()) holds[key]--;
			foreach (var f in fingers) f.Item2[0]++;
			fingers.RemoveAll(f => f.Item2[0] > f.Item2[1]);
			Engine.Step();
		}

		/// <summary>The engine's event system: the button is pressed unless another UI image drawn
		/// after it covers its centre.</summary>
		void Click(string name)
		{
			List<GameObject> ui = Engine.AllObjects(true).Where(g => g.transform is RectTransform).ToList();
			GameObject target = ui.FirstOrDefault(g => g.name == name && g.GetComponent<Button>() != null);
			if (target == null) { Console.WriteLine("no active button " + name); return; }
			Vector3 centre = target.transform.position;
			GameObject cover = ui.Skip(ui.IndexOf(target) + 1).LastOrDefault(g => !g.transform.IsChildOf(target.transform) && g.GetComponent<Image>() != null && g.GetComponent<Image>().raycastTarget && Contains(g, centre));
			Button button = target.GetComponent<Button>();
			if (cover != null) Console.WriteLine(name + " is covered by " + cover.name);
			else if (!button.interactable) Console.WriteLine(name + " is not interactable");
			else button.onClick.Invoke();
			Frame();
		}

		static bool Contains(GameObject g, Vector3 p)
		{
			Vector3 c = g.transform.position, s = Vector3.Scale(g.transform.lossyScale, ((RectTransform)g.transform).sizeDelta);
			return Math.Abs(p.x - c.x) <= Math.Abs(s.x) / 2 && Math.Abs(p.y - c.y) <= Math.Abs(s.y) / 2;
		}

		void Tap(string name)
		{
			GameObject target = GameObject.Find(name);
			if (target == null || Camera.main == null) { Console.WriteLine("no active object " + name); return; }
			Renderer r = target.GetComponent<Renderer>();
			Vector3 p = Camera.main.WorldToScreenPoint(r != null ? r.bounds.center : target.transform.position);
			bool phone = TouchInput.IsMobile;
			Frame(null, true, p, phone ? new[] { new Touch { position = p, phase = TouchPhase.Began } } : null);
			Frame(null, false, p, phone ? new[] { new Touch { position = p, phase = TouchPhase.Ended } } : null);
		}

		void Show()
		{
			Console.WriteLine("scene: " + Application.loadedLevelName);
			if (Camera.main != null) Console.WriteLine("camera: " + Camera.main.transform.position);
			foreach (GameObject g in Engine.AllObjects(true))
			{
				string text = g.GetComponent<Text>() != null ? g.GetComponent<Text>().text : g.GetComponent<TextMesh>() != null ? g.GetComponent<TextMesh>().text : g.GetComponent<GUIText>() != null ? g.GetComponent<GUIText>().text : null;
				if (!string.IsNullOrEmpty(text)) Console.WriteLine(g.name + ": " + text.Replace("\n", " "));
			}
		}
	}
}

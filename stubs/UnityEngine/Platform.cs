// Stand-in for the game engine's platform services (Time, Input, Screen, Application, Debug,
// PlayerPrefs): the members the game's scripts call, fed by the console host.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		/// <summary>
		/// Unity smooths this value over frames; in this stub it is simply the last deltaTime.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float timeScale = 1f;

		internal static void Reset() { time = deltaTime = unscaledTime = 0; timeScale = 1; }

		internal static void Advance()
		{
			deltaTime = Engine.FrameTime * timeScale;
			time += deltaTime;
			unscaledTime += Engine.FrameTime;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode
	{
		None, Return, Escape, Space, LeftArrow, RightArrow, UpArrow, DownArrow,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
	}

	public static class Input
	{
		static HashSet<string> held = new HashSet<string>(), wasHeld = new HashSet<string>();
		static bool mouse, wasMouse;

		public static bool simulateMouseWithTouches;
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];
		/// <summary>The Horizontal axis, -1 to 1, set by the host.</summary>
		public static float horizontal;

		/// <summary>Sets what is held down during the next frame: key or button names, the mouse
		/// button and its position.</summary>
		public static void SetFrame(IEnumerable<string> down, bool mouseDown, Vector3 mousePos, Touch[] frameTouches, float axis)
		{
			wasHeld = held;
			held = new HashSet<string>(down, StringComparer.OrdinalIgnoreCase);
			wasMouse = mouse;
			mouse = mouseDown;
			mousePosition = mousePos;
			touches = frameTouches;
			horizontal = axis;
		}

		internal static void Clear() { SetFrame(new string[0], false, Vector3.zero, new Touch[0], 0); SetFrame(new string[0], false, Vector3.zero, new Touch[0], 0); }

		public static bool GetKeyDown(KeyCode key) { return held.Contains(key.ToString()) && !wasHeld.Contains(key.ToString()); }
		public static bool GetButton(string name) { return held.Contains(name); }
		public static bool GetButtonDown(string name) { return held.Contains(name) && !wasHeld.Contains(name); }
		public static bool GetButtonUp(string name) { return !held.Contains(name) && wasHeld.Contains(name); }
		/// <summary>
		/// Any axis other than Horizontal gives 0 here, while Unity reads its configured axes, such
		/// as Vertical.
		/// </summary>
		public static float GetAxis(string name) { return name == "Horizontal" ? horizontal : 0; }
		/// <summary>
		/// Only the left button (0) is tracked here; Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouse && !wasMouse; }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed size here, while Unity reports the real window size.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
	}

	public enum RuntimePlatform { LinuxPlayer, WindowsPlayer, OSXPlayer, Android, IPhonePlayer, WP8Player, BB10Player }

	public enum SystemLanguage { English, Portuguese, Spanish, French, German, Italian, Japanese, Chinese, Russian, Unknown }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string loadedLevelName = "";
		public static bool quitting;

		/// <summary>The machine's language, from its culture settings.</summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				string lang = CultureInfo.CurrentUICulture.EnglishName.Split(' ')[0];
				SystemLanguage result;
				return Enum.TryParse(lang, out result) ? result : SystemLanguage.Unknown;
			}
		}

		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		/// <summary>
		/// Prints the address instead of opening it, as Unity would.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("[Application] OpenURL " + url); }
		/// <summary>
		/// Prints, sets the flag and saves the prefs, but closes nothing; Unity shuts the player
		/// down.
		/// </summary>
		public static void Quit() { Console.WriteLine("[Application] Quit"); quitting = true; PlayerPrefs.Save(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	/// <summary>Kept in a text file, one "key&lt;TAB&gt;type&lt;TAB&gt;value" a line, written on
	/// every change.</summary>
	public static class PlayerPrefs
	{
		static string path = "playerprefs.txt";
		static Dictionary<string, object> values;

		public static string FilePath
		{
			get { return path; }
			set { path = value; values = null; }
		}

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (!File.Exists(path)) return values;
				foreach (string line in File.ReadAllLines(path))
				{
					string[] p = line.Split('\t');
					if (p.Length < 3) continue;
					string v = string.Join("\t", p.Skip(2));
					values[p[0]] = p[1] == "int" ? (object)int.Parse(v, CultureInfo.InvariantCulture) : p[1] == "float" ? float.Parse(v, CultureInfo.InvariantCulture) : Unescape(v);
				}
				return values;
			}
		}

		static string Unescape(string s) { return s.Replace("\\n", "\n").Replace("\\\\", "\\"); }
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\n", "\\n"); }

		static void Set(string key, object value) { Values[key] = value; Save(); }
		static T Get<T>(string key, T fallback) { object v; return Values.TryGetValue(key, out v) && v is T t ? t : fallback; }

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key) { return Get(key, 0); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static string GetString(string key) { return Get(key, ""); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }

		public static void Save()
		{
			File.WriteAllLines(path, Values.Select(p => p.Key + "\t" + (p.Value is int ? "int" : p.Value is float ? "float" : "string") + "\t" +
				(p.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : p.Value is string s ? Escape(s) : Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
		}
	}
}

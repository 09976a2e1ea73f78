// Stand-in for the game engine's assets (Resources, TextAsset, Sprite, Texture2D, Material,
// AudioClip): prefabs come from the host, text assets from files under the output's Resources/,
// and art or sound that no file provides is a blank placeholder named after its path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text;
	}

	public class Texture2D : Object
	{
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object { }

	public class AudioClip : Object { }

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
		public Vector2 pivot;
		public float pixelsPerUnit = 100;

		public Vector3 size { get { return new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0); } }

		/// <summary>pivot is given in fractions of the rect, as the engine takes it.</summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100)
		{
			return new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, name = texture.name };
		}
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		internal static void Clear() { loaded.Clear(); }

		public static Object Load(string path) { return Load(path, typeof(GameObject)) ?? Load(path, typeof(TextAsset)); }

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		public static T[] LoadAll<T>(string path) where T : Object
		{
			string dir = Path.Combine(Root, path);
			if (!Directory.Exists(dir)) return new T[0];
			return Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal)
				.Select(f => Load<T>(Path.GetRelativePath(Root, Path.ChangeExtension(f, null)).Replace('\\', '/'))).Where(a => a != null).ToArray();
		}

		static Object Load(string path, Type type)
		{
			string key = type.Name + ":" + path;
			Object asset;
			if (loaded.TryGetValue(key, out asset) && asset) return asset;
			asset = Make(path, type);
			if (asset != null) loaded[key] = asset;
			return asset;
		}

		static Object Make(string path, Type type)
		{
			string name = Path.GetFileName(path);
			if (type == typeof(GameObject))
			{
				GameObject prefab = null;
				if (Engine.PrefabBuilder != null) Engine.Build(() => prefab = Engine.PrefabBuilder(path), true);
				return prefab;
			}
			if (type == typeof(TextAsset))
			{
				string dir = Path.GetDirectoryName(Path.Combine(Root, path));
				string file = Directory.Exists(dir) ? Directory.GetFiles(dir, name + ".*").FirstOrDefault() : null;
				return file == null ? null : new TextAsset { name = name, text = File.ReadAllText(file) };
			}
			// missing art and sound: a blank placeholder of 100 by 100 pixels
			Texture2D texture = new Texture2D(100, 100) { name = path };
			if (type == typeof(Texture2D)) return texture;
			if (type == typeof(Sprite)) { Sprite s = Sprite.Create(texture, new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f)); s.name = path; return s; }
			if (type == typeof(AudioClip)) return new AudioClip { name = path };
			if (type == typeof(Material)) return new Material { name = path };
			return null;
		}
	}
}

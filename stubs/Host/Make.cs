// Host helpers that build scene and prefab objects in code, standing in for the engine's scene
// and prefab files: plain objects, UI elements with their labels, sprites and buttons.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	static class Make
	{
		public static GameObject Obj(string name, Transform parent, float x = 0, float y = 0)
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent, false);
			go.transform.localPosition = new Vector3(x, y);
			return go;
		}

		public static GameObject UI(string name, Transform parent, float x, float y, float width, float height)
		{
			GameObject go = new GameObject(name, typeof(RectTransform));
			if (parent != null) go.transform.SetParent(parent, false);
			go.transform.localPosition = new Vector3(x, y);
			((RectTransform)go.transform).sizeDelta = new Vector2(width, height);
			return go;
		}

		public static Canvas Canvas(string name)
		{
			return UI(name, null, 0, 0, Screen.width, Screen.height).AddComponent<Canvas>();
		}

		/// <summary>A text; with lang, a LangText shows the Language entry of its name.</summary>
		public static Text Label(string name, Transform parent, float x, float y, bool lang = true, string text = "")
		{
			Text t = UI(name, parent, x, y, 300, 40).AddComponent<Text>();
			t.text = text;
			if (lang) t.gameObject.AddComponent<LangText>();
			return t;
		}

		public static Image Image(string name, Transform parent, float x, float y, float width, float height, string sprite = null)
		{
			Image image = UI(name, parent, x, y, width, height).AddComponent<Image>();
			if (sprite != null) image.sprite = Resources.Load<Sprite>(sprite);
			return image;
		}

		/// <summary>A button with its image and a label: a Language key, or a plain text when
		/// text is given.</summary>
		public static Button Button(string name, Transform parent, float x, float y, string label, string text = null)
		{
			Image image = Image(name, parent, x, y, 240, 60, "Sprites/UI/button");
			Label(label ?? name + "Label", image.transform, 0, 0, text == null, text ?? "");
			return image.gameObject.AddComponent<Button>();
		}

		public static Button Button(string name, Transform parent, float x, float y, string label, Object target, string method, object argument = null)
		{
			Button b = Button(name, parent, x, y, label);
			b.onClick.AddPersistentListener(target, method, argument);
			return b;
		}

		public static SpriteRenderer Sprite(string name, Transform parent, float x, float y, string sprite, float scale = 1)
		{
			SpriteRenderer sr = Obj(name, parent, x, y).AddComponent<SpriteRenderer>();
			sr.sprite = Resources.Load<Sprite>(sprite);
			sr.transform.localScale = new Vector3(scale, scale, 1);
			return sr;
		}

		public static TextMesh TextMesh(string name, Transform parent, float x, float y, bool lang = false)
		{
			TextMesh t = Obj(name, parent, x, y).AddComponent<TextMesh>();
			if (lang) t.gameObject.AddComponent<LangText>();
			return t;
		}

		public static BoxCollider2D Box(GameObject go, float width, float height, bool trigger, float offsetY = 0)
		{
			BoxCollider2D box = go.AddComponent<BoxCollider2D>();
			box.size = new Vector2(width, height);
			box.offset = new Vector2(0, offsetY);
			box.isTrigger = trigger;
			return box;
		}

		public static Camera Camera()
		{
			GameObject go = Obj("Main Camera", null);
			go.transform.position = new Vector3(0, 0, -10);
			go.tag = "MainCamera";
			return go.AddComponent<Camera>();
		}
	}
}

// Stand-in for the tile-map plugin (X_UniTMX): reads a TMX map's size and object layers, in tile
// units with y downward as the map file has it. Tile layers are not drawn.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;

namespace X_UniTMX
{
	public class Layer
	{
		public string Name;
	}

	public class MapObjectLayer : Layer
	{
		public List<MapObject> Objects = new List<MapObject>();
	}

	public class MapObject
	{
		public string Name;
		/// <summary>In tiles, from the map's top left corner, y downward.</summary>
		public Rect Bounds;
	}

	public class Map
	{
		public GameObject GameObject;
		public float PixelWidth, PixelHeight;
		/// <summary>The rest stop's tile position; zero when the map has none.</summary>
		public Vector3 shPos;

		readonly List<Layer> layers = new List<Layer>();

		public Map(TextAsset mapText, bool addTileNameToColliderName, string mapsPath, GameObject parent, Material baseTileMaterial)
			: this(mapText.text, mapText.name, mapsPath, addTileNameToColliderName, parent, baseTileMaterial) { }

		public Map(string mapText, string mapName, string mapsPath, bool addTileNameToColliderName, GameObject parent, Material baseTileMaterial)
		{
			XElement map = XDocument.Parse(mapText).Root;
			float tileWidth = Number(map, "tilewidth"), tileHeight = Number(map, "tileheight");
			PixelWidth = Number(map, "width");
			PixelHeight = Number(map, "height");
			foreach (XElement group in map.Elements("objectgroup"))
			{
				MapObjectLayer layer = new MapObjectLayer { Name = (string)group.Attribute("name") };
				foreach (XElement o in group.Elements("object"))
					layer.Objects.Add(new MapObject
					{
						Name = (string)o.Attribute("name") ?? "",
						Bounds = new Rect(Number(o, "x") / tileWidth, Number(o, "y") / tileHeight, Number(o, "width") / tileWidth, Number(o, "height") / tileHeight)
					});
				layers.Add(layer);
			}
			GameObject = new GameObject(mapName);
			if (parent != null) GameObject.transform.parent = parent.transform;
		}

		static float Number(XElement e, string attribute)
		{
			XAttribute a = e.Attribute(attribute);
			return a == null ? 0 : float.Parse(a.Value, CultureInfo.InvariantCulture);
		}

		public Layer GetLayer(string name) { return layers.FirstOrDefault(l => l.Name == name); }

		/// <summary>A child holding a box the size of the object, at its place in the map.</summary>
		public GameObject GenerateCollider(MapObject obj, bool isTrigger, bool is2DCollider)
		{
			GameObject go = new GameObject(obj.Name);
			go.transform.parent = GameObject.transform;
			go.transform.localPosition = new Vector3(obj.Bounds.center.x, -obj.Bounds.center.y);
			BoxCollider2D box = go.AddComponent<BoxCollider2D>();
			box.size = new Vector2(obj.Bounds.width, obj.Bounds.height);
			box.isTrigger = isTrigger;
			return go;
		}

		/// <summary>Map-local: tiles across, and down as negative y.</summary>
		public Vector3 TiledPositionToWorldPoint(float x, float y, float z) { return new Vector3(x, -y, z); }
	}
}

// Stand-in for the tweening plugin (iTween): moves or scales an object, in a straight line, over
// the time given; a new tween of the same kind on an object replaces the old one.
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	bool scale, local;
	Vector3 from, to;
	float time, elapsed;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveFrom(GameObject target, Vector3 position, float time) { MoveFrom(target, Hash("position", position, "time", time)); }

	public static void MoveFrom(GameObject target, Hashtable args)
	{
		bool local = args.ContainsKey("islocal") && (bool)args["islocal"];
		Begin(target, false, local, (Vector3)args["position"], local ? target.transform.localPosition : target.transform.position, args);
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		bool local = args.ContainsKey("islocal") && (bool)args["islocal"];
		Begin(target, false, local, local ? target.transform.localPosition : target.transform.position, (Vector3)args["position"], args);
	}

	public static void ScaleFrom(GameObject target, Vector3 scale, float time)
	{
		Begin(target, true, true, scale, target.transform.localScale, Hash("time", time));
	}

	/// <summary>Stops the object's tweens where they are, and its children's too.</summary>
	public static void Stop(GameObject target, bool includeChildren)
	{
		foreach (iTween tween in includeChildren ? Engine.Tree(target, false).SelectMany(g => g.components).OfType<iTween>().ToList() : target.components.OfType<iTween>().ToList())
			DestroyImmediate(tween);
	}

	static void Begin(GameObject target, bool scale, bool local, Vector3 from, Vector3 to, Hashtable args)
	{
		foreach (iTween old in target.components.OfType<iTween>().Where(t => t.scale == scale).ToList()) DestroyImmediate(old);
		iTween tween = target.AddComponent<iTween>();
		tween.scale = scale;
		tween.local = local;
		tween.from = from;
		tween.to = to;
		tween.time = System.Convert.ToSingle(args["time"]);
		tween.Apply(0);
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = time <= 0 ? 1 : Mathf.Clamp01(elapsed / time);
		Apply(t);
		if (t >= 1) Destroy(this);
	}

	void Apply(float t)
	{
		// A straight linear blend; easetype, delay and callbacks in the hashtable are ignored
		// here, while the plugin eases by default.
		Vector3 v = Vector3.Lerp(from, to, t);
		if (scale) transform.localScale = v;
		else if (local) transform.localPosition = v;
		else transform.position = v;
	}
}

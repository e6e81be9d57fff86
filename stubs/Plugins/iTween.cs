// Stand-in for iTween, the tweening library: each tween is an iTween component on its target that runs
// over time on the frame loop, sending "onupdate" each step (ValueTo: with the value) and "oncomplete" at the end.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	/// <summary>
	/// Only four ease curves are defined here; iTween itself offers many more, and a name not in
	/// this list makes Enum.Parse throw.
	/// </summary>
	public enum EaseType { linear, easeOutQuad, easeOutExpo, easeOutBack }

	/// <summary>
	/// An odd trailing argument is silently dropped here, whereas iTween's Hash logs an error and
	/// returns null.
	/// </summary>
	public static Hashtable Hash(params object[] args)
	{
		var h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	string type;
	Hashtable args;
	float time, delay, elapsed;
	EaseType easeType;
	bool isLocal, isFloat, began;
	Vector3 from, to;

	public static void ValueTo(GameObject target, Hashtable args) => Launch(target, "value", args);
	public static void MoveTo(GameObject target, Hashtable args) => Launch(target, "move", args);
	public static void MoveTo(GameObject target, Vector3 position, float time) => MoveTo(target, Hash("position", position, "time", time));
	public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, "scale", args);
	public static void ShakePosition(GameObject target, Hashtable args) => Launch(target, "shake", args);
	public static void ShakePosition(GameObject target, Vector3 amount, float time) => ShakePosition(target, Hash("amount", amount, "time", time));

	/// <summary>Stops the target's tweens (of one type if given), leaving it where they were.</summary>
	public static void Stop(GameObject target, string type = null)
	{
		foreach (iTween t in target.GetComponents<iTween>())
			if (type == null || t.type == type) { t.enabled = false; Destroy(t); }
	}

	static void Launch(GameObject target, string type, Hashtable args)
	{
		var h = new Hashtable();
		foreach (DictionaryEntry e in args) h[e.Key.ToString().ToLowerInvariant()] = e.Value;
		if (type != "value") Stop(target, type);
		iTween t = target.AddComponent<iTween>();
		t.type = type;
		t.args = h;
		// Only "time" sets the length here: the "speed" and "looptype" keys are never read,
		// whereas iTween can derive the time from a speed and can loop or ping-pong a tween.
		t.time = t.Float("time", 1);
		t.delay = t.Float("delay", 0);
		object ease = h["easetype"];
		t.easeType = ease == null ? EaseType.easeOutExpo : ease is string s ? (EaseType)Enum.Parse(typeof(EaseType), s, true) : (EaseType)ease;
		t.isLocal = h["islocal"] is bool b && b;
	}

	float Float(string key, float def) => args[key] == null ? def : Convert.ToSingle(args[key]);

	// A value, position, scale or rotation from the hash (a number, vector or transform), with "x"/"y"/"z" overriding.
	Vector3 Vector(string key, Vector3 current)
	{
		object o = args[key];
		isFloat |= o is IConvertible;
		Vector3 v = o is Vector3 p ? p : o is Vector2 p2 ? (Vector3)p2 : o is IConvertible ? new Vector3(Convert.ToSingle(o), 0, 0)
			: o is Transform tr ? (key == "scale" ? tr.localScale : key == "rotation" ? tr.eulerAngles : tr.position) : current;
		return new Vector3(Float("x", v.x), Float("y", v.y), Float("z", v.z));
	}

	Vector3 Current()
	{
		if (type == "scale") return transform.localScale;
		if (type == "rotate") return isLocal ? transform.localEulerAngles : transform.eulerAngles;
		return isLocal ? transform.localPosition : transform.position;
	}

	void Begin()
	{
		began = true;
		from = type == "value" ? Vector("from", Vector3.zero) : Current();
		switch (type)
		{
			case "value": to = Vector("to", Vector3.zero); break;
			case "move": to = Vector("position", from); break;
			case "scale": to = Vector("scale", from); break;
			case "rotate":
				to = Vector("rotation", from);
				to = new Vector3(from.x + Mathf.DeltaAngle(from.x, to.x), from.y + Mathf.DeltaAngle(from.y, to.y), from.z + Mathf.DeltaAngle(from.z, to.z));
				break;
			default: to = Vector("amount", Vector3.zero); break;
		}
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!began) Begin();
		float t = time > 0 ? Mathf.Clamp01((elapsed - delay) / time) : 1;
		Vector3 v = type == "shake" ? from + Vector3.Scale(to, UnityEngine.Random.insideUnitSphere) * (1 - t)
			: from + (to - from) * (t >= 1 ? 1 : Ease(easeType, t));
		if (type == "scale") transform.localScale = v;
		else if (type == "rotate") { if (isLocal) transform.localEulerAngles = v; else transform.eulerAngles = v; }
		else if (type != "value") { if (isLocal) transform.localPosition = v; else transform.position = v; }
		Callback("onupdate", type != "value" ? args["onupdateparams"] : isFloat ? (object)v.x : v);
		if (t < 1) return;
		enabled = false;
		Destroy(this);
		Callback("oncomplete", args["oncompleteparams"]);
	}

	void Callback(string key, object value)
	{
		if (!(args[key] is string method)) return;
		GameObject receiver = args[key + "target"] as GameObject ?? gameObject;
		receiver.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
	}

	static float Ease(EaseType e, float t)
	{
		string n = e.ToString();
		if (e == EaseType.linear) return t;
		// Each curve is written as its ease-in; the ease-out is derived from it.
		Func<float, float> f = n.EndsWith("Quad") ? x => x * x : n.EndsWith("Expo") ? x => x <= 0 ? 0 : Mathf.Pow(2, 10 * (x - 1))
			: (Func<float, float>)(x => x * x * (2.70158f * x - 1.70158f));
		return 1 - f(1 - t);
	}
}

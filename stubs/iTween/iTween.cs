// Stand-in for iTween, the tweening library: a small working replacement with the calls the game
// makes. A tween is a component on its target that runs for "time" seconds of scaled time with its
// ease; hash keys are read without regard to case; at the end "oncomplete" is sent.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInSine, easeOutSine, easeInBack, easeOutBack, easeOutElastic }

	static readonly System.Random random = new System.Random();
	string kind;
	Hashtable args;
	Vector3 from, to;
	bool isLocal;
	float time, elapsed;
	EaseType ease;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	/// <summary>"position" is local when "isLocal" is true.</summary>
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }

	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }

	/// <summary>Shakes by up to "amount", then puts the object back where it was.</summary>
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, "shake", args); }

	public static void Stop(GameObject target)
	{
		foreach (Component c in target.components.ToArray())
			if (c is iTween) Destroy(c);
	}

	// A new tween of the same kind replaces the running one.
	static void Launch(GameObject target, string kind, Hashtable args)
	{
		foreach (Component c in target.components.ToArray())
			if (c is iTween t && t.kind == kind) Destroy(t);
		var tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.isLocal = args["isLocal"] is bool local && local;
		tween.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1;
		tween.ease = args["easeType"] is EaseType e ? e : EaseType.linear;
		Transform tr = target.transform;
		tween.from = kind == "scale" ? tr.localScale : tween.isLocal ? tr.localPosition : tr.position;
		tween.to = (Vector3)args[kind == "move" ? "position" : kind == "scale" ? "scale" : "amount"];
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = time > 0 ? Math.Min(elapsed / time, 1) : 1;
		if (kind == "shake")
			Set(from + new Vector3(to.x * Shake(), to.y * Shake(), to.z * Shake()) * (1 - t));
		else
			Set(from + (to - from) * Ease(t));
		if (t < 1) return;
		Destroy(this);
		if (args["oncomplete"] is string method)
			((args["oncompletetarget"] as GameObject) ?? gameObject).SendMessage(method, args["oncompleteparams"]);
	}

	static float Shake() { return (float)(random.NextDouble() * 2 - 1); }

	void Set(Vector3 v)
	{
		if (kind == "scale") transform.localScale = v;
		else if (isLocal) transform.localPosition = v;
		else transform.position = v;
	}

	float Ease(float t)
	{
		const float s = 1.70158f;
		switch (ease)
		{
		case EaseType.easeInSine: return 1 - (float)Math.Cos(t * Math.PI / 2);
		case EaseType.easeOutSine: return (float)Math.Sin(t * Math.PI / 2);
		case EaseType.easeInBack: return t * t * ((s + 1) * t - s);
		case EaseType.easeOutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
		case EaseType.easeOutElastic: return t >= 1 ? 1 : (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * 2 * Math.PI / 3) + 1);
		default: return t;
		}
	}
}

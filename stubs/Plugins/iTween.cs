// Replacement for the iTween add-on, written from its callers: each call adds a tween to the target
// that moves the value over its time on the frame loop and ends on the target value. A newer tween of
// the same kind on the same object replaces the older one.
using Convert = System.Convert;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutBack, easeInBack }

	enum Kind { scale, rotate, shake, color }

	Kind kind;
	Hashtable args;
	bool by, begun;
	float elapsed, time, delay, fromAlpha, toAlpha;
	Vector3 from, to;
	EaseType ease;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void ScaleTo(GameObject target, Hashtable args) { Add(target, Kind.scale, args, false); }
	public static void ScaleBy(GameObject target, Hashtable args) { Add(target, Kind.scale, args, true); }
	public static void RotateAdd(GameObject target, Hashtable args) { Add(target, Kind.rotate, args, true); }
	public static void ShakePosition(GameObject target, Hashtable args) { Add(target, Kind.shake, args, false); }
	public static void ColorTo(GameObject target, Hashtable args) { Add(target, Kind.color, args, false); }

	static void Add(GameObject target, Kind kind, Hashtable args, bool by)
	{
		foreach (iTween old in target.GetComponents<iTween>())
			if (old.kind == kind)
			{
				old.enabled = false;
				Destroy(old);
			}
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.by = by;
		tween.time = Number(args, "time", 1);
		tween.delay = Number(args, "delay", 0);
		// With no easetype the ease is linear, unlike iTween, whose default is easeOutExpo.
		tween.ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
		if (tween.time <= 0 && tween.delay <= 0) tween.Step(0);
	}

	static float Number(Hashtable args, string key, float none)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : none;
	}

	void Begin()
	{
		begun = true;
		Transform t = transform;
		from = kind == Kind.scale ? t.localScale : kind == Kind.rotate ? t.localEulerAngles : t.localPosition;
		// ColorTo moves only the alpha toward "a", keeping the start alpha when "a" is missing,
		// and leaves r, g and b alone; iTween also tweens r, g and b and takes a "color" argument.
		if (kind == Kind.color)
		{
			fromAlpha = renderer != null ? renderer.material.color.a : 1;
			toAlpha = Number(args, "a", fromAlpha);
		}
		else if (kind == Kind.scale && args.ContainsKey("scale"))
		{
			to = (Vector3)args["scale"];
		}
		else
		{
			// ScaleTo keeps an axis that it is not given; ScaleBy multiplies by 1, RotateAdd and shake add 0.
			bool keep = kind == Kind.scale && !by;
			float none = kind == Kind.scale && by ? 1 : 0;
			Vector3 amount = new Vector3(Number(args, "x", keep ? from.x : none), Number(args, "y", keep ? from.y : none), Number(args, "z", keep ? from.z : none));
			to = kind == Kind.scale && by ? Vector3.Scale(from, amount) : kind == Kind.rotate ? from + amount : amount;
		}
	}

	void Update()
	{
		Step(Time.deltaTime);
	}

	void Step(float dt)
	{
		elapsed += dt;
		if (elapsed < delay) return;
		if (!begun) Begin();
		float t = time <= 0 ? 1 : Mathf.Clamp((elapsed - delay) / time, 0, 1);
		float e = Ease(t);
		switch (kind)
		{
			case Kind.scale: transform.localScale = from + (to - from) * e; break;
			case Kind.rotate: transform.localEulerAngles = from + (to - from) * e; break;
			case Kind.shake:
				transform.localPosition = t >= 1 ? from : from + Vector3.Scale(to, new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f))) * (1 - t);
				break;
			case Kind.color:
				if (renderer != null)
				{
					Color c = renderer.material.color;
					renderer.material.color = new Color(c.r, c.g, c.b, fromAlpha + (toAlpha - fromAlpha) * e);
				}
				break;
		}
		if (t >= 1)
		{
			enabled = false;
			Destroy(this);
		}
	}

	float Ease(float t)
	{
		const float s = 1.70158f;
		switch (ease)
		{
			case EaseType.easeInBack: return t * t * ((s + 1) * t - s);
			case EaseType.easeOutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
			default: return t;
		}
	}
}

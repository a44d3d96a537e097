// Stand-in for the iTween tweening library, written from this project's callers; tweens frame by
// frame on the engine stand-in. Each tween is one iTween component on the tweened object: it waits
// its delay, eases its value over its time, calls its oncomplete and removes itself.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeInOutQuad,
		easeOutQuart,
		easeOutExpo
	}

	enum Kind
	{
		Move,
		Scale,
		Color
	}

	Kind kind;
	Hashtable args;
	float time;
	float delay;
	EaseType ease;
	float elapsed;
	bool running;

	Vector3 fromVector;
	Vector3 toVector;
	Renderer[] renderers;
	Color[] fromColors;
	Color[] toColors;

	#region Interface

	/// <summary>Pairs of key and value: "key", value, "key", value...</summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	/// <summary>Moves the object's world position to "position".</summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Move, args);
	}

	/// <summary>Scales the object's local scale to the given scale.</summary>
	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		Launch(target, Kind.Scale, Hash("scale", scale, "time", time));
	}

	/// <summary>Changes the material colour of the object and its children to the given colour.</summary>
	public static void ColorTo(GameObject target, Color color, float time)
	{
		Launch(target, Kind.Color, Hash("color", color, "time", time));
	}

	/// <summary>Changes the material alpha of the object and its children to the given alpha.</summary>
	public static void FadeTo(GameObject target, float alpha, float time)
	{
		Launch(target, Kind.Color, Hash("alpha", alpha, "time", time));
	}

	/// <summary>Changes the material alpha of the object and its children to "alpha".</summary>
	public static void FadeTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Color, args);
	}

	#endregion

	#region Tween

	static void Launch(GameObject target, Kind kind, Hashtable args)
	{
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		t.time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1;
		t.delay = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0;
		object e = args["easetype"];
		if (e is string) t.ease = (EaseType)Enum.Parse(typeof(EaseType), (string)e);
		else t.ease = e != null ? (EaseType)e : EaseType.easeOutExpo;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!running)
		{
			running = true;
			Begin();
		}
		float t = time > 0 ? Mathf.Clamp01((elapsed - delay) / time) : 1;
		Apply(t < 1 ? Ease(ease, t) : 1);
		if (t < 1) return;

		if (args.Contains("oncomplete"))
		{
			GameObject target = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
			target.SendMessage((string)args["oncomplete"], args["oncompleteparams"]);
		}
		Destroy(this);
	}

	/// <summary>Takes the start values when the delay is over.</summary>
	void Begin()
	{
		if (kind == Kind.Move)
		{
			fromVector = transform.position;
			toVector = (Vector3)args["position"];
		}
		else if (kind == Kind.Scale)
		{
			fromVector = transform.localScale;
			toVector = (Vector3)args["scale"];
		}
		else
		{
			renderers = gameObject.GetComponentsInChildren<Renderer>();
			fromColors = new Color[renderers.Length];
			toColors = new Color[renderers.Length];
			for (int i = 0; i < renderers.Length; i++)
			{
				fromColors[i] = renderers[i].material.color;
				toColors[i] = args.Contains("color") ? (Color)args["color"] : fromColors[i];
				if (args.Contains("alpha")) toColors[i].a = Convert.ToSingle(args["alpha"]);
			}
		}
	}

	void Apply(float v)
	{
		if (kind == Kind.Move) transform.position = fromVector + (toVector - fromVector) * v;
		else if (kind == Kind.Scale) transform.localScale = fromVector + (toVector - fromVector) * v;
		else
			for (int i = 0; i < renderers.Length; i++)
				if (renderers[i] != null) renderers[i].material.color = fromColors[i] + (toColors[i] - fromColors[i]) * v;
	}

	/// <summary>The eased ratio for a linear ratio t from 0 to 1.</summary>
	static float Ease(EaseType type, float t)
	{
		switch (type)
		{
			case EaseType.easeInOutQuad:
				return t < 0.5f ? 2 * t * t : 1 - (2 - 2 * t) * (2 - 2 * t) / 2;
			case EaseType.easeOutQuart:
				return 1 - (1 - t) * (1 - t) * (1 - t) * (1 - t);
			case EaseType.easeOutExpo:
				return 1 - Mathf.Pow(2, -10 * t);
			default:
				return t;
		}
	}

	#endregion
}

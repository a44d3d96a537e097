// Stand-in for the 2D UI library UIToolkit's animations and easing curves, written from this
// project's callers. The sprite's toolkit steps the animation every frame over its duration, then
// calls onComplete.
using System;
using UnityEngine;

public class UIAnimation
{
	public Action onComplete;

	internal readonly UISprite sprite;
	/// <summary>True for an alpha animation (value in x), false for a position animation.</summary>
	internal readonly bool alpha;
	readonly float duration;
	readonly float startTime;
	float elapsed;
	readonly Vector3 from;
	readonly Vector3 to;
	readonly Func<float, float> ease;

	internal UIAnimation(UISprite sprite, bool alpha, float duration, Vector3 from, Vector3 to, Func<float, float> ease)
	{
		this.sprite = sprite;
		this.alpha = alpha;
		this.duration = duration;
		this.from = from;
		this.to = to;
		this.ease = ease;
		startTime = Time.time;
	}

	/// <summary>Sets the sprite's value for this frame; true once the target is reached.</summary>
	internal bool Step()
	{
		// Time runs from the frame after the one that started the animation.
		if (Time.time == startTime) return false;
		elapsed += Time.deltaTime;
		float t = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1;
		Vector3 v = t < 1 ? from + (to - from) * ease(t) : to;
		if (alpha) sprite.alpha = v.x;
		else sprite.position = v;
		return t >= 1;
	}
}

/// <summary>Easing curves: each maps a linear ratio t from 0 to 1 to an eased ratio.</summary>
public static class Easing
{
	public static class Linear
	{
		public static float easeOut(float t)
		{
			return t;
		}
	}

	public static class Quartic
	{
		public static float easeOut(float t)
		{
			return 1 - (1 - t) * (1 - t) * (1 - t) * (1 - t);
		}
	}
}

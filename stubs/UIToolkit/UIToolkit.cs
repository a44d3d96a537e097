// Stand-in for the 2D UI library UIToolkit, written from this project's callers. A UIToolkit is a
// component that keeps its sprites, plays their animations frame by frame and handles touches for
// its own buttons. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIToolkit : MonoBehaviour
{
	internal readonly List<UISprite> sprites = new List<UISprite>();
	readonly List<UIAnimation> animations = new List<UIAnimation>();
	UIButton pressed;

	/// <summary>Starts an animation; it takes the place of one on the same value of the same sprite.</summary>
	internal void Play(UIAnimation animation)
	{
		animations.RemoveAll(a => a.sprite == animation.sprite && a.alpha == animation.alpha);
		if (!animation.sprite.destroyed) animations.Add(animation);
	}

	internal void Remove(UISprite sprite)
	{
		sprites.Remove(sprite);
		animations.RemoveAll(a => a.sprite == sprite);
		if (pressed == sprite) pressed = null;
	}

	void Update()
	{
		// A button fires when the finger goes down and comes up inside it while it is shown.
		if (Input.GetMouseButtonDown(0)) pressed = ButtonAt(Input.mousePosition);
		else if (Input.GetMouseButtonUp(0) && pressed != null)
		{
			UIButton b = pressed;
			pressed = null;
			if (!b.hidden && b.Contains(Input.mousePosition)) b.TouchUpInside();
		}

		foreach (UIAnimation a in animations.ToArray())
		{
			if (!animations.Contains(a)) continue;
			if (!a.Step()) continue;
			animations.Remove(a);
			if (a.onComplete != null) a.onComplete();
		}
	}

	/// <summary>The last made shown button under a screen point (origin bottom left).</summary>
	UIButton ButtonAt(Vector3 point)
	{
		for (int i = sprites.Count - 1; i >= 0; i--)
		{
			UIButton b = sprites[i] as UIButton;
			if (b != null && !b.hidden && b.Contains(point)) return b;
		}
		return null;
	}
}

// Stand-in for the 2D UI library UIToolkit's sprite, written from this project's callers. Every
// image is a blank placeholder of 128 x 128 pixels. `position` is the top left corner in screen
// pixels: x to the right, y negative downwards from the top left of the screen.
using System;
using UnityEngine;

public class UISprite
{
	internal const float IMAGE_SIZE = 128;

	internal readonly UIToolkit manager;
	internal bool destroyed;
	Vector3 _scale = Vector3.one;

	public Vector3 position;
	public float alpha = 1;
	public bool hidden;

	internal UISprite(UIToolkit manager, int xPos, int yPos)
	{
		this.manager = manager;
		position = new Vector3(xPos, -yPos, 0);
		manager.sprites.Add(this);
	}

	/// <summary>Same as position: sprites here have no parent.</summary>
	public Vector3 localPosition
	{
		get { return position; }
		set { position = value; }
	}

	public Vector3 scale
	{
		get { return _scale; }
		set { _scale = value; }
	}

	public Vector3 localScale
	{
		get { return _scale; }
		set { _scale = value; }
	}

	public float width
	{
		get { return IMAGE_SIZE * _scale.x; }
	}

	public float height
	{
		get { return IMAGE_SIZE * _scale.y; }
	}

	#region Layout (fractions of the screen)

	public void positionCenter()
	{
		positionFromCenter(0, 0);
	}

	/// <summary>Puts the sprite's centre this fraction of the screen below and right of the screen's centre.</summary>
	public void positionFromCenter(float percentFromTop, float percentFromLeft)
	{
		float x = Screen.width * (0.5f + percentFromLeft) - width / 2;
		float y = Screen.height * (0.5f + percentFromTop) - height / 2;
		position = new Vector3(x, -y, position.z);
	}

	public void positionFromTopLeft(float percentFromTop, float percentFromLeft)
	{
		position = new Vector3(Screen.width * percentFromLeft, -Screen.height * percentFromTop, position.z);
	}

	public void positionFromTopRight(float percentFromTop, float percentFromRight)
	{
		position = new Vector3(Screen.width * (1 - percentFromRight) - width, -Screen.height * percentFromTop, position.z);
	}

	#endregion

	#region Animations

	public UIAnimation alphaTo(float duration, float target, Func<float, float> ease)
	{
		UIAnimation a = new UIAnimation(this, true, duration, new Vector3(alpha, 0, 0), new Vector3(target, 0, 0), ease);
		manager.Play(a);
		return a;
	}

	public UIAnimation positionTo(float duration, Vector3 target, Func<float, float> ease)
	{
		UIAnimation a = new UIAnimation(this, false, duration, position, target, ease);
		manager.Play(a);
		return a;
	}

	#endregion

	public void destroy()
	{
		destroyed = true;
		manager.Remove(this);
	}

	/// <summary>True when a screen point (origin bottom left, as Input gives it) is inside the sprite.</summary>
	internal bool Contains(Vector3 point)
	{
		float top = Screen.height - point.y;
		return point.x >= position.x && point.x < position.x + width && top >= -position.y && top < -position.y + height;
	}
}

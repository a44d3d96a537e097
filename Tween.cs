using UnityEngine;

/// <summary>
/// Easing curves for the animators: each maps a linear ratio from 0 to 1 to an eased ratio.
/// </summary>
public class Tween {

	public enum Mode { Linear, In, Sin180 }

	/// <summary>
	/// Sin180 follows half a sine wave: it rises to 1 at the middle and falls back to 0 at the end.
	/// </summary>
	public static float Lerp(Mode xMode, float xRatio) {
		switch (xMode) {
			case Mode.In:
				return EaseIn(xRatio);
			case Mode.Sin180:
				return Mathf.Sin(xRatio * Mathf.PI);
			default:
				return xRatio;
		}
	}

	/// <summary>
	/// Quadratic ease in: starts slowly and speeds up towards the end.
	/// </summary>
	public static float EaseIn(float xRatio) {
		return xRatio * xRatio;
	}
}

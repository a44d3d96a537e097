/*
 * Animates the material color property colorName from from to to along the tween; Play snaps it to
 * from, and Stop snaps it to to.
 */
using UnityEngine;
public class AnimatorColor :  Animator {
	public string colorName = "_Color";
	public Color from;
	public Color to;

	public override void Lerp (float xValue) {
		ratio = Tween.Lerp(tween, xValue);
		gameObject.renderer.material.SetColor (colorName, Color.Lerp(from, to, ratio));
	}
	protected override void Event_Start () {
		base.Event_Start();
		Lerp(0);
	}
	protected override void Event_Stop () {
		base.Event_Stop();
		Lerp(1);
	}
}

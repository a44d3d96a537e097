/*
 * Drifts a material color property toward random colors between MIN and MAX, one after another.
 * Each start or loop reads the current color, picks a new target, and sets the duration to the
 * RGBA distance times SPEED, so larger color changes take longer.
 */
using UnityEngine;
public class Shimmer : Animator {
	public string COLOR_NAME = "_TintColor";
	public Color MIN = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	public Color MAX = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	public double SPEED;
	private Color from;
	private Color to;
	
	public void Start () {
		if(autoStart) { Play (timeTotal, mode); }
	}
	public override void Lerp (float xValue) {
		ratio = Tween.Lerp(tween, xValue);
		renderer.material.SetColor (COLOR_NAME, Color.Lerp(from, to, ratio));
	}
	private void Plot () {
		from =  renderer.material.GetColor(COLOR_NAME);
		to = Color.Lerp(MIN, MAX, Random.value);
		float aDistance = Vector4.Distance(new Vector4(from.r, from.g, from.b, from.a), new Vector4(to.r, to.g, to.b, to.a));
		// The tiny floor keeps timeTotal above zero when the target equals the current color.
		timeTotal = (float) System.Math.Max(aDistance * SPEED, .000000000001);
	}
	protected override void Event_Loop () {
		base.Event_Loop ();
		Plot();
	}
	protected override void Event_Start () {
		base.Event_Start ();
		Plot();
	}
}

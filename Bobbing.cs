/*
 * Wanders the object between random points in the box from origen+MIN to origen+MAX. Each start or
 * loop aims from the current position at a new target and sets the duration to distance times
 * SPEED.
 */
using UnityEngine;
public class Bobbing : Animator {
	public Vector3 MIN;
	public Vector3 MAX;
	public double SPEED;
	private Vector3 origen;
	private Vector3 from;
	private Vector3 to;
	
	public void Start () {
		origen = transform.localPosition;
		if(autoStart) { Play (timeTotal, mode); }
	}
	public override void Lerp (float xValue) {
		ratio = Tween.Lerp(tween, xValue);
		transform.localPosition = Vector3.Lerp(from, to, ratio);
	}
	private void Plot () {
		from =  transform.localPosition;
		to = Vector3.Lerp(origen+MIN, origen+MAX, Random.value);
		// The tiny floor keeps timeTotal above zero when the target equals the current position,
		// so time/timeTotal stays finite.
		timeTotal = (float) System.Math.Max(Vector3.Distance (from, to) * SPEED, .000000000001);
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

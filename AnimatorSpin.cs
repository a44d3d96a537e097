/*
 * Rotates the object by delta Euler degrees from the rotation captured in Start, eased by the
 * tween; Play snaps to the start angle, and Stop snaps to origen plus delta.
 */
using UnityEngine;
public class AnimatorSpin : Animator {
	public Vector3 delta = Vector3.zero;

	private Vector3 origen = Vector3.zero;

	public void Start () {
		origen = transform.rotation.eulerAngles;
		if(autoStart) { Play (timeTotal, mode); }
	}
	public override void Lerp (float xValue) {
		ratio = Tween.Lerp(tween, xValue);
		gameObject.transform.rotation = Quaternion.Euler(Vector3.Lerp(origen, origen+delta, ratio));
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

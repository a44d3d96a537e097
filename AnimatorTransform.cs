/*
 * Tweens position, rotation and scale between the from and to values, in local or world space as
 * local selects; Play applies the from state, and Stop applies the to state.
 */
using UnityEngine;
public class AnimatorTransform : Animator {

	public bool local = false;
	public Vector3 fromPosition = Vector3.zero;
	public Quaternion fromRotation = Quaternion.identity;
	public Vector3 fromScale = Vector3.one;
	
	public Vector3 toPosition = Vector3.zero;
	public Quaternion toRotation = Quaternion.identity;
	public Vector3 toScale = Vector3.one;

	public override void Lerp (float xValue) {
		ratio = Tween.Lerp(tween, xValue);
		if(local) {
			gameObject.transform.localPosition = Vector3.Lerp(fromPosition, toPosition, ratio);
			gameObject.transform.localRotation = Quaternion.Lerp(fromRotation, toRotation, ratio);
		}else{
			gameObject.transform.position = Vector3.Lerp(fromPosition, toPosition, ratio);
			gameObject.transform.rotation = Quaternion.Lerp(fromRotation, toRotation, ratio);
		}
		// Scale is always set locally whichever space is chosen, since Unity has no settable world
		// scale.
		gameObject.transform.localScale = Vector3.Lerp(fromScale, toScale, ratio);
	}
	protected override void Event_Start () {
		base.Event_Start();
		Lerp(0);
	}
	protected override void Event_Stop () {
		// The base call fires __completed before Lerp(1) applies the to state, so a handler runs
		// before the final pose is set.
		base.Event_Stop();
		Lerp(1);
	}
}

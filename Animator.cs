/*
 * Runs a timed animation: Play resets time and activates it. Each Update adds frame time and
 * passes the fraction time/timeTotal to Lerp, which subclasses override to apply the effect. At
 * the end, OneShot calls Stop, which fires __completed with this GameObject; Loop wraps time and
 * carries on.
 */
using UnityEngine;
public class Animator : MonoBehaviour {
	public delegate void AnimatorCallback (GameObject pGameObject);
	public enum Mode { OneShot, Loop }

	public float timeTotal = 20.0f;
	public bool active = false;
	public float time = 0;
	public Mode mode = Mode.OneShot;
	public bool autoStart = false;
	public Tween.Mode tween = Tween.Mode.Linear;
	public float ratio;
	public bool ignoreTimeJump = false;
	public float ignoreTimeJumpThreshold = 0.5f;

	public AnimatorCallback __completed;

	void Start () {
		if(autoStart) { Play (timeTotal, mode); }
	}

	void Update () {
		if (active) {
			// With ignoreTimeJump set, a frame whose deltaTime reaches ignoreTimeJumpThreshold
			// adds nothing, so a long stall does not jump the animation ahead.
			if((ignoreTimeJump && Time.deltaTime < ignoreTimeJumpThreshold) || !ignoreTimeJump) {
				time += Time.deltaTime;
			}
			if (time >= timeTotal) {
				if (mode == Mode.Loop) { Event_Loop(); Lerp(time/timeTotal); }
				else { Stop(); }
			}else {
				Lerp (time/timeTotal);
			}
		}
	}
	public virtual void Lerp (float xValue) {
		// override me
	}
	public virtual void Play (float xTime, Mode oMode) {
		timeTotal = xTime;
		mode = oMode;
		time = 0;
		active = true;
		Event_Start();
	}
	public virtual void Stop () {
		active = false;
		Event_Stop();
	}

	protected virtual void Event_Start () {
		// override me
	}
	protected virtual void Event_Stop () {
		if(__completed != null) { __completed(gameObject); }
	}
	protected virtual void Event_Loop () {
		time %= timeTotal;
	}
}

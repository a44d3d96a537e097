/*
 * Pulses the object's alpha with iTween: after a 2.2 s delay it fades to 1 over 1.5 s, then loops
 * between 0.6 and 1 over 2 s each way, with each fade calling the next by name.
 */
using UnityEngine;

public class TempleGlow : MonoBehaviour
{
	private bool _active;

	#region Constructor

	public TempleGlow() {}

	#endregion

	#region Methods

	public void Initialize()
	{
		_active = ScreenUtil.isHighPerformance;
		StartAnimation();
	}

	private void StartAnimation()
	{
		iTween.FadeTo(gameObject, iTween.Hash("alpha", 1, "time", 1.5f, "delay", 2.2f, "oncompletetarget", gameObject, "oncomplete", "AnimateOut", "easetype", iTween.EaseType.easeInOutQuad));
	}

	private void AnimateOut()
	{
		// Only high-performance screens keep looping; otherwise the glow stays at full alpha after
		// the first fade.
		if(!_active) return;
		iTween.FadeTo(gameObject, iTween.Hash("alpha", 0.6f, "time", 2, "oncompletetarget", gameObject, "oncomplete", "AnimateIn", "easetype", iTween.EaseType.easeInOutQuad));
	}

	private void AnimateIn()
	{
		iTween.FadeTo(gameObject, iTween.Hash("alpha", 1, "time", 2, "oncompletetarget", gameObject, "oncomplete", "AnimateOut", "easetype", iTween.EaseType.easeInOutQuad));
	}

	#endregion
}

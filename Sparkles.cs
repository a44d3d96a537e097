/*
 * Scales a sparkle by lock state: Init marks the level unlocked when its progress shows at least
 * one win, and SetState applies the matching scale.
 */
using UnityEngine;

public class Sparkles : MonoBehaviour {

	private int state = 0;	// 0 = Locked, 1 = Unlocked
	private int levelIndex;

	private static float[] SCALES = new float[]{ 0.04f, 0.2f };

	// Use this for initialization
	void Start () {}

	public void SetState(int xState) {
		state = xState;
		// state must be 0 or 1; it indexes SCALES, giving 0.04 or 0.2 on every axis.
		transform.localScale = new Vector3 (SCALES[state], SCALES[state], SCALES[state] );
	}

	public void Init(int pIndex) {
		levelIndex = pIndex;
		
		var progress = Player.Progress_GetFromIndex(levelIndex);
		
		int newState;
		
		if(progress != null && progress.wins > 0) newState = 1;
		else newState = 0;
		
		SetState(newState);
	}

	public void ScaleTo(Vector3 scale, float time) {
		// A zero time sets the scale at once; any other time animates it with iTween.
		if(time == 0) transform.localScale = scale;
		else iTween.ScaleTo(this.gameObject, scale, time);
	}
}

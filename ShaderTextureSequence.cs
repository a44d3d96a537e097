/*
 * Animates a sprite sheet by stepping the material's _UV offset through grid cells over time. Play
 * sets _Grid, the start time and active; Update then adds frame time, wraps it in Loop mode or
 * stops in OneShot, and Lerp maps the time ratio to a frame, calling Render only when that frame
 * changes.
 */
using UnityEngine;
public class ShaderTextureSequence : MonoBehaviour {
	public enum Mode { OneShot, Loop }

	public float timeTotal = 20;
	public bool active = false;
	public int textureSize = 1024;
	public int frameSize = 128;
	public int frame = 0;
	public float time = 0;
	public int from = 0;
	public int to = 0;
	public Mode mode = Mode.OneShot;

	void Start () {
		
	}
	void Update () {
		
		if (active) {
			time += Time.deltaTime;
			if (time >= timeTotal) {
				if (mode == Mode.Loop) { time %= timeTotal; Lerp(time/timeTotal); }
				else { Stop(); }
			}
			// This still runs after a OneShot stop, so a ratio at or above 1 lands on to: ratio
			// 1.05 with from 0 and to 8 gives (int)8.4 = 8.
			Lerp (time/timeTotal);
		}
	}
	public void Lerp (float xValue) {
		// from 0, to 8 and ratio 0.5 give frame 4.
		int aFrame = from + (int)(xValue * (to-from));
		if(aFrame != frame) { frame = aFrame; Render(); }
	}
	public void Play (float xTime, int xStartFrame, Mode oMode) {
		timeTotal = xTime;
		mode = oMode;
		frame = xStartFrame;
		SetShader();
		// Places xStartFrame proportionally: timeTotal 2, from 0, to 8 and start 4 give time 1.
		time = (timeTotal/(to-from)) * xStartFrame;
		// frame already holds xStartFrame, so this renders only if the computed frame differs from
		// it.
		Lerp (time/timeTotal);
		active = true;
	}
	public void Stop () {
		active = false;
	}
	public void Reset () {
		time = 0;
	}
	protected void Render () {
		float aFrameSize = (float)frameSize / textureSize;
		// frameSize 128 in textureSize 1024 makes cells 0.125 wide; frame 9 gives offset (1.125,
		// 0.75).
		Vector4 aVector = new Vector4(frame * aFrameSize, 1-aFrameSize - Mathf.Floor(frame * aFrameSize) * aFrameSize, 0, 0);
		renderer.material.SetVector("_UV", aVector);
	}
	private void SetShader () {
		renderer.material.SetFloat("_Grid", (float)frameSize / textureSize);
	}
}

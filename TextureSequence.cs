/*
 * Cycles a material slot's _MainTex through the sequence textures over time. Play sets duration,
 * mode and start time; Update adds frame time, wraps it in Loop or stops in OneShot, and Lerp
 * turns the time ratio into an index, calling Render only when that index changes.
 */
using UnityEngine;
public class TextureSequence : MonoBehaviour {
	public enum Mode { OneShot, Loop }

	public Texture2D[] sequence;
	public int materialIndex = 0;
	public int textureIndex = 0;
	public float timeTotal = 20f;
	public bool active = false;
	public int frame;
	public float time = 0;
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
			Lerp (time/timeTotal);
		}
	}
	public void Lerp (float xValue) {
		// 5 textures at ratio 0.6 give (int)2.4 = 2; the last texture shows only at ratio 1.
		int aFrame = (int)(xValue * (sequence.Length-1));
		if(aFrame != frame) { frame = aFrame; Render(); }
	}
	public void Play (float xTime, int xStartFrame, Mode oMode) {
		timeTotal = xTime;
		mode = oMode;
		// frame is set without calling Render, so the start texture is drawn only once Lerp picks
		// a different index.
		frame = xStartFrame;
		// Start time: 10 textures, 2 seconds and start frame 5 give time 1.
		time = (timeTotal/sequence.Length) * xStartFrame;
		active = true;
	}
	public void Stop () {
		active = false;
	}
	public void Reset () {
		time = 0;
	}
	public void Render () {
		renderer.materials[materialIndex].SetTexture("_MainTex", sequence[frame]);
	}
}

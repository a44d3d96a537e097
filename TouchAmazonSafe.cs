/*
 * Copies device touches into static fields once per frame through a hidden singleton component
 * that Init creates. Touches that are stationary with zero deltaTime stay in the touches array but
 * are left out of touchCount, and error reports a mismatch between that count and Input.touchCount
 * once over two seconds have passed since the last recorded stationary time.
 */
using UnityEngine;
using System.Collections.Generic;

public class TouchAmazonSafe : MonoBehaviour {
	
	private static TouchAmazonSafe mInstance;
	
	public static int touchCount = 0;
	public static Touch[] touches = new Touch[0];
	
	public static void Init() {
		if (mInstance == null) {
			GameObject g = new GameObject("TouchAmazonSafe");
			mInstance = g.AddComponent<TouchAmazonSafe>();
		}
	}
	
	void Start () {
	}
	
	void Update () {
		UpdateTouches();
	}
	
	public static Touch GetTouch(int index) {
		// An index past the end returns a default Touch instead of throwing.
		if (index < touches.Length) return touches[index];
		
		return new Touch();
	}
	
	private static float mTimeStationary = 0;
	
	private static void UpdateTouches() {
		
		List<Touch> vTouches = new List<Touch>();
		bool vStationaryFound = false;
		int vTouchCount = 0;
		
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch vTouch = Input.touches[i];
			
			if(vTouch.phase == TouchPhase.Stationary && vTouch.deltaTime == 0) {
				vStationaryFound = true;
			}
			else {
				vTouchCount++;
			}
			vTouches.Add(vTouch);
		}
		
		touches = new Touch[vTouches.Count];
		for (int i = 0; i < touches.Length; i++) {
			touches[i] = vTouches[i];
		}
		
		touchCount = vTouchCount;
		
		// Abnormal touch found within 3 seconds, we should reset touches
		if (vStationaryFound && (touchCount != Input.touchCount) && (Time.time - mTimeStationary > 3.0f)) {
			mTimeStationary = Time.time;
		}
	}
	
	public static bool error {
		get {
			bool vError = ((touchCount != Input.touchCount) && (Time.time - mTimeStationary > 2.0f));
			
			// Print error
			if (vError) {
				string message = "Amazon touch error, " 
					+ Input.touchCount
					+ " != "
					+ touchCount
					+ " T: "
					+ (Time.time - mTimeStationary)
					+ "s";
				
				GuiDebug.Log(message);
			}
			
			return vError;
		}
	}
}

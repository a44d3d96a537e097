/*
 * Works on lists of 2D points: bounding box, proximity test, scaling into a unit square, logging
 * and vector length. Normalise uses GetBounds and rewrites the list in place.
 */
using UnityEngine;
using System.Collections.Generic;

public class PointHelper {

	public static Rect GetBounds(List<Vector2> aPoints) {
		int i;
		Rect vReturn = new Rect();
		// The extremes start inverted so the first point sets them; an empty list keeps these
		// sentinel values.
		vReturn.xMin = float.MaxValue;
		vReturn.xMax = float.MinValue;
		vReturn.yMin = float.MaxValue;
		vReturn.yMax = float.MinValue;
		
		for(i = 0; i < aPoints.Count; i++) 
		{
			vReturn.xMin = aPoints[i].x < vReturn.xMin ? aPoints[i].x : vReturn.xMin;
			vReturn.xMax = aPoints[i].x > vReturn.xMax ? aPoints[i].x : vReturn.xMax;
			vReturn.yMin = aPoints[i].y < vReturn.yMin ? aPoints[i].y : vReturn.yMin;
			vReturn.yMax = aPoints[i].y > vReturn.yMax ? aPoints[i].y : vReturn.yMax;
		}
		return vReturn;
	}

	public static bool Contains(List<Vector2> aPoints, Vector2 oPoint, float xThreshold) {
		int i;
		bool vReturn = false;

		for(i = 0; i < aPoints.Count; i++) 
		{
			// The match is strictly below the threshold, and the loop stops at the first close
			// point.
			if(Vector2.Distance(aPoints[i], oPoint) < xThreshold) {
				vReturn = true;
				break;
			}
		}
		
		return vReturn;
	}
	
	public static void Normalise(ref List<Vector2> aPoints) {
		int i;
		// get the bounds
		Rect vBounds = PointHelper.GetBounds(aPoints);
		
		// calculate the bigger side
		float vNormSize = vBounds.width > vBounds.height ? vBounds.width : vBounds.height;
		
		// iterate over all points and correct for x an y
		for(i = 0; i < aPoints.Count; i++) 
		{
			// Moves the bounds minimum to the origin and divides by the longer side, keeping the
			// aspect; bounds x 2..6 and y 1..3 give size 4, so (6,3) becomes (1,0.5).
			Vector2 vPoint = new Vector2((aPoints[i].x - vBounds.x) / vNormSize, (aPoints[i].y - vBounds.y) / vNormSize);
			aPoints[i] = vPoint;
		}
	}
	
	public static void Trace(List<Vector2> aPoints) {
		for(int i = 0; i < aPoints.Count; i++) 
		{
			DebugHelper.Log(aPoints[i].ToString());
		}
		
		DebugHelper.Log("--------------");
	}
	
	public static float Length(Vector2 vPoint) {
		return Mathf.Sqrt(Mathf.Pow(vPoint.x,2) + Mathf.Pow(vPoint.y,2));
	}
}

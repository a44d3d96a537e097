/*
 * Models 2D line segments and offers list-wide helpers: endpoint lookup, bounding box, scaling
 * into a unit square, merging of near-collinear segments whose ends meet, and endpoint collection.
 * The merge passes change the segment objects and the list in place, and they restart from the
 * first segment after every change until a sweep changes nothing.
 */
using System.Collections.Generic;
using UnityEngine;
public class Line2D {
	public Vector2 from;
	public Vector2 to;

	public Line2D (Vector2 vFrom, Vector2 vTo) {
		from = vFrom;
		to = vTo;
	}

	public float length {
		get {
			return Vector2.Distance(from, to);
		}
	}
	/// <summary>
	/// Unit direction from from to to; for a zero-length segment Normalize leaves a zero vector,
	/// which gives a dot product of 0 with any heading.
	/// </summary>
	public Vector2 heading {
		get {
			Vector2 aVector = new Vector2(to.x - from.x, to.y - from.y);
			aVector.Normalize();
			return aVector;
		}
	}
	public Vector2 Lerp (float xRatio) {
		return Vector2.Lerp(from, to, xRatio);
	}
	public override string ToString ()
	{
		return from.x+","+from.y+":"+to.x+","+to.y;
	}
	/// <summary>
	/// Returns the first line whose ends lie within xThreshold of the two points in either order,
	/// or null; e.g. line (0,0)-(1,0) matches points (1,0),(0,0).
	/// </summary>
	public static Line2D Contains (List<Line2D> aLines, Vector2 vPointA, Vector2 vPointB, float xThreshold) {
		Line2D aResult = null;
		for (int i = 0, l = aLines.Count; i < l; i++) {
			if ((Vector2.Distance(aLines[i].from, vPointA) < xThreshold && Vector2.Distance(aLines[i].to, vPointB) < xThreshold) || 
			    (Vector2.Distance(aLines[i].from, vPointB) < xThreshold && Vector2.Distance(aLines[i].to, vPointA) < xThreshold)) {
				aResult = aLines[i];
				break;
			}
		}
		return aResult;
	}
	public static Rect GetBounds (List<Line2D> aLines) {
		// The rectangle starts inverted, so the first line's endpoints replace every edge, and
		// each later line can only widen it.
		Rect aResult = new Rect();
		aResult.xMin = float.MaxValue;
		aResult.xMax = float.MinValue;
		aResult.yMin = float.MaxValue;
		aResult.yMax = float.MinValue;
		for (int i = 0, l = aLines.Count; i < l; i++) {
			aResult.xMin = aLines[i].from.x < aResult.xMin ? aLines[i].from.x : aResult.xMin;
			aResult.xMin = (aLines[i].to.x < aResult.xMin) ? aLines[i].to.x : aResult.xMin;
			aResult.xMax = aLines[i].from.x > aResult.xMax ? aLines[i].from.x : aResult.xMax;
			aResult.xMax = (aLines[i].to.x > aResult.xMax) ? aLines[i].to.x : aResult.xMax;
			aResult.yMin = aLines[i].from.y < aResult.yMin ? aLines[i].from.y : aResult.yMin;
			aResult.yMin = (aLines[i].to.y < aResult.yMin) ? aLines[i].to.y : aResult.yMin;
			aResult.yMax = aLines[i].from.y > aResult.yMax ? aLines[i].from.y : aResult.yMax;
			aResult.yMax = (aLines[i].to.y > aResult.yMax) ? aLines[i].to.y : aResult.yMax;
		}
		return aResult;
	}
	/// <summary>
	/// Moves the bounding box's corner to the origin and divides by its larger side, so the
	/// proportions are kept within 0..1; e.g. bounds x 2..6, y 1..3 give scale 4 and map (6,3) to
	/// (1,0.5).
	/// </summary>
	public static void Normalise (ref List<Line2D> aLines) {
		Rect aBounds = GetBounds(aLines);
		float aScale = (aBounds.width > aBounds.height) ? aBounds.width : aBounds.height;
		for (int i = 0, l = aLines.Count; i < l; i++) {
			aLines[i].from.x = (aLines[i].from.x - aBounds.x)/aScale;
			aLines[i].from.y = (aLines[i].from.y - aBounds.y)/aScale;
			aLines[i].to.x = (aLines[i].to.x - aBounds.x)/aScale;
			aLines[i].to.y = (aLines[i].to.y - aBounds.y)/aScale;
		}
	}
	/// <summary>
	/// Compares each segment j with every other segment k whose headings are near-parallel either
	/// way. Overlapping duplicates lose the shorter segment, and segments meeting at an endpoint
	/// are joined into j. A segment with an end touching no other segment is then removed.
	/// </summary>
	public static void Optimise (ref List<Line2D> aLines, float xDotThreshold, float xSnapThreshold) {
		bool aChanged = true;
		bool aInFrom;
		bool aInTo;
		
		while (aChanged) {
			aChanged = false;
			for (int j = 0, lj = aLines.Count; j < lj; j++) {
				aInFrom = false;
				aInTo = false;
				for (int k = 0, lk = aLines.Count; k < lk; k++) {
					if(k!=j) {
						float aDot = Vector2.Dot(aLines[j].heading, aLines[k].heading);
						// The absolute dot product tests direction either way; e.g. a threshold of
						// 0.9 accepts headings within about 26 degrees, forwards or backwards.
						if(aDot > xDotThreshold || aDot < -xDotThreshold) {
							// Segments pointing the same way from a shared start or end, or
							// opposite ways with crossed ends, lie along one another, so only the
							// longer one is kept.
							if(Vector2.Distance(aLines[j].from, aLines[k].from) < xSnapThreshold && aDot > 0.999 || // dups
							   Vector2.Distance(aLines[j].to, aLines[k].to) < xSnapThreshold && aDot > 0.999 || // dups
							   Vector2.Distance(aLines[j].from, aLines[k].to) < xSnapThreshold && aDot < -0.999 || // dups
							   Vector2.Distance(aLines[j].to, aLines[k].from) < xSnapThreshold && aDot < -0.999) { // dups
								if (Vector2.Distance(aLines[j].from, aLines[j].to) > Vector2.Distance(aLines[k].from, aLines[k].to)) {
									aLines.RemoveAt(k);
								}else{
									aLines.RemoveAt(j);
								}
								aChanged = true;
								break;
							}else if(Vector2.Distance(aLines[j].to, aLines[k].to) < xSnapThreshold) {
								aLines[j].to = aLines[k].from;
								aLines.RemoveAt(k);
								aChanged = true;
								break;
							}else if(Vector2.Distance(aLines[j].from, aLines[k].from) < xSnapThreshold) {
								aLines[j].from = aLines[k].to;
								aLines.RemoveAt(k);
								aChanged = true;
								break;
							}else if(Vector2.Distance(aLines[j].to, aLines[k].from) < xSnapThreshold) {
								aLines[j].to = aLines[k].to;
								aLines.RemoveAt(k);
								aChanged = true;
								break;
							}else if(Vector2.Distance(aLines[j].from, aLines[k].to) < xSnapThreshold) {
								aLines[j].from = aLines[k].from;
								aLines.RemoveAt(k);
								aChanged = true;
								break;
							}
						}
						if(Vector2.Distance(aLines[j].from, aLines[k].from) < xSnapThreshold || 
						   Vector2.Distance(aLines[j].from, aLines[k].to) < xSnapThreshold) { aInFrom = true; }
						if(Vector2.Distance(aLines[j].to, aLines[k].from) < xSnapThreshold || 
						   Vector2.Distance(aLines[j].to, aLines[k].to) < xSnapThreshold) { aInTo = true; }
					}
				}
				// After any merge or removal this sweep ends, and the while loop starts over on
				// the shortened list.
				if(aChanged) { break; }
				// A segment with a loose end is removed, so an open chain is trimmed from its ends
				// until none of it is left, and a lone segment is removed too.
				if (!aInFrom || !aInTo) {
					aLines.RemoveAt(j);
					aChanged = true;
					break;
				}
				
			}
		}
	}
	/// <summary>
	/// Same joining pass as Optimise, but with no duplicate test and no removal of segments with
	/// loose ends, so open chains survive.
	/// </summary>
	public static void __Optimise (ref List<Line2D> aLines, float xDotThreshold, float xSnapThreshold) {
		bool aChanged = true;
		bool aInFrom;
		bool aInTo;

		while (aChanged) {
			aChanged = false;
			for (int j = 0, lj = aLines.Count; j < lj; j++) {
				aInFrom = false;
				aInTo = false;
				for (int k = 0, lk = aLines.Count; k < lk; k++) {
					if(k!=j) {
						float aDot = Vector2.Dot(aLines[j].heading, aLines[k].heading);
						if(aDot > xDotThreshold || aDot < -xDotThreshold) {
							if(Vector2.Distance(aLines[j].to, aLines[k].to) < xSnapThreshold) {
								aLines[j].to = aLines[k].from;
								aLines.RemoveAt(k);
								aChanged = true;
								break;
							}else if(Vector2.Distance(aLines[j].from, aLines[k].from) < xSnapThreshold) {
								aLines[j].from = aLines[k].to;
								aLines.RemoveAt(k);
								aChanged = true;
								break;
							}else if(Vector2.Distance(aLines[j].to, aLines[k].from) < xSnapThreshold) {
								aLines[j].to = aLines[k].to;
								aLines.RemoveAt(k);
								aChanged = true;
								break;
							}else if(Vector2.Distance(aLines[j].from, aLines[k].to) < xSnapThreshold) {
								aLines[j].from = aLines[k].from;
								aLines.RemoveAt(k);
								aChanged = true;
								break;
							}
						}
						if(Vector2.Distance(aLines[j].from, aLines[k].from) < xSnapThreshold || 
						   Vector2.Distance(aLines[j].from, aLines[k].to) < xSnapThreshold) { aInFrom = true; }
						if(Vector2.Distance(aLines[j].to, aLines[k].from) < xSnapThreshold || 
						   Vector2.Distance(aLines[j].to, aLines[k].to) < xSnapThreshold) { aInTo = true; }
					}
				}
				if(aChanged) { break; }
			}
		}
	}
	/// <summary>
	/// Logs the count, then each segment in from.x,from.y:to.x,to.y form.
	/// </summary>
	public static void Trace (List<Line2D> aLines) {
		DebugHelper.Log(">>>>>>>>>>>> : " + aLines.Count);
		for (int i = 0, l =aLines.Count; i < l; i++) {
			DebugHelper.Log(aLines[i].ToString());
		}
	}
	/// <summary>
	/// Adds each endpoint in first-seen order, but only when PointHelper.Contains reports it absent
	/// from the collected points for xThreshold.
	/// </summary>
	public static List<Vector2> GetPoints (ref List<Line2D> aLines, float xThreshold) {
		List<Vector2> aResult = new List<Vector2>();
		for(int i = 0, l = aLines.Count; i < l; i++) {
			if(!PointHelper.Contains(aResult, aLines[i].from, xThreshold)) { aResult.Add(aLines[i].from); }
			if(!PointHelper.Contains(aResult, aLines[i].to, xThreshold)) { aResult.Add(aLines[i].to); }
		}
		return aResult;
	}
}

/*
 * 3D segment model with length, unit heading, interpolation, endpoint lookup, a merge pass and
 * endpoint collection. Its Optimise joins near-parallel segments that share an endpoint and
 * restarts after each change until a sweep makes none; it has no duplicate test and removes no
 * loose ends.
 */
using System.Collections.Generic;
using UnityEngine;
public class Line3D {
	public Vector3 from;
	public Vector3 to;
	
	public Line3D (Vector3 vFrom, Vector3 vTo) {
		from = vFrom;
		to = vTo;
	}
	
	public float length {
		get {
			return Vector3.Distance(from, to);
		}
	}
	public Vector3 heading {
		get {
			Vector3 aVector = new Vector3(to.x - from.x, to.y - from.y, to.z - from.z);
			aVector.Normalize();
			return aVector;
		}
	}
	public Vector3 Lerp (float xRatio) {
		return Vector3.Lerp(from, to, xRatio);
	}
	public override string ToString ()
	{
		return from.x+","+from.y+","+from.z+":"+to.x+","+to.y+","+to.z;
	}
	public static Line3D Contains (List<Line3D> aLines, Vector3 vPointA, Vector3 vPointB, float xThreshold) {
		Line3D aResult = null;
		for (int i = 0, l = aLines.Count; i < l; i++) {
			if ((Vector3.Distance(aLines[i].from, vPointA) < xThreshold && Vector3.Distance(aLines[i].to, vPointB) < xThreshold) || 
			    (Vector3.Distance(aLines[i].from, vPointB) < xThreshold && Vector3.Distance(aLines[i].to, vPointA) < xThreshold)) {
				aResult = aLines[i];
				break;
			}
		}
		return aResult;
	}
	/// <summary>
	/// Joins j with any k whose absolute heading dot exceeds xDotThreshold and that has an end
	/// within xSnapThreshold of an end of j: j takes k's opposite endpoint and k is removed; e.g. j
	/// (0,0,0)-(0,1,0) and k (0,1,0)-(0,3,0) become (0,0,0)-(0,3,0).
	/// </summary>
	public static void Optimise (ref List<Line3D> aLines, float xDotThreshold, float xSnapThreshold) {
		bool aChanged = true;
		while (aChanged) {
			aChanged = false;
			for (int j = 0, lj = aLines.Count; j < lj; j++) {
				for (int k = 0, lk = aLines.Count; k < lk; k++) {
					if(k!=j) {
						float aDot = Vector3.Dot(aLines[j].heading, aLines[k].heading);
						if(aDot > xDotThreshold || aDot < -xDotThreshold) {
							if(Vector3.Distance(aLines[j].to, aLines[k].to) < xSnapThreshold) {
								aLines[j].to = aLines[k].from;
								aLines.RemoveAt(k);
								aChanged = true;
								break;
							}else if(Vector3.Distance(aLines[j].from, aLines[k].from) < xSnapThreshold) {
								aLines[j].from = aLines[k].to;
								aLines.RemoveAt(k);
								aChanged = true;
								break;
							}else if(Vector3.Distance(aLines[j].to, aLines[k].from) < xSnapThreshold) {
								aLines[j].to = aLines[k].to;
								aLines.RemoveAt(k);
								aChanged = true;
								break;
							}else if(Vector3.Distance(aLines[j].from, aLines[k].to) < xSnapThreshold) {
								aLines[j].from = aLines[k].from;
								aLines.RemoveAt(k);
								aChanged = true;
								break;
							}
						}
					}
				}
				// A change ends the sweep, and the while loop rescans from the first segment of
				// the shortened list.
				if(aChanged) { break; }
			}
		}
	}
	public static void Trace (List<Line3D> aLines) {
		DebugHelper.Log(">>>>>>>>>>>> : " + aLines.Count);
		for (int i = 0, l =aLines.Count; i < l; i++) {
			DebugHelper.Log(aLines[i].ToString());
		}
	}
	/// <summary>
	/// Duplicates are found with List.Contains, which uses Vector3's own equality rather than a
	/// distance threshold, so endpoints that are nearly but not exactly equal may both be kept.
	/// </summary>
	public static List<Vector3> GetPoints (ref List<Line3D> aLines) {
		List<Vector3> aResult = new List<Vector3>();
		for(int i = 0, l = aLines.Count; i < l; i++) {
			if(!aResult.Contains(aLines[i].from)) { aResult.Add(aLines[i].from); }
			if(!aResult.Contains(aLines[i].to)) { aResult.Add(aLines[i].to); }
		}
		return aResult;
	}
}

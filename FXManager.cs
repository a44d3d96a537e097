/*
 * Keeps a list of effect prefabs, finds one by its object name and spawns a copy at a world
 * position, parented under this manager. The static instance is only assigned once Start has run.
 */
using UnityEngine;
using System.Collections.Generic;

public class FXManager : MonoBehaviour {

	//*******************************************************************

	public static FXManager instance;
	public List<GameObject> referances;

	//*******************************************************************

	void Start () {
		instance = this;
	}

	//*******************************************************************

	public GameObject GetByName (string xName) {
		GameObject oResult = null;
		int i;
		for (i = 0; i < referances.Count; i++) {
			// The first match wins, so with duplicate names the earlier list entry is used; with
			// no match the result stays null.
			if (referances[i].name == xName) {
				oResult = referances[i];
				break;
			}
		}
		return oResult;
	}
	
	public void Make (string xName, Vector3 oPos) {
		GameObject oClone = Instantiate(GetByName(xName), oPos, Quaternion.identity) as GameObject;
		oClone.transform.parent = transform;
	}
}

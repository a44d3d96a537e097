using UnityEngine;

/// <summary>
/// Its mouse handlers have empty bodies, so clicks on its collider do nothing.
/// </summary>
public class Killer : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//*******************************************************************

	void OnMouseDown () {
	}

	void OnMouseUp () {
	}
}

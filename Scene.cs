/*
 * Base scene component whose pause and resume hooks are empty until a subclass overrides them.
 */
using UnityEngine;

public class Scene : MonoBehaviour {

    public virtual void Pause() { }
	public virtual void Resume() { }
}

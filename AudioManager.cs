/*
 * Sound helper reached through the static instance that Start assigns. Prefabs in objects and
 * clips in clips are found by linear scans that return the first name match or null. Make reuses a
 * child with that name or clones the matching prefab under this transform and returns its
 * AudioSource; PlayClip plays a named clip once through this object's own source.
 */
using UnityEngine;
using System.Collections.Generic;
public class AudioManager : MonoBehaviour {
	public static AudioManager instance;
	public static bool isPlaying = true;
	public List<GameObject> objects;
	public List<AudioClip> clips;

	void Start () {
		instance = this;
		ToggleSound ();
	}

	public GameObject GetObjectByName (string xName) {
		GameObject aGameObject = null;
		for(int i = 0, l = objects.Count; i < l; i++) {
			if (objects[i].name == xName) { aGameObject = objects[i]; break; }
		}
		return aGameObject;
	}

	public AudioClip GetClipByName (string xName) {
		AudioClip aAudioClip = null;
		for(int i = 0, l = clips.Count; i < l; i++) {
			if (clips[i].name == xName) { aAudioClip = clips[i]; break; }
		}
		return aAudioClip;
	}
	public AudioSource Make (string xName) {
		GameObject aGameObject;
		Transform aTransform = transform.FindChild (xName);
		if(aTransform != null) {
			aGameObject = aTransform.gameObject;
		}else{
			aGameObject = Instantiate(GetObjectByName(xName)) as GameObject;
			aGameObject.name = xName;
			aGameObject.transform.parent = transform;
		}
		return aGameObject.audio;
	}
	public void PlayClip (string xName, float xVolume) {
		AudioClip aAudioClip = GetClipByName(xName);
		audio.PlayOneShot(aAudioClip, xVolume);
	}
	public void ToggleSound () {
		// Maps isPlaying to the global listener volume, full or silent, so callers set the flag
		// before calling.
		AudioListener.volume = isPlaying ? 1 : 0;
	}
}

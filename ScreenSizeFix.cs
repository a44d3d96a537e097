/*
 * Moves its object to the world origin on start and prints the name of each enabled camera.
 */
using UnityEngine;

public class ScreenSizeFix : MonoBehaviour 
{
	public int screenTargetWidth = 640;
	public int screenTargetHeight = 960;
	
	void Start () 
	{
		transform.position = Vector3.zero;
		foreach(Camera cam in Camera.allCameras)
		{
			MonoBehaviour.print("CAM: "+cam.name);
		}
	}
}

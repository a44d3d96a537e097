/*
 * An empty component: its Start and Update do nothing.
 */
using UnityEngine;

public class SoapTestWebView : MonoBehaviour
{
	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}
}

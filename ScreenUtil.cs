/*
 * Sets the device type label from the exact screen width of 320, 640, 768 or 1536, and gives any
 * other width the iPhone4 label.
 */
using UnityEngine;

public static class ScreenUtil
{
	
	public static string type;
	public static string IPHONE = "iPhone";
	public static string IPHONE_4 = "iPhone4";
	public static string IPAD = "iPad";
	public static string IPAD_3 = "iPad3";
	public static bool isHighPerformance = false;
	
	public static void Initialize(){
		if(Screen.width == 320) {
			type = IPHONE;
		}
		else if(Screen.width == 640) {
			type = IPHONE_4;
		}
		else if(Screen.width == 768) {
			type = IPAD;
		}
		else if(Screen.width == 1536) {
			type = IPAD_3;
		}
		// Fallback
		else {
			type = IPHONE_4;
		}
		
	}
	
   
}

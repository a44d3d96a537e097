/*
 * Holds global settings and the colour tables, runs one-time startup, and converts between colour
 * vectors and their table indexes.
 */
using UnityEngine;

public class Game {
	
	//*******************************************************************

	public static bool DEBUG = false;
	public static bool IPHONE = true;

	public static string PATH_SAVEGAME = "player.txt";
	public static string PLAYERPREFS_NAME = "QinkData";
	
	/// <summary>
	/// Each colour is a three-flag vector with one component per primary. Mixes set two flags,
	/// white sets all three and black none. A colour's position in this array is the colour index
	/// used elsewhere.
	/// </summary>
	public static Vector3[] RYB = new Vector3[] {                         
		new Vector3(1, 0, 0), //red
		new Vector3(0, 1, 0), //yellow
		new Vector3(0, 0, 1), //blue
		new Vector3(1, 1, 0), //orange
		new Vector3(1, 0, 1), //purple
		new Vector3(0, 1, 1), //green
		new Vector3(1, 1, 1), //white
		new Vector3(0, 0, 0)  //black
	}; 
	
	/// <summary>
	/// Entries line up by index with RYB.
	/// </summary>
	public static Vector3[] RYB_MAP = new Vector3[] {                         
		new Vector3(1.0f, 0.3f, 0.3f), //red (ED4C4C)
		new Vector3(0.3f, 0.9f, 0.0f), //yellow (4DE623)
		new Vector3(0.0f, 0.0f, 1.0f), //blue (0000FF)
		new Vector3(1.0f, 1.0f, 0.0f), //orange
		new Vector3(1.0f, 0.0f, 1.0f), //purple
		new Vector3(0.0f, 1.0f, 1.0f), //green
		new Vector3(1.0f, 1.0f, 1.0f), //white
		new Vector3(0.0f, 0.0f, 0.0f)  //black
	}; 	
	
	//*******************************************************************	
	
	public static bool initialized = false;
	public static void Init(){
		// The guard matters because the save path is prefixed with the data path in place, so a
		// second run would prefix it twice.
		if(!initialized){
			initialized = true;
			Application.targetFrameRate = 40; //NOTE: Setting Coroutine refresh rate here.
			PATH_SAVEGAME = Application.dataPath + "/" + PATH_SAVEGAME;
			LevelManager.Init();
			Player.Init();
		}
	}
	
	//*******************************************************************
	
	public static int Colors_IndexFromValue(Vector3 pRYBColor){
		int oResult = -1;
		for(int i=0; i < RYB.Length; i++){
			// Components are compared exactly, and a vector not found in RYB gives -1.
			if(RYB[i].x == pRYBColor.x && RYB[i].y == pRYBColor.y && RYB[i].z == pRYBColor.z){
				oResult = i;
				break;
			}
		}
		return oResult;
	}
	
	//*******************************************************************	
	
	public static Vector3 Colors_ValueFromIndex(int pIndex){
		Vector3 oResult = new Vector3();
		// Out-of-range indexes, including -1, return the zero vector, which equals the black
		// entry.
		if(pIndex >= 0 && pIndex < RYB.Length){
			oResult = RYB[pIndex];
		}
		return oResult;
	}
}

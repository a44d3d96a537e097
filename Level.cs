/*
 * Holds one level's content and flags exactly as given to the constructor. It finds its own
 * position in the level manager catalog and can clear its triggers so the level can be played
 * again.
 */
using System;
using UnityEngine;

public class Level {
	
	//*******************************************************************
	
	public enum Season {
		Spring,
		Summer, 
		Autumn,
		Winter
	};
	
	//*******************************************************************
	
	public const uint LEVELS_PER_WORLD = 5;
	public string title;
	public string message;
	public string image;
	
	public LevelPart[] parts;
	public int[,] colors;
	public byte[,] preset;
	public LevelTrigger[] triggers;
	
	public Season season;
	public bool cubeLocked;
	public bool hideMiniCube;
	public bool showNextArrow;
	
	//*******************************************************************
	
	public Level(string pTitle, string pMessage, string pImage, LevelPart[] pParts, int[,] pColors, byte[,] pPreset, LevelTrigger[] pTriggers, Season pSeason, bool pCubeLocked, bool pHideMiniCube, bool pShowNextArrow){
		title = pTitle;
		message = pMessage;
		image = pImage;
		parts = pParts;
		colors = pColors;
		preset = pPreset;
		triggers = pTriggers;
		season = pSeason;
		cubeLocked = pCubeLocked;
		hideMiniCube = pHideMiniCube;
		showNextArrow = pShowNextArrow;
	}
	
	//*******************************************************************

	public int index{
		get{
			// The position is searched in the catalog on every read rather than stored.
			return LevelManager.CATALOG.IndexOf(this);
		}
	}
	
	public int worldIndex{
		get{
			// Levels fall into worlds of five in catalog order: index 7 divides to 1, so that
			// level is in the second world, whose index is 1.
			return Mathf.FloorToInt(index/LEVELS_PER_WORLD);
		}
	}
	
	//*******************************************************************

	public void Reset(){
		// Clears each trigger's triggered flag so it can fire again; the triggers array must not
		// be null.
		for(int i=0; i < triggers.Length; i++){
			triggers[i].triggered = false;
		}
	}
}

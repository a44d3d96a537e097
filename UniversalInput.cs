using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the input entities of the game and of the current scene, and updates the active ones
/// once a frame.
/// </summary>
public class UniversalInput {

	//*******************************************************************
	
	/// <summary>
	/// Buttons flip mouse and touch y against this camera's pixel height.
	/// </summary>
	public static Camera camera;
	
	public static List<InputEntity> entities = new List<InputEntity>();

	//*******************************************************************
	
	public static void Init(Camera oCamera){
		camera = oCamera;
	}

	//*******************************************************************
	
	public static void InputEntity_Add(InputEntity oEntity){
		entities.Add(oEntity);
	}
	
	/// <summary>
	/// Drops the entities of Scope.Scene; those of Scope.Game stay for the next scene.
	/// </summary>
	public static void InputEntity_Flush(){
		entities.RemoveAll(delegate(InputEntity oEntity){ return oEntity.scope == InputEntity.Scope.Scene; });
	}

	//*******************************************************************
	
	/// <summary>
	/// Inactive entities are skipped, so they keep the state they had when they were turned off.
	/// </summary>
	public static void Update(){
		for(int i = 0; i < entities.Count; i++){
			if(entities[i].active){
				entities[i].Update();
			}
		}
	}
	
	/// <summary>
	/// Clears the button states of every entity; a button still held reads as pressed again on the
	/// next update.
	/// </summary>
	public static void FlushEvents(){
		for(int i = 0; i < entities.Count; i++){
			entities[i].FlushEvents();
		}
	}
}

/*
 * Groups input buttons under a named entity and reports pressed, released or down when any of its
 * buttons does. Only Button-type entities poll their buttons or report anything; other types
 * always give false. Add gives each button a reference back to this entity. Each mouse or touch
 * button that is down writes its position here.
 */
using UnityEngine;
using System.Collections.Generic;

public class InputEntity {

	//*******************************************************************
	
	public enum Type {
		Button,
		Analog1D,
		Analog2D,
		Tracker
	}
	
	public enum Scope {
  		Game,
  		Scene
	}
	
	//*******************************************************************
	
	//Header
	public string name = string.Empty;
	public Type type;
	public Scope scope;
	public bool active = true;
	
	//Data
	public List<InputButton> buttons = new List<InputButton>();
	/// <summary>
	/// The loops use this cached count instead of buttons.Count. Only Add refreshes it, so buttons
	/// put straight into the public list are not polled.
	/// </summary>
	private int buttonsCount = 0;
	public Vector2 eventPosition = new Vector2(float.MinValue, float.MinValue);

	//*******************************************************************
	
	public InputEntity(Type xType, string xName, Scope xScope){
		type = xType;
		name = xName;
		scope = xScope;
	}

	public InputEntity(Type xType, string xName){
		type = xType;
		name = xName;
		scope = Scope.Scene;
	}

	//*******************************************************************
	
	public void Update(){
		if(type == Type.Button){
			for(int i = 0; i < buttonsCount; i++){
				buttons[i].Update();
			}
		}
	}
	
	//*******************************************************************
	
	public void Add(InputButton oButton){
		if(type == Type.Button){
			buttons.Add(oButton); 
			buttonsCount = buttons.Count;
			// This must be set before the first Update, since mouse and touch buttons write their
			// position through this reference.
			oButton.entity = this; //set entity back to this entity.
		}
	}

	public void FlushEvents(){
		if(type == Type.Button){
			for(int i = 0; i < buttonsCount; i++){
				// Clearing both states means no release edge appears afterwards, and a button that
				// is still held reports pressed again on the next Update.
				buttons[i].down = false;
				buttons[i].downPast = false;
				buttons[i].eventPosition = new Vector2(float.MinValue, float.MinValue);
			}
		}		
		// float.MinValue in both components is the same value the fields start with before any
		// position is recorded.
		eventPosition = new Vector2(float.MinValue, float.MinValue);
	}

	//*******************************************************************
	
	public bool pressed{
		get{ 
			bool oResult = false;
			if(type == Type.Button){
				int i;
				for(i = 0; i < buttonsCount; i++){
					if(buttons[i].pressed){
						oResult = true;
						break;
					};
				}
			} 
			return oResult; 
		}
	}
	
	public bool released{
		get{ 
			bool oResult = false;
			if(type == Type.Button){
				int i;
				for(i = 0; i < buttonsCount; i++){
					if(buttons[i].released){
						oResult = true;
						break;
					};
				}
			} 
			return oResult; 
		}
	}	
	
	public bool down{
		get{ 
			bool oResult = false;
			if(type == Type.Button){
				int i;
				for(i = 0; i < buttonsCount; i++){
					if(buttons[i].down){
						oResult = true;
						break;
					};
				}
			} 
			return oResult; 
		}
	}	
}

/*
 * Polls one key, mouse button or touch each frame and keeps the current and previous down states,
 * so that press and release edges can be read. While a mouse or touch button is down, its position
 * is copied to the owning entity.
 */
using UnityEngine;

public class InputButton {

	//*******************************************************************
	
	public enum Type {
		Keyboard,
		Mouse,
		GamePad,
		Touch
	};

	//*******************************************************************
	
	//Header
	public Type type; 
	public InputEntity entity;

	//Data
	public KeyCode key; 
	public MouseButton mouse;
	public TouchButton touch; 
	public GamePadButton button; 
	public bool down, downPast;
	public Vector2 eventPosition = new Vector2(float.MinValue, float.MinValue);
	
	//*******************************************************************

	public InputButton(){

	}

	//*******************************************************************
	
	public InputButton(KeyCode oKey){
		key = oKey;
		type = Type.Keyboard;
	}
	
	public InputButton(MouseButton oMouse){
		mouse = oMouse;
		type = Type.Mouse;
	}
	
	public InputButton(TouchButton oTouch){
		touch = oTouch;
		type = Type.Touch;
	}

	//*******************************************************************

	public bool pressed{
		// True only on the frame where down changes from false to true.
		get{ return down == true && down != downPast; }
	}
	
	public bool released{
		get{ return down == false && down != downPast; }
	}
	
	//*******************************************************************

	public void Update(){
		// The old state must be saved before polling; otherwise pressed and released could never
		// see a change.
		downPast = down;
		if(type == Type.Keyboard){
			down = (Input.GetKey(key));
		}
		else if(type == Type.Mouse){
			down = Input.GetMouseButton((int)mouse);
			if(down){
				eventPosition.x = Input.mousePosition.x;
				// Y is flipped against the camera pixel height, so positions count from the top:
				// with a height of 480 and a mouse y of 100, the stored y is 380.
				eventPosition.y = UniversalInput.camera.pixelHeight - Input.mousePosition.y;
				entity.eventPosition = eventPosition;
			}
		}
		else if(type == Type.Touch){
			// A touch button counts as down only when the touch count is exactly one more than its
			// index: the button for index 1 is down with two touches and up with one or three.
			down = (TouchAmazonSafe.touchCount-1) == (int)touch;
			if(down){
				eventPosition.x = TouchAmazonSafe.touches[(int)touch].position.x;
				eventPosition.y = UniversalInput.camera.pixelHeight - TouchAmazonSafe.touches[(int)touch].position.y;
				entity.eventPosition = eventPosition;
			}
		}
	}	
}

/*
 * A level-editing aid that only does anything when Game.DEBUG is on. In that case it registers
 * keyboard inputs: A toggles the designer, keys 0 to 7 choose a paint colour for faces, and Space
 * logs the cube's face colours as nested brace text. With DEBUG off, no inputs are created and
 * Update does nothing.
 */
using UnityEngine;

public class LevelDesigner {

	//*******************************************************************

	public LevelDesigner() {
		if(Game.DEBUG){
			Input_Set();
		}
	}
	
	//*******************************************************************

	private InputEntity inputToggle;
	private InputEntity[] inputColors;
	private InputEntity inputPrint;
	public bool active;
	private int colorIndex;
	
	//*******************************************************************

	private static KeyCode[] COLOR_CODES = new KeyCode[8] {
		KeyCode.Alpha0, //black
		KeyCode.Alpha1, //red
		KeyCode.Alpha2, //yellow
		KeyCode.Alpha3, //blue
		KeyCode.Alpha4, //orange
		KeyCode.Alpha5, //purple
		KeyCode.Alpha6, //green
		KeyCode.Alpha7  //white
	};

	/// <summary>
	/// Maps a key's position to an RYB index: key 0 gives -1, and every other key gives its digit
	/// minus one, so Alpha3 gives 2, which is blue.
	/// </summary>
	private static int[] COLOR_INDEXS = new int[8] {
		-1, //Color.clear
		0, 
		1, 
		2, 
		3, 
		4,
		5,
		6
	};
	
	//*******************************************************************
	
	public void Update () {
		if(Game.DEBUG){
			// Toggling passes the active state on to the colour and print inputs, which start out
			// inactive.
			if(inputToggle.pressed){
				active = !active;
				for(int i = 0; i < inputColors.Length; i++){
					inputColors[i].active = active;
				}
				inputPrint.active = active;
			}
			if(active){
				for(int i = 0; i < inputColors.Length; i++){
					if(inputColors[i].pressed){
						// Keys are checked in order, so if several go down on the same frame the
						// highest one wins.
						colorIndex = COLOR_INDEXS[i];
					}
				}
				if(inputPrint.pressed){
					Print();
				}
			}
		}
	}

	//*******************************************************************

	public void SetFace(CubeFace pFace){
		// Applies the last chosen colour index, which is 0 (red in RYB) until a key is picked.
		pFace.Material_SetLocked(colorIndex);
	}
	
	//*******************************************************************
	
	private void Print(){
		int i, j;
		string oOut = "{";
		for(i = 0; i < SceneGame.instance.cube.sides.Count; i++){
			CubeSide oSide = SceneGame.instance.cube.sides[i];			
			string oSideSection = string.Empty;
			for(j = 0; j < oSide.faces.Count; j++){
				// Each face adds a comma and its RYB index, which is -1 for a colour not in the
				// table.
				oSideSection += "," + Game.Colors_IndexFromValue(oSide.faces[j].color).ToString();
			}
			// Substring(1) drops the leading comma, and each side becomes a tab-indented line
			// ending in a comma.
			oSideSection = "\n\t{" + oSideSection.Substring(1) + "},";
			oOut += oSideSection;
		}
		// Removes the comma after the last side before closing the outer brace.
		oOut = oOut.Substring(0, oOut.Length - 1) + "\n}";
		DebugHelper.Log(oOut);
	}

	//*******************************************************************
	
	private void Input_Set(){
		if(Game.DEBUG){
			inputToggle = new InputEntity(InputEntity.Type.Button, "Designer Toggle");
			inputToggle.Add(new InputButton(KeyCode.A));
			UniversalInput.InputEntity_Add(inputToggle);
			
			inputColors = new InputEntity[COLOR_CODES.Length];
			for(int i = 0; i < COLOR_CODES.Length; i++){
				inputColors[i] = new InputEntity(InputEntity.Type.Button, "Designer Color " + i.ToString());
				inputColors[i].Add(new InputButton(COLOR_CODES[i]));
				UniversalInput.InputEntity_Add(inputColors[i]);
				inputColors[i].active = false;
			}
			
			inputPrint = new InputEntity(InputEntity.Type.Button, "Designer Print");
			inputPrint.Add(new InputButton(KeyCode.Space));
			UniversalInput.InputEntity_Add(inputPrint);			
		}
	}
}

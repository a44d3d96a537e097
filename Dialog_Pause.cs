using UnityEngine;

/// <summary>
/// Opened by the home button; the world is halted while it is open. Only "Resume" resumes it:
/// "Levels" and "Menu" close the doors, and SceneGame.Update fades the volume and loads the home
/// scene before its paused check, so the world stays halted until the scene is gone.
/// </summary>
public class Dialog_Pause : Dialog
{
	// Awake runs inside AddComponent, so the world halts in the frame the dialog is made.
	void Awake()
	{
		DialogManager.instance.WorldHalt();
	}
	
	void OnGUI()
	{
		Draw("PAUSED", string.Empty);
		
		if(Button(0, 3, "Resume"))
		{
			Close();
			DialogManager.instance.WorldResume();
		}
		else if(Button(1, 3, "Levels"))
		{
			Close();
			SceneGame.instance.Game_LevelSelect();
		}
		else if(Button(2, 3, "Menu"))
		{
			Close();
			SceneGame.instance.Game_MainMenu();
		}
	}
}

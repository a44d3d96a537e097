using UnityEngine;

/// <summary>
/// Shown when the faces match with parts left, or the tray is empty without a match.
/// </summary>
public class Dialog_LevelFail : Dialog
{
	void OnGUI()
	{
		Draw("LEVEL FAILED", string.Empty);
		
		if(Button(0, 1, "Retry"))
		{
			Close();
			SceneGame.instance.Level_Reset();
		}
	}
}

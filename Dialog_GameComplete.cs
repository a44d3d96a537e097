using UnityEngine;

/// <summary>
/// Shown after the last level is won; "Menu" goes back to the seasons.
/// </summary>
public class Dialog_GameComplete : Dialog
{
	void OnGUI()
	{
		Draw("GAME COMPLETE", string.Empty);
		
		if(Button(0, 1, "Menu"))
		{
			Close();
			SceneGame.instance.Game_MainMenu();
		}
	}
}

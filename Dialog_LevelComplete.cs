using UnityEngine;

/// <summary>
/// Shown after a won level but the last; "Next" goes on to the next level, or home after the last
/// level of Spring, Summer or Autumn to unlock the next season.
/// </summary>
public class Dialog_LevelComplete : Dialog
{
	void OnGUI()
	{
		Draw("LEVEL COMPLETE", string.Empty);
		
		if(Button(0, 1, "Next"))
		{
			Close();
			
			// Player.levelIndex is still the won level here; Level_Progress moves it on once the
			// overlay started by BlinkOverlay is fully black.
			if(Player.levelIndex == 11)			SceneGame.instance.Season_Unlocked("Summer");
			else if(Player.levelIndex == 23)	SceneGame.instance.Season_Unlocked("Fall");
			else if(Player.levelIndex == 35)	SceneGame.instance.Season_Unlocked("Winter");
			else								GameUI.BlinkOverlay();
		}
	}
}

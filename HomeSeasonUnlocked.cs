/*
 * Shows the season-unlocked banner with that season's title and freezes the padlock motion while
 * it is shown. After three seconds it fades the banner out and passes the season to the
 * environment's Unlock animation. Create runs on the first Show if it has not run yet.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Represents the season unlock prompt animation in the home scene.
/// </summary>
public class HomeSeasonUnlocked
{
	private bool _initialized;
	private UIStateSprite _background;
	private UIStateSprite _title;

	/// <summary>
	/// Create this instance.
	/// </summary>
	public void Create()
	{
		_initialized = true;
		_background = UIStateSprite.create(SceneHome.instance.ui.uiToolkit, "SeasonUnlocked.png", 0, 0);
		_background.positionCenter();
		_background.alpha = 0;
		_background.hidden = true;

		UiFix.scaleBackToNewScreen(_background);
	}

	/// <summary>
	/// Activates the alpha animation for the image.
	/// </summary>
	/// <param name="season">The season to unlock.</param>
	public void Show(string season)
	{
		if (!_initialized) Create();

		// The title sprite is created on each Show and destroyed in HideElements, so an image
		// named Title, then the season, then .png must exist in the toolkit.
		string t = "Title" + season + ".png";
		_background.alpha = 0;
		_background.hidden = true;
		_background.alphaTo(0.2f, 1f, Easing.Quartic.easeOut);
		_background.hidden = false;
		
		_title = UIStateSprite.create(SceneHome.instance.ui.uiToolkit, t, 0, 0);
		UiFix.scaleBackToNewScreen(_title);
		_title.alpha = 0;
		UiFix.setBoxCenterPosition(_title, new Rect(37, 230, 247, 53));
		_title.alphaTo(0.5f, 1f, Easing.Quartic.easeOut);

		SceneHome.instance.environment.Freeze();
		SceneHome.instance.StartCoroutine(Hide(season));
		AudioManager.instance.Make("Unlock_0").Play();
		
		// Unlocking a season records the season before it as complete, in lowercase, for the
		// achievement and the page name. Spring, or any other string, records nothing.
		string previousSeason = string.Empty;
		if (season == "Summer") {previousSeason = "spring";}
		else if (season == "Fall") {previousSeason = "summer";}
		else if (season == "Winter") {previousSeason = "fall";}
		
		if (previousSeason != string.Empty) {
			GameCenterUtil.SaveAchievement("com.velrotia.qink." + previousSeason + "Complete");
			GAUtil.TrackPage("game/" + previousSeason + "/complete");
		}
	}
	
	private IEnumerator Hide(string season)
	{
		// Unlock starts as the banner fades, and Unfreeze waits until the background fade
		// completes.
		yield return new WaitForSeconds(3f);
		
		UIAnimation anim = _background.alphaTo(0.2f, 0, Easing.Quartic.easeOut);
		anim.onComplete = HideElements;
		_title.alphaTo(0.2f, 0, Easing.Quartic.easeOut);
		SceneHome.instance.environment.Unlock(season);
	}
	
	private void HideElements()
	{
		_background.hidden = true;
		_title.destroy();
		SceneHome.instance.environment.Unfreeze();
	}

}

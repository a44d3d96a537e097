/*
 * Builds and runs the home screen's level select. Create makes the background, frame and home
 * button once, hidden and at zero alpha. ShowLevelSelect builds them on first use, then either
 * shows them at once or fades them in, adds a new season title and adds twelve level items.
 * Pressing home plays a click, hides the items and fades everything out; when the button's fade
 * ends, the elements are hidden, the title is destroyed, and the settings button and home
 * environment return. SceneHome freezes that environment when it opens this screen, and this class
 * unfreezes it.
 */
using System;
using System.Collections.Generic;

public class LevelSelectUI
{
	//----------------------------------------------------------------------------/
	// Declarations 
	//----------------------------------------------------------------------------/

	private bool _initialized;

	private UIStateSprite _background;
	private UIStateSprite _frame;
	/// <summary>
	/// Recreated on every show and destroyed in HideElements, unlike the other sprites, which
	/// persist between shows.
	/// </summary>
	private UIStateSprite _title;

	private UIButton _homeButton;

	/// <summary>
	/// Replaced by a fresh list of twelve items on each show.
	/// </summary>
	private List<LevelSelectItem> _items;

	//----------------------------------------------------------------------------/
	// Constructor
	//----------------------------------------------------------------------------/

	public LevelSelectUI() {}

	//----------------------------------------------------------------------------/
	// Methods
	//----------------------------------------------------------------------------/

	public void Create()
	{

		_initialized = true;

		_background = UIStateSprite.create(SceneHome.instance.ui.backgroundSpringToolkit, "BackgroundSpring.jpg", 0, 0);
		_background.positionCenter();
		_background.alpha = 0;
		_background.hidden = true;

		_frame = UIStateSprite.create(SceneHome.instance.ui.levelToolkit, "Frame.png", 0, 0);
		_frame.positionCenter();
		_frame.alpha = 0;
		_frame.hidden = true;

		_homeButton = UIButton.create(SceneHome.instance.ui.uiToolkit, "HomeButton.png", "HomeButton.png", 0, 0);
		_homeButton.positionFromTopRight(0, 0);
		_homeButton.alpha = 0;
		_homeButton.hidden = true;
		UiFix.scaleBackToNewScreen(_homeButton, true);
		_homeButton.onTouchUpInside += OnHomeButtonPressed;

		// Stretches each sprite to fill the screen on both axes; for example, a 1024-wide sprite
		// on a 2048-wide screen gets an x scale of 2.
		_background.localScale = new UnityEngine.Vector3(UnityEngine.Screen.width / _background.width, UnityEngine.Screen.height / _background.height, 1);
		_frame.localScale = new UnityEngine.Vector3(UnityEngine.Screen.width / _frame.width, UnityEngine.Screen.height / _frame.height, 1);
	}

	public void ShowLevelSelect(Level.Season season, float delay)
	{
		if(!_initialized) Create();

		string texture = "";
		float title_offset = -0.354f;

		switch(season)
		{
			case Level.Season.Spring: texture = "TitleSpring.png"; break;
			case Level.Season.Summer: texture = "TitleSummer.png"; break;
			case Level.Season.Autumn: texture = "TitleFall.png"; break;
			case Level.Season.Winter: texture = "TitleWinter.png"; break;
		}

		_title = UIStateSprite.create(SceneHome.instance.ui.uiToolkit, texture, 0, 0);
		UiFix.scaleBackToNewScreen(_title);

		// A zero delay shows everything at once. Any other value only selects the fade path here,
		// which uses fixed 0.2 s and 0.5 s fades, and it is also passed on to the items.
		if(delay == 0)
		{
			_background.alpha = 1;
			_background.hidden = false;

			_frame.alpha = 1;
			_frame.hidden = false;

			_title.alpha = 1;
			_title.positionFromCenter(title_offset, 0);

			_homeButton.alpha = 1;
			_homeButton.hidden = false;
		}
		else
		{
			_background.alpha = 0;
			_background.hidden = true;
			_background.alphaTo(0.2f, 1, Easing.Quartic.easeOut);
			_background.hidden = false;

			_frame.alphaTo(0.5f, 1, Easing.Quartic.easeOut);
			_frame.hidden = false;

			_title.alpha = 0;
			_title.positionFromCenter(title_offset, 0);
			_title.alphaTo(0.5f, 1, Easing.Quartic.easeOut);

			_homeButton.alphaTo(0.5f, 1, Easing.Quartic.easeOut);
			_homeButton.hidden = false;
		}

		CreateItems(season, delay);
	}

	//----------------------------------------------------------------------------/
	// Callbacks and Handlers
	//----------------------------------------------------------------------------/

	private void OnHomeButtonPressed(UIButton button)
	{
		// Truncates Random.value * 2 to pick a click sound; for example, 0.73 gives 1.46, which
		// plays "MenuClick_1".
		AudioManager.instance.Make("MenuClick_" + (int)(UnityEngine.Random.value * 2)).Play();

		// Items are hidden first, then the rest of the screen fades out.
		RemoveItems();
		HideLevelSelect();
	}

	//----------------------------------------------------------------------------/
	// Implementation
	//----------------------------------------------------------------------------/

	private void HideLevelSelect()
	{
		// The home state returns to Season at once, before the 0.2 s fades finish.
		SceneHome.instance.state = HomeState.Season;
		_background.alphaTo(0.2f, 0, Easing.Quartic.easeOut);
		_frame.alphaTo(0.2f, 0, Easing.Quartic.easeOut);
		_title.alphaTo(0.2f, 0, Easing.Quartic.easeOut);
		// All four fades last 0.2 s, so chaining HideElements to the home button's fade hides the
		// elements once they are all transparent.
		var animation = _homeButton.alphaTo(0.2f, 0, Easing.Quartic.easeOut);
		animation.onComplete = HideElements;
	}

	private void HideElements()
	{
		_background.hidden = true;
		_frame.hidden = true;
		_homeButton.hidden = true;
		// The title is destroyed rather than hidden, because each show creates a new one.
		_title.destroy();

		// Undoes SceneHome.ShowLevelSelect, which hid the settings button and froze the
		// environment.
		SceneHome.instance.ui.ShowSettingsButton();
		SceneHome.instance.environment.Unfreeze();
	}

	private void CreateItems(Level.Season season, float delay)
	{
		// Items from a previous show were only hidden by RemoveItems before this list replaces
		// them.
		_items = new List<LevelSelectItem>();

		for(int i = 0; i < 12; i++)
		{
			LevelSelectItem item = new LevelSelectItem();
			// Each item gets its index, 0 to 11, and the same delay.
			item.Create(season, i, delay);
			_items.Add(item);
		}
	}

	private void RemoveItems()
	{
		foreach(var item in _items) item.Hide();
		_items.Clear();
	}
}

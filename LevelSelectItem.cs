/*
 * Creates one box of a season's 3x4 level grid. It maps the slot to a global level index, picks a
 * won, current or locked sprite from Player.progress, places the box and its number on screen, and
 * fades both in after a staggered delay. Won and current boxes start the game on tap through
 * SceneHome.GotoGame; Hide fades both sprites and destroys them when the fade completes.
 */
using UnityEngine;
using System.Collections;

public class LevelSelectItem {

	private int      _id;
	private int      _level;
	
	private UIButton _item;
	private UIStateSprite _number;

	// CONSTRUCTORS ------------------------------------------------

	public LevelSelectItem () {}

	// PUBLIC METHODS ----------------------------------------------

	public void Create(Level.Season season, int id, float delay) {
		_id = id;

		// Each season adds 12 to the slot, e.g. Autumn slot 5 is level 29; any season other than
		// the first three adds 36.
		_level = _id + (season == Level.Season.Spring ? 0 : season == Level.Season.Summer ? 12 : season == Level.Season.Autumn ? 24 : 36);
		
		// The bounds check makes levels beyond the recorded progress count as not won.
		bool alreadyWon     = _level < Player.progress.Count && Player.progress[_level].wins > 0;

		string seasonName = season == Level.Season.Spring 
			? "Spring" 
				: season == Level.Season.Summer 
					? "Summer" 
					: season == Level.Season.Autumn ? "Fall" : "Winter";

		string linkage      = (alreadyWon) 
			? "BoxClose" + seasonName + ".png" 
				: _level == GetActualLevel() ? "BoxOpen" + seasonName + ".png" : "BoxClose" + seasonName + "BW.png";

		// Only the black-and-white locked sprite is unplayable, so won and current boxes get the
		// tap handler. CreateBox must come before CreateNumber, which reads _item's size.
		CreateBox(linkage, linkage != "BoxClose" + seasonName + "BW.png");
		CreateNumber(linkage);
		
		// Slots appear 1/15 s apart: slot 6 shows 0.1 + delay + 0.4 s after creation.
		SceneHome.instance.StartCoroutine( Show(0.1f + delay + _id * 1.0f / 15.0f) );
	}

	public IEnumerator Show (float delay) {
		yield return new WaitForSeconds(delay);
		
		_item.alphaTo(1.1f, 1, Easing.Quartic.easeOut);
		_item.hidden = false;
		
		_number.alphaTo(1.1f, 1, Easing.Quartic.easeOut);
		_number.hidden = false;
	}
	
	public void Hide () {
		UIAnimation anim = _item.alphaTo(0.1f, 0, Easing.Linear.easeOut);
		anim.onComplete = Destroy;
		
		_number.alphaTo(0.1f, 0, Easing.Linear.easeOut);
	}
	
	// PRIVATE METHODS ---------------------------------------------

	private int GetActualLevel() {
		// Returns the first level with no wins, or the progress count when every level has been
		// won; e.g. wins 3, 1, 0 give 2, and empty progress gives 0.
		int levelActual     = -1;
		int levelIndex      = 0;
		foreach (PlayerProgress levelProgress in Player.progress) {
			
			if (levelProgress.wins == 0) {
				levelActual  = levelIndex;
				break;
			}
			
			levelIndex++;
		}
		
		if (levelActual == -1) {
			levelActual = levelIndex;
		}

		return levelActual;
	}

	private void CreateBox(string linkage, bool playable) {
		
		_item = UIButton.create(SceneHome.instance.ui.levelToolkit, linkage, linkage, 0, 0);

		UiFix.scaleBackToNewScreen(_item, 640f, 960f, true); // fix bug black screen

		SetLevelGrid(_item, _id);

		_item.hidden = true;
		_item.alpha = 0;
		
		if (playable) {
			_item.onTouchUpInside += OnItemSelect;
		}
	}
	
	private Vector2 GetGridPosition(int nr) {
		Vector2 position = new Vector2 ();
		int cols = 3;
		int rows = 4;
		Rect gridRect = new Rect (0.14238411f * Screen.width, 0.18653421f * Screen.height, 0.72516555f * Screen.width, 0.71192056f * Screen.height);
		int currentCol = nr % cols;
		// Slot 4 is column 1, row 1. Spacing is 1.3 quarter-widths and 1.2 fifth-heights of
		// gridRect, and the grid is centred on its middle, so column 1 lands on the centre x.
		int currentRow = (int)Mathf.Floor (nr / cols);
		
		var radioX = gridRect.width / (cols + 1) * 1.3f;
		var radioY = gridRect.height / (rows + 1) * 1.2f;
		
		position.x = gridRect.x + gridRect.width / 2f - (cols - 1) * radioX / 2f + currentCol * radioX;
		position.y = gridRect.y + gridRect.height / 2f - (rows - 1) * radioY / 2f + currentRow * radioY;
		
		return position;
	}

	private void SetLevelGrid(UISprite sprite, int nr) {
		var position = GetGridPosition(nr);
		// Converts the centre point to the sprite's top-left corner, with y negated because this
		// toolkit's y runs negative downward.
		sprite.localPosition = new Vector3(
			position.x - sprite.width / 2f,
			-position.y + sprite.height / 2f,
			0);
	}

	private void CreateNumber(string linkage) {
		
		_number = UIStateSprite.create(SceneHome.instance.ui.levelToolkit, (_id + 1 ) + ".png", 0, 0);
		UiFix.scaleBackToNewScreen(_number, 640f, 960f, true); // fix bug black screen
		
		Vector2 position = GetGridPosition(_id);
		// These offsets put the number's centre on the box's top-left corner.
		_number.localPosition = new Vector3(
			position.x - _item.width / 2f - _number.width / 2f,
			-position.y + _item.height / 2f + _number.height / 2f,
			0);
		
		_number.hidden = true;
		_number.alpha = 0;
	}

	// LISTENERS ---------------------------------------------------

	private void OnItemSelect (UIButton button) {

		AudioManager.instance.Make( "MenuClick_" + (int)(Random.value * 2 ) ).Play();

		SceneHome.instance.GotoGame(_level);
	}

	private void Destroy() {
		_item.destroy();
		_number.destroy();
	}

}

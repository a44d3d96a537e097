/*
 * Runs the puzzle scene. Start finds and initializes the cube, background, parts, map and UI,
 * registers keyboard, mouse and touch inputs, then starts the stored level. Unless paused, Update
 * advances input, UI, player and designer each frame, then routes touch presses, drags and
 * releases to the nearest registered touchable through camera raycasts and tracks tap timing.
 * Level flow runs through start, an optional intro dialog, play, completion and progression, and
 * each trigger stored on the level fires its outcome at most once. Leaving for the home scene
 * fades the listener volume to zero before loading it.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class SceneGame: Scene
{
	public const string 	NAME = "Scene Game";
	
	#region Constants
	
	/// <summary>
	/// A tap survives a hold of at most 0.3 s and, after release, a gap of at most 0.1 s before the
	/// next press; see Input_Tapping_Update.
	/// </summary>
	public const float 		INPUT_TAP_TIME_DOWN = 0.3f;
	public const float 		INPUT_TAP_TIME_UP = 0.1f;
	
	#endregion
	
	#region Declarations
	
	/// <summary>
	/// Set in Start; Triggers_Outcome calls Level_Complete through it.
	/// </summary>
	public static SceneGame	instance 		= null;
	
	// Inputs
	
	public static InputEntity inputFlipUp;
	public static InputEntity inputFlipDown;
	public static InputEntity inputFlipLeft;
	public static InputEntity inputFlipRight;
	public static InputEntity inputAction;
	public static InputEntity inputTouch;
	/// <summary>
	/// The touchable nearest the camera along the latest touch ray, or null; each
	/// Input_Touchables_Collide rewrites it.
	/// </summary>
	public static ITouchable inputTouched;

	// Scene
	
	public GameObject		particles;	

	public Cube				cube;
	public MapCube			map;
	public Background		background;
	public PartManager		parts;
	public new Camera		camera;
	public SpriteManager	spriteManager;
	
	public LevelDesigner	designer;
	
	public AudioSource 		music;
	
	// Tapping

	bool						inputTapping			= false;
	float 						inputTapTime 			= 0;
	uint						inputTapCount			= 0;


	// Paused
	private bool paused;
	/// <summary>
	/// When true, Update lowers the global listener volume every frame and loads the home scene
	/// once it reaches zero.
	/// </summary>
	private bool updatingAudio;


	// Screen/Touch Raycast
	int													inputTouchablesCount 	= 0;
	/// <summary>
	/// The collide loop runs up to inputTouchablesCount, which Input_Touchables_Add and
	/// Input_Touchables_Remove keep equal to this list's Count.
	/// </summary>
	List<ITouchable>									inputTouchables		 	= new List<ITouchable>();

	ITouchable											inputTouchedLast;
	/// <summary>
	/// The touchable under the initial press; it receives Touch_Up on release even if the touch has
	/// moved off it.
	/// </summary>
	ITouchable											inputTouchedInitiator;
	
	Ray													_screen_ray				= new Ray();
	Vector3												_screen_position		= new Vector3();
	
	RaycastHit											_screen_ray_hit;
	/// <summary>
	/// Holds the nearest hit distance found so far and caps later raycasts, so only nearer
	/// colliders can replace inputTouched.
	/// </summary>
	float												_screen_ray_distance;
	bool 												_screen_ray_success;
	
	// Edit
	
	List<string>										editFlatFaces			= new List<string>();
	
	#endregion
	
	#region Unity
	
	/// <summary>
	/// Order matters here. Scene objects are found and initialized before Level_Start uses them.
	/// camera and map are not looked up in this method, so they must already be assigned when Start
	/// runs.
	/// </summary>
	void Start() 
	{
		if(AudioManager.isPlaying) AudioListener.volume = 1;
		TouchAmazonSafe.Init();		// This needs to be called in any scene that has the game objects

		ScreenUtil.Initialize();
		Game.Init();
		PartDefinition.Init();

		instance			= this;
		
		// Scene Objects
		
		cube				= GameObject.Find("_scene/_cube").GetComponent<Cube>();
		background			= GameObject.Find("_scene/_environment/Background").GetComponent<Background>();
		parts				= GameObject.Find("_scene/_parts").GetComponent<PartManager>();
		spriteManager		= camera.GetComponent<SpriteManager>();
		
		// Initialize Systems
		
		UniversalInput.Init(camera.camera);
		background.Init();
		cube.Init();
		map.Init();
		parts.Init();

		GameUI.Init(spriteManager);
		designer = new LevelDesigner();
		
		// do it
		
		Input_Set();
		// Starts the stored level with the 0.8 s intro wait and the UI animate-in.
		Level_Start(Player.levelIndex, true, true);
		Optimize();
		PlayMusic();
	}
	
	/// <summary>
	/// The audio fade runs before the pause check, so leaving the scene still completes while
	/// paused. While paused only GameUI updates, so input, player and designer stay frozen.
	/// </summary>
	void Update()
	{		
		if(updatingAudio)
		{
			// Drops by 0.05 per frame: from a full volume of 1 it reaches 0 after 20 frames, and
			// then the scene is disposed and home is loaded.
			AudioListener.volume -= 0.05f;

			if(AudioListener.volume <= 0)
			{
				updatingAudio = false;
				AudioListener.volume = 0;
				Dispose();
				Application.LoadLevel(SceneHome.NAME);
			}
		}
		
		if(paused){
			GameUI.Update();
			return;
		}
		
		// Update Loop Systems
		UniversalInput.Update();
		GameUI.Update();
		Player.Update();
		designer.Update();
		
		// Update Loop Modules
		Input_Update();		
	}
	
	/// <summary>
	/// In this file, called only from the audio fade in Update, just before the home scene loads.
	/// </summary>
	public void Dispose()
	{
		UniversalInput.InputEntity_Flush();
	}
	
	public override void Pause() {
		base.Pause();
		paused = true;
	}
	
	public override void Resume() {
		base.Resume();
		paused = false;
	}
	
	#endregion
	
	#region Audio
	
	public void PlayMusic()
	{
		int songIndex;
		
		// Maps blocks of nine levels to songs: levels 0–8 give 0, 9–17 give 1, 18–26 give 2, and
		// 27 and above give 3.
		if(Player.levelIndex < 9){
			songIndex = 0;
		}
		else if(Player.levelIndex < 18){
			songIndex = 1;
		}
		else if(Player.levelIndex < 27){
			songIndex = 2;
		}
		else{
			songIndex = 3;
		}
		
		// Overrides the index worked out above, so song 2 is always the one kept or created.
		songIndex = 2;
		
		if(music != null)
		{
			// Reads the seventh character of the playing source's name as its song index, so a
			// name like "Music_2" gives 2. A match keeps the current song playing instead of
			// restarting it.
			int currentSongIndex = int.Parse(music.name.Substring(6,1));
			
			if(currentSongIndex == songIndex){
				
				return;
				
			}else{
				
				music.Stop();	
				
			}
		}
	
		music = AudioManager.instance.Make( "Music_" + songIndex);
		music.Play();
	}
	
	#endregion
	
	#region Optimization
	
	private void Optimize()
	{
		
	}
	
	#endregion
	
	#region Level Pathway
	/// <summary>
	/// This is a very high level call to get the level underway. Here all 
	/// level specific code is handled.
	/// </summary>
	public void Level_Start(int xLevel, bool wait, bool animateIn)
	{
		// xLevel goes only to Player.Levels_Start; the rest of this method, including music and
		// tracking, reads Player.levelIndex and Player.level.
		Player.Levels_Start(xLevel);
		cube.Level_Start();
		background.Level_Start();

		if(animateIn) {
			GameUI.Level_Start();
		}
		
		// Always runs
		particles.GetComponent<CubeParticles>().Level_Start();
		
		Player.level.Reset();
			
		// With an intro message, the start dialog opens after 0.8 s, or at once when wait is
		// false, and Level_Start_Play is not called here. Without a message, play starts
		// immediately and a hiding overlay starts fading after 0.1 s.
		if(Player.level.message.Length > 0) {
			if(wait)	StartCoroutine(OpenLevelStart(0.8f));
			else		StartCoroutine(OpenLevelStart(0));
		}
		else {
			if (GameUI.hiding)
				StartCoroutine(StartOverlayFadeout(INPUT_TAP_TIME_UP));			
			
			Level_Start_Play();
		}
		
		AudioManager.instance.Make("LevelStart_0").Play();

		// Because PlayMusic keeps a song whose index already matches, calling it on every level
		// start does not restart the music.
		PlayMusic();
		
		GAUtil.TrackPage("game/level" + GAUtil.FormatLevel(Player.levelIndex));
		GAUtil.TrackEvent("level" + GAUtil.FormatLevel(Player.levelIndex), "start", 0);
	}

	public void Level_Start_Play()
	{
		parts.Level_Start();
		map.Show();
	}

	
	/// <summary>
	/// Resets the cube and parts, then restarts the same level with no wait and no UI animate-in;
	/// map.Init runs after Level_Start.
	/// </summary>
	public void Level_Reset()
	{
		cube.Reset();
		parts.Reset();
		
		Level_Start(Player.levelIndex, false, false);
		map.Init();
		
		GAUtil.TrackPage("game/level" + GAUtil.FormatLevel(Player.levelIndex) + "/reset");
		GAUtil.TrackEvent("level" + GAUtil.FormatLevel(Player.levelIndex), "reset", 0);
	}
	
	public void Level_Complete()
	{
		AudioManager.instance.Make("PuzzleComplete_0").Play();
		
		// Levels_Win returns the tap count, which is used both for the achievement check and as
		// the tracked event value.
		int taps			= Player.Levels_Win();
		
		map.Hide();
		
		cube.Level_Anim_Win();
		GameUI.Nav_FadeOut();
		
		// Level index 47 keeps its parts visible on completion.
		if(Player.levelIndex != 47)
			parts.Hide();
		
		// For example, 7 taps saves the achievement and 8 does not.
		if( taps < 8)
		{
			GameCenterUtil.SaveAchievement("com.velrotia.qink.fastLevel");
		}
		
		GAUtil.TrackPage("game/level" + GAUtil.FormatLevel(Player.levelIndex) + "/complete");
		GAUtil.TrackEvent("level" + GAUtil.FormatLevel(Player.levelIndex), "complete", taps);
	}
	
	/// <summary>
	/// Advances Player to the next level, then starts it with no intro wait but with the UI
	/// animate-in.
	/// </summary>
	public void Level_Progress()
	{
		Player.Levels_Next();
		cube.Reset();
		
		Level_Start(Player.levelIndex, false, true);
		map.Init();
	}

	/// <summary>
	/// Stores the season name for the home scene, which shows it on its next Start, then heads to
	/// the main menu.
	/// </summary>
	public void Season_Unlocked(string season)
	{
		HomeInfo.seasonUnlocked = season;
		Game_MainMenu();
	}
	#endregion
	
	#region Game Flow
	
	public void Game_Restart()
	{
		cube.Reset();
		parts.Reset();
	}

	public void Game_MainMenu()
	{
		// HomeInfo.state tells the home scene which screen to open once its intro completes;
		// Game_LevelSelect sets Level instead.
		HomeInfo.state 		= HomeState.Season;
		GameUI.Loading();
	}

	/// <summary>
	/// Begins the volume fade in Update, which ends by loading the home scene.
	/// </summary>
	public void Game_MainMenu_Complete() { updatingAudio = true; }
	
	public void Game_LevelSelect()
	{
		HomeInfo.state 		= HomeState.Level;
		GameUI.Loading();
	}	
	#endregion
	
	#region Triggers
	
	/// <summary>
	/// Evaluates only untriggered triggers of type oType. A trigger whose check passes fires its
	/// outcome and is marked triggered, so each fires at most once.
	/// </summary>
	public void Triggers_Check(LevelTrigger.Type oType)
	{
		int i;		// index of trigger
		bool result = false;

		for(i = 0; i < Player.level.triggers.Length; i ++)
		{
			if(Player.level.triggers[i].triggered == false && oType == Player.level.triggers[i].type)
			{
				switch(Player.level.triggers[i].type)
				{
					case LevelTrigger.Type.Flip :
						result = Triggers_Check_Flip(Player.level.triggers[i]);
						break;
					case LevelTrigger.Type.Win :
						result = Triggers_Check_Win(Player.level.triggers[i]);
						break;
					case LevelTrigger.Type.Remove :
						result = Triggers_Check_Remove(Player.level.triggers[i]);
						break;
					default: break;
				}
				
				if(result) {
				
					Triggers_Outcome(Player.level.triggers[i].success);
					Player.level.triggers[i].triggered = true;
				
				}
			}
		}
	}	
	
	public bool Triggers_Check_Flip(LevelTrigger pTrigger)
	{
		 // triggerData holds the threshold count; for example, data of 5 passes from the fifth
		 // flip on.
		 return (cube.flipCount >= (int)pTrigger.triggerData);
	}
	
	public bool Triggers_Check_Remove(LevelTrigger pTrigger)
	{
		 return (parts.removeCount >= (int)pTrigger.triggerData);
	}
	
	/// <summary>
	/// There are four cases. Faces match the map with no parts left: win. Faces match with parts
	/// left, or no match with no parts left: the fail sound and dialog play and it returns false.
	/// No match with parts left: false with no side effect.
	/// </summary>
	public bool Triggers_Check_Win(LevelTrigger pTrigger)
	{	
		bool win_match = false;
		bool fail_remove = false;
		
		if(cube.Faces_CheckMapMatch())
		{
			if(parts.parts.Count == 0)
			{
				win_match = true;
			}
			else {
				fail_remove = true;
			}
		}
		else if(parts.parts.Count == 0) {
			fail_remove = true;
		}
		
		if(fail_remove) {
			AudioManager.instance.Make("LevelFail_0").Play();
			DialogManager.instance.Make("dialogLevelFail", typeof(Dialog_LevelFail), null);
		}
		
		return win_match;
	}	
	
	public void Triggers_Outcome(LevelTrigger.Outcome pOutcome)
	{
		// Only the Win outcome has an action here.
		switch(pOutcome)
		{
			case LevelTrigger.Outcome.Win :
				instance.Level_Complete();
				break;
		}
	}
	
	#endregion
	
	#region Input
	
	/// <summary>
	/// Registers six button entities with UniversalInput. The touch entity merges the left mouse
	/// button and touch, and it is also added to GameUI's sprite manager.
	/// </summary>
	private void Input_Set()
	{
		inputFlipUp				= new InputEntity(InputEntity.Type.Button, "Flip Up");
		inputFlipUp.Add(		new InputButton(KeyCode.UpArrow));
		UniversalInput.InputEntity_Add(inputFlipUp);
		
		inputFlipDown			= new InputEntity(InputEntity.Type.Button, "Flip Down");
		inputFlipDown.Add(		new InputButton(KeyCode.DownArrow));
		UniversalInput.InputEntity_Add(inputFlipDown);
		
		inputFlipLeft			= new InputEntity(InputEntity.Type.Button, "Flip Left");
		inputFlipLeft.Add(		new InputButton(KeyCode.LeftArrow));
		UniversalInput.InputEntity_Add(inputFlipLeft);
		
		inputFlipRight			= new InputEntity(InputEntity.Type.Button, "Flip Right");
		inputFlipRight.Add(		new InputButton(KeyCode.RightArrow));
		UniversalInput.InputEntity_Add(inputFlipRight);
		
		inputTouch				= new InputEntity(InputEntity.Type.Button, "Tap Basic");
		inputTouch.Add(			new InputButton(MouseButton.Left));
		inputTouch.Add(			new InputButton(TouchButton.A));		// This is pretty bad
		UniversalInput.InputEntity_Add(inputTouch);
		
		inputAction				= new InputEntity(InputEntity.Type.Button, "Action");
		inputAction.Add(		new InputButton(KeyCode.Space));
		UniversalInput.InputEntity_Add(inputAction);
		
		GameUI.spriteManager.Input_Add(inputTouch);
	}
	
	private void Input_Tapped()
	{
	}

	private void Input_Update()
	{
		//Level Editing
		if(Game.DEBUG)
		{
			if(inputAction.pressed)
				Edit_FlatFaceFlush();
		}
		
		// Checking Touchable objects
		
		if(inputTouch.pressed)
		{

			Debug.Log("inputTouch.pressed");
			// While parts are floating a new press is ignored, and this early return also skips
			// tap tracking for the frame.
			if(parts.floatingActive)
				return;
			
			
			Input_Touchables_Collide();
			
			// The touchable hit by the press becomes the initiator, and only it gets Touch_Up on
			// release.
			inputTouchedInitiator	= inputTouched;
			
			if(inputTouched != null)
				inputTouched.Event_Touch_Down();
			
		}
		else if(inputTouch.down)
		{
			Input_Touchables_Collide();
			
			// While held, moving onto a different touchable sends Touch_Out to the old one and
			// Touch_Over to the new one; either may be null.
			if(inputTouched != inputTouchedLast)
			{
				if(inputTouchedLast != null)
					inputTouchedLast.Event_Touch_Out();
				
				if(inputTouched != null)
					inputTouched.Event_Touch_Over();
			}
		}
		else if(inputTouch.released)
		{
			// A release casts no ray; Touch_Up goes to the initiator wherever the touch ended.
			if(inputTouchedInitiator != null)
			{
				inputTouchedInitiator.Event_Touch_Up();
				inputTouchedInitiator	= null;
				inputTouched			= null;
			}
		}
		
		// Tapping
		
		Input_Tapping_Update();
	}
	
	/// <summary>
	/// Tracks a press, release, press sequence: a press starts tapping with count 0, a release
	/// resets the timer and sets count 1, and a second press while count is above 0 ends it.
	/// Elapsed time is added before the state checks each frame.
	/// </summary>
	private void Input_Tapping_Update()
	{		
		// Total Tap Time
		if(inputTapping)
			inputTapTime += Time.deltaTime;
		
		// set tapping
		if(inputTouch.pressed && !inputTapping)
		{
			inputTapping	= true;
			inputTapTime	= 0;
			inputTapCount	= 0;
		}
		else if(inputTouch.released && inputTapping)
		{
			inputTapTime	= 0;
			inputTapCount	= 1;
		}
		else if(inputTouch.pressed && inputTapping && inputTapCount > 0)
		{
			inputTapping	= false;
			inputTapCount	= 0;
		}
		
		// fails when too much time has passed
		if(inputTapping)
		{
			// Cancels when held past 0.3 s or released past 0.1 s; for example, a 0.35 s hold
			// cancels before release.
			if((inputTapCount == 0 && inputTapTime > INPUT_TAP_TIME_DOWN) ||
			  (inputTapCount == 1 && inputTapTime > INPUT_TAP_TIME_UP))
			{
				inputTapping	= false;
				inputTapCount	= 0;
			}
		}
	}

	public void Input_Touchables_Add(ITouchable oItem)
	{
		inputTouchables.Add(oItem);
		inputTouchablesCount = inputTouchables.Count;
	}

	public void Input_Touchables_Remove(ITouchable oItem)
	{
		inputTouchables.Remove(oItem);
		inputTouchablesCount = inputTouchables.Count;
	}

	private void Input_Touchables_Collide()
	{

		// Saves the previous hit for Input_Update's out and over comparison before casting one ray
		// and keeping the nearest collider.
		inputTouchedLast 				= inputTouched;
		inputTouched					= null;

		// Cast a screen ray
		
		_screen_position.x = inputTouch.eventPosition.x;

		// Flips y between the event position and camera pixel space, which count from opposite
		// edges; for example, y 100 on a 768-pixel-high camera becomes 668.
		_screen_position.y = camera.camera.pixelHeight - inputTouch.eventPosition.y;

		_screen_ray = camera.camera.ScreenPointToRay(_screen_position);

		_screen_ray_distance			= float.MaxValue;

		_screen_ray_success				= false;
		
		// Each raycast is limited to the nearest distance found so far. Hits at 5 then 3 end on
		// the 3 hit; at 3 then 5, the second raycast fails.
		for(int i = 0; i < inputTouchablesCount; i++)
		{
			// Raycasting
			_screen_ray_success 		= inputTouchables[i].TouchableGameObject().collider.Raycast(_screen_ray, out _screen_ray_hit, _screen_ray_distance);
			
			// Collision
			if(_screen_ray_success)
			{
				inputTouched	= inputTouchables[i];
				
				_screen_ray_distance 	= _screen_ray_hit.distance;
			}
		}
	}
	
	#endregion
	
	#region Edit
	
	public void Edit_FlatFaceAdd(int xIndex)
	{
		editFlatFaces.Add(xIndex.ToString());
	}
	
	private void Edit_FlatFaceFlush()
	{
		// Builds a source line from the collected face indices; for example, adds of 4, 9 and 12
		// give six tabs, then "new byte[]{4,9,12},".
		string edit = "\t\t\t\t\t\tnew byte[]{" + String.Join(",", editFlatFaces.ToArray()) + "},";
		
		// The string is built first, so clearing before the log loses nothing.
		editFlatFaces.Clear();
		DebugHelper.Log(edit);
	}
	
	#endregion
	
	#region Coroutines
	
	private IEnumerator OpenLevelStart(float delay)
	{
		yield return new WaitForSeconds(delay);
		
		// Make creates the dialog, and GetByName fetches it by the same name to fill in the
		// upper-cased title, message and image. The overlay starts fading 0.2 s later.
		DialogManager.instance.Make("dialogLevelStart", typeof(Dialog_LevelStart), null);
		Dialog_LevelStart oStartDialog = DialogManager.instance.GetByName("dialogLevelStart").GetComponent<Dialog_LevelStart>();
		
		oStartDialog.title		= Player.level.title.ToUpper();
		oStartDialog.message	= Player.level.message;
		oStartDialog.image		= Player.level.image;
		
		StartCoroutine(StartOverlayFadeout(0.2f));
	}
	
	private IEnumerator StartOverlayFadeout(float delay)
	{
		yield return new WaitForSeconds(delay);
		
		// Only sets the flag after the delay; GameUI acts on it.
		GameUI.fading = true;
	}
	
	#endregion
}

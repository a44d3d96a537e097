/*
 * Runs the home scene. Start sets up page tracking, the store on first load, the screen and game
 * state, then builds the environment and UI and shows any season unlock left by the game scene.
 * Each frame updates the environment and UI. Opening level select freezes the environment, and
 * finishing the intro restores the screen requested in HomeInfo.state.
 */
using System.Collections.Generic;
using System.IO;

using UnityEngine;

public class SceneHome: Scene
{
	public const string NAME = "Scene Home";

    public static SceneHome instance = null;
	
	#region Materials
	public List<Material> splashMaterials;
	public Material normalLock;
	public Material goldLock;
	#endregion
	
	public HomeState				state;
	public HomeEnvironment			environment;
	public HomeUI					ui;

	#region Methods
	
	public void Start() {

		GAUtil.Initialize();
		GAUtil.TrackPage("load");

		TouchAmazonSafe.Init();		// This needs to be called in any scene that has the game objects

        instance = this;

        // Captured before Game.Init, so the store is initialized, and the UI told so, only when
        // Game was not yet initialized.
        bool wasInitialized = Game.initialized;

        if (!wasInitialized)
        {
            StoreManager.Instance.Initialize();
        }

		ScreenUtil.Initialize();
		Game.Init();
		
		state			= HomeState.Intro;
		environment		= new HomeEnvironment();
		environment.Create();
		
		ui				= new HomeUI();
		ui.Create(wasInitialized, HomeInfo.seasonUnlocked == string.Empty);

		// Cleared after showing, so each unlock appears once.
		if(HomeInfo.seasonUnlocked != string.Empty) {

			ui.seasonUnlocked.Show(HomeInfo.seasonUnlocked);
			HomeInfo.seasonUnlocked = string.Empty;
		}
	}
	
	public void Update()
	{
		environment.Update();
		ui.Update();
	}
	
	public void ShowLevelSelect(Level.Season season, float delay) 
	{
		state = HomeState.Level;
		environment.Freeze();
		ui.level.ShowLevelSelect(season, delay);
		ui.HideSettingsButton();
	}
	
	public void GotoGame(int level)
	{
		state = HomeState.Intro;
		Player.levelIndex = level;
		// Player.levelIndex carries the chosen level; the doors close with no delay.
		StartCoroutine(ui.CloseDoors(0f, false));
	}
	
	public void OnIntroComplete(bool activate)
	{
		state = HomeInfo.state;
		
		if(activate)
		{
			ui.ShowSettingsButton();
			environment.ShowSparkles();
			environment.MoveLocks();
		}
		
		// Reopens level select for the current level's season after a 0.7 s fade delay.
		if(state == HomeState.Level)
			ShowLevelSelect(Player.level.season, 0.7f);
	}
	
	#endregion
}

using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Starts the example as a new process would (fresh data folder, the game's static state as at
/// launch, Scene Home loaded) and drives it through the engine stand-in's driver.
/// </summary>
static class Play
{
	static StringWriter log = new StringWriter();

	public static string Log
	{
		get { return log.ToString(); }
	}

	public static string Start()
	{
		string folder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Restart(folder);
		return folder;
	}

	/// <summary>The game's static fields as a new process has them, then the example's start.</summary>
	public static void Restart(string folder)
	{
		Game.initialized = false;
		Game.DEBUG = false;
		Game.PATH_SAVEGAME = "player.txt";
		Player.levelIndex = 2;
		Player.progress = new List<PlayerProgress>();
		HomeInfo.state = HomeState.Season;
		HomeInfo.seasonUnlocked = string.Empty;
		AudioManager.isPlaying = true;
		AudioListener.volume = 1;
		DialogManager.isOpen = false;
		UniversalInput.entities.Clear();
		log = new StringWriter();
		Console.SetOut(log);
		Program.Start(folder);
	}

	/// <summary>Loads the game scene at a level, as level select does, and waits for the doors to open.</summary>
	public static void Level(int level)
	{
		Start();
		Player.levelIndex = level;
		Application.LoadLevel(SceneGame.NAME);
		Engine.Wait(2);
	}

	public static void Run(params string[] commands)
	{
		foreach (string command in commands)
			if (!Program.Run(command)) throw new ArgumentException(command);
	}

	/// <summary>Screen point (origin bottom left) of a world point, through the game camera.</summary>
	public static Vector2 Screen(Vector3 world)
	{
		Camera camera = SceneGame.instance.camera;
		float pixels = camera.pixelHeight * 0.5f / camera.orthographicSize;
		Vector3 local = world - camera.transform.position;
		return new Vector2(camera.pixelWidth * 0.5f + local.x * pixels, camera.pixelHeight * 0.5f + local.y * pixels);
	}

	public static Vector2 Face(int side)
	{
		CubeFace face = SceneGame.instance.cube.sides[side].faces[0];
		return Screen(face.transform.position);
	}

	/// <summary>Drags the tray's part up out of the tray and lets it go at a screen point.</summary>
	public static void Drag(Part part, Vector2 to)
	{
		Vector2 from = Screen(part.transform.position);
		Engine.Down(from);
		Engine.Down(new Vector2(from.x, 200));
		Engine.Down(to);
		Engine.Down(to + Vector2.one);
		Engine.Up();
		Engine.Wait(0.5f);
	}

	public static Part Part(int index)
	{
		return SceneGame.instance.parts.parts[index];
	}

	public static bool Dialog(string name)
	{
		return DialogManager.instance.GetByName(name) != null;
	}
}

// The start: a console program that does the game engine's part and no more. It registers a
// builder for each scene, loads "Scene Home" and runs the commands typed on standard input.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
	/// <summary>Folder for PlayerPrefs and Application.dataPath, relative to where the program runs.</summary>
	public const string DATA_FOLDER = "save";

	public static int Main(string[] args)
	{
		Start(args.Length > 1 && args[0] == "--data" ? args[1] : DATA_FOLDER);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (!Run(line)) Console.WriteLine("unknown command: " + line);
		}
		return 0;
	}

	/// <summary>Points the engine at the data folder, registers both scenes and loads the home scene.</summary>
	public static void Start(string dataFolder)
	{
		Directory.CreateDirectory(dataFolder);
		Application.dataPath = Path.GetFullPath(dataFolder);
		Engine.PlayerPrefsPath = Path.Combine(Application.dataPath, "playerprefs.txt");
		HomeScene.MoreGamesUrl = "file://" + Path.Combine(AppContext.BaseDirectory, "moregames", "moregames.xml");
		// The project's script execution order: the touch list is refreshed before the scripts read it.
		Engine.executionOrder[typeof(TouchAmazonSafe)] = -100;
		Engine.RegisterScene(SceneHome.NAME, () => { Console.WriteLine("scene: " + SceneHome.NAME); HomeScene.Build(); });
		Engine.RegisterScene(SceneGame.NAME, () => { Console.WriteLine("scene: " + SceneGame.NAME); GameScene.Build(); });
		Engine.LoadScene(SceneHome.NAME);
	}

	/// <summary>Runs one typed command: wait S, down X Y [X2 Y2], up, tap X Y, key NAME.</summary>
	public static bool Run(string line)
	{
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return true;
		switch (w[0])
		{
			case "wait":
				if (w.Length != 2) return false;
				Engine.Wait(Number(w[1]));
				return true;
			case "down":
				if (w.Length == 3) Engine.Down(new Vector2(Number(w[1]), Number(w[2])));
				else if (w.Length == 5) Engine.Down(new Vector2(Number(w[1]), Number(w[2])), new Vector2(Number(w[3]), Number(w[4])));
				else return false;
				return true;
			case "up":
				Engine.Up();
				return true;
			case "tap":
				if (w.Length != 3) return false;
				Engine.Tap(new Vector2(Number(w[1]), Number(w[2])));
				return true;
			case "key":
				KeyCode key;
				if (w.Length != 2 || !Enum.TryParse(w[1], out key)) return false;
				Engine.Key(key);
				return true;
		}
		return false;
	}

	static float Number(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}
}

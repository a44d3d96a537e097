// Builder of "Scene Home": makes what the home scene's scripts look up, as the engine's scene file
// would, and nothing else: the tagged objects of HomeEnvironment and HomeUI, the fields a scene sets
// (materials, sound templates, the more-games URL), blank placeholder art and silent sounds. The
// components are added in an order where each Start finds what it needs: managers first, the scene
// script last.
using System.Collections.Generic;
using UnityEngine;

public static class HomeScene
{
	/// <summary>file:// URL of the more-games stand-in's XML (stubs/moregames/); set by the program before the scene loads.</summary>
	public static string MoreGamesUrl = string.Empty;

	/// <summary>
	/// Every sound the home scripts ask AudioManager for. "MenuClick_" + (int)(Random.value * 2)
	/// gives MenuClick_2 when Random.value is exactly 1.
	/// </summary>
	static readonly string[] SOUNDS = new string[] {
		"DoorsClose_0", "DoorsOpen_0", "MenuMusic_0", "PlayClick_0",
		"MenuClick_0", "MenuClick_1", "MenuClick_2",
		"RockClick_0", "RockClick_1", "RockClick_2", "RockClick_3",
		"Unlock_0"
	};

	/// <summary>The UIToolkit objects HomeUI finds by tag; each is also the object's name.</summary>
	static readonly string[] TOOLKITS = new string[] {
		"BackgroundSpringToolkit", "DoorsToolkit", "UIToolkit", "LevelToolkit", "SettingsToolkit", "SalesToolkit"
	};

	/// <summary>
	/// The intro shows the environment zoomed in: the objects that HomeEnvironment.ZoomOut moves
	/// start this many times further from the view centre (x, y) than their *_TO places.
	/// </summary>
	const float ZOOM = 1.5f;

	public static void Build()
	{
		// CAMERA: at the origin looking along +z; about 225 pixels a unit, so the rocks' resting
		// places (the *_TO positions) lie inside the tap areas of HomeEnvironment.CreateRects.
		GameObject cameraObject = Make("Main Camera", "MainCamera", Vector3.zero);
		Camera camera = cameraObject.AddComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = 2.13f;

		// SOUNDS: a template object a sound, named as the scripts ask for it, with a silent clip.
		AudioManager audioManager = Make("AudioManager", "Untagged", Vector3.zero).AddComponent<AudioManager>();
		audioManager.objects = Placeholders.Sounds(SOUNDS);
		audioManager.clips = new List<AudioClip>();

		// SERVICES: achievements on (the trophy button shows); more games from the stand-in folder.
		SoapAmazonGameCircle gameCircle = Make("SoapAmazonGameCircle", "Untagged", Vector3.zero).AddComponent<SoapAmazonGameCircle>();
		gameCircle.useAnyGameAchivements = true;

		SoapMoreGames moreGames = Make("Soap More Games", "Untagged", Vector3.zero).AddComponent<SoapMoreGames>();
		moreGames.urlAmazon = MoreGamesUrl;
		moreGames.texCloseButton = Placeholders.Texture("CloseButton", 128, 128);
		// Below the more-games image, at the bottom middle of the screen (fractions, top left origin).
		moreGames.posCloseButton = new Vector2(0.5f, 0.935f);

		// UI
		foreach (string toolkit in TOOLKITS) Make(toolkit, toolkit, Vector3.zero).AddComponent<UIToolkit>();

		Make("Light", "Light", Vector3.zero).AddComponent<Light>();

		// ENVIRONMENT
		Make("Logo", "Logo", ZoomedIn(HomeEnvironment.LOGO_TO));
		GameObject temple = Make("Temple", "Temple", ZoomedIn(HomeEnvironment.TEMPLE_TO));
		Make("Sky", "Sky", ZoomedIn(HomeEnvironment.SKY_TO));

		Quad(Make("RockSpring", "RockSpring", ZoomedIn(HomeEnvironment.ROCK_SPRING_TO)), Placeholders.Material("Rock"));
		Quad(Make("RockSummer", "RockSummer", ZoomedIn(HomeEnvironment.ROCK_SUMMER_TO)), Placeholders.Material("Rock"));
		Quad(Make("RockFall", "RockFall", ZoomedIn(HomeEnvironment.ROCK_FALL_TO)), Placeholders.Material("Rock"));
		Quad(Make("RockWinter", "RockWinter", ZoomedIn(HomeEnvironment.ROCK_WINTER_TO)), Placeholders.Material("Rock"));

		// Summer needs no purchase; fall and winter show the gold lock until HomeEnvironment.UnlockBuy
		// gives them the normal one.
		Material normalLock = Placeholders.Material("LockNormal");
		Material goldLock = Placeholders.Material("LockGold");
		GameObject lockSummer = Make("LockSummer", "LockSummer", ZoomedIn(HomeEnvironment.LOCK_SUMMER_TO));
		GameObject lockFall = Make("LockFall", "LockFall", ZoomedIn(HomeEnvironment.LOCK_FALL_TO));
		GameObject lockWinter = Make("LockWinter", "LockWinter", ZoomedIn(HomeEnvironment.LOCK_WINTER_TO));
		Quad(lockSummer, normalLock).AddComponent<HomeLock>();
		Quad(lockFall, goldLock).AddComponent<HomeLock>();
		Quad(lockWinter, goldLock).AddComponent<HomeLock>();

		// Lock notices over their locks' resting places.
		Quad(Make("LockMessageSummer", "LockMessageSummer", HomeEnvironment.LOCK_SUMMER_TO + new Vector3(0, 0.3f, -0.1f)), Placeholders.Material("LockMessage"));
		Quad(Make("LockMessageFall", "LockMessageFall", HomeEnvironment.LOCK_FALL_TO + new Vector3(0, 0.3f, -0.1f)), Placeholders.Material("LockMessage"));
		Quad(Make("LockMessageWinter", "LockMessageWinter", HomeEnvironment.LOCK_WINTER_TO + new Vector3(0, 0.3f, -0.1f)), Placeholders.Material("LockMessage"));

		// Sparkles over the rocks' resting places; they are shown only after the zoom-out.
		SparkleContainer("SpringSparkles", HomeEnvironment.ROCK_SPRING_TO);
		SparkleContainer("SummerSparkles", HomeEnvironment.ROCK_SUMMER_TO);
		SparkleContainer("FallSparkles", HomeEnvironment.ROCK_FALL_TO);
		SparkleContainer("WinterSparkles", HomeEnvironment.ROCK_WINTER_TO);

		// The glow sits on the temple and moves with it.
		GameObject glow = Make("TempleGlow", "TempleGlow", temple.transform.position + new Vector3(0, 0, -0.01f));
		glow.transform.parent = temple.transform;
		Quad(glow, Placeholders.Material("TempleGlow")).AddComponent<TempleGlow>();

		// SPLASH: in front of the environment until the intro doors close over it.
		Material splash = Placeholders.Material("Splash");
		Quad(Make("Splash", "Splash", new Vector3(0, 0, 1)), splash);

		// SCENE
		SceneHome scene = Make("SceneHome", "Untagged", Vector3.zero).AddComponent<SceneHome>();
		scene.splashMaterials = new List<Material>();
		scene.splashMaterials.Add(splash);
		scene.normalLock = normalLock;
		scene.goldLock = goldLock;
	}

	static GameObject Make(string name, string tag, Vector3 position)
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.position = position;
		return go;
	}

	static Vector3 ZoomedIn(Vector3 to)
	{
		return new Vector3(to.x * ZOOM, to.y * ZOOM, to.z);
	}

	/// <summary>Gives the object a unit quad facing the camera, drawn with this material.</summary>
	static GameObject Quad(GameObject go, Material material)
	{
		go.AddComponent<MeshFilter>().mesh = MeshHelper.QuadXY(true);
		go.AddComponent<MeshRenderer>().material = material;
		return go;
	}

	/// <summary>A container with three Sparkles children.</summary>
	static void SparkleContainer(string tag, Vector3 position)
	{
		GameObject container = Make(tag, tag, position + new Vector3(0, 0, -0.1f));
		for (int i = 0; i < 3; i++)
		{
			GameObject sparkle = Make("Sparkle", "Untagged", container.transform.position + new Vector3(-0.2f + 0.2f * i, 0.1f * (i % 2), 0));
			sparkle.transform.parent = container.transform;
			sparkle.AddComponent<Sparkles>();
		}
	}
}

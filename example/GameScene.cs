// Builds "Scene Game" as the engine would load it from its scene file: the objects, paths, tags
// and fields that the game scene's scripts look up, with blank placeholder art and silent sounds.
// Components are added managers first and the scene script last, so each Start finds what it needs.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the game scene's object tree; Program registers Build as the loader for SceneGame.NAME.
/// Every object hangs from the "_scene" root except the camera, which stands alone.
/// </summary>
public static class GameScene
{
	/// <summary>Side order of Cube.sides, which the level data uses: front, right, back, left, top, bottom.</summary>
	static readonly Vector3[] SIDE_ROTATIONS = new Vector3[] {
		new Vector3(0, 180, 0),
		new Vector3(0, 90, 0),
		new Vector3(0, 0, 0),
		new Vector3(0, -90, 0),
		new Vector3(-90, 0, 0),
		new Vector3(90, 0, 0)
	};

	/// <summary>
	/// Each name becomes one sound template object, an AudioSource holding a silent clip of that
	/// name (see Placeholders.Sounds). Unlike HomeScene's list, this one is public.
	/// </summary>
	public static readonly string[] SOUNDS = new string[] {
		"DoorsClose_0", "DoorsOpen_0", "LevelFail_0", "LevelStart_0", "LiftPiece_0", "MenuClick_0", "MenuClick_1",
		"Move_0", "Put_0", "PuzzleComplete_0", "Remove_0", "Music_2"
	};

	public static void Build()
	{
		GameObject root = new GameObject("_scene");

		// Camera with the sprite manager
		GameObject cameraObject = new GameObject("Main Camera");
		cameraObject.tag = "MainCamera";
		// With orthographicSize 50 the view is 100 units tall, y from -50 to 50. The camera at z
		// -100 sits in front of the cube's nearest face (z -13) and the background (z 200).
		cameraObject.transform.position = new Vector3(0, 0, -100);
		Camera camera = cameraObject.AddComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = 50;
		SpriteManager sprites = cameraObject.AddComponent<SpriteManager>();
		sprites.camera = camera;
		// Sprite.Make picks a material by casting SpriteManager.SpriteMaterial to an index into
		// this array, so the order here must match that enum's order.
		sprites.materials = new Material[] { Placeholders.Material("Sprite Diffuse"), Placeholders.Material("Sprite Add"), Placeholders.Material("Sprite Multiply"), Placeholders.Material("Sprite PreMultiply") };
		sprites.textures = new List<Texture2D> {
			Placeholders.Texture("Door_Left_4g", 320, 960), Placeholders.Texture("Door_Right_4g", 320, 960),
			Placeholders.Texture("nav_home", 128, 128), Placeholders.Texture("Reset", 128, 128),
			Placeholders.Texture("item_tray_4g", 640, 160), Placeholders.Texture("BlackTexture", 32, 32)
		};

		// Managers
		GameObject managers = new GameObject("_managers");
		managers.transform.parent = root.transform;
		ReferenceManager references = managers.AddComponent<ReferenceManager>();
		// The quad is 0.5 units wide and 10 tall, centred on its own origin.
		GameObject partsLine = Placeholders.Quad("Parts Line", new Rect(-0.25f, -5f, 0.5f, 10f));
		references.objects = new List<GameObject> { partsLine };
		references.materials = new List<Material> { Placeholders.Material("CubeFace"), Placeholders.Material("Cube_Flash"), Placeholders.Material("MapFace") };
		references.fonts = new List<Font>();
		AudioManager audio = managers.AddComponent<AudioManager>();
		managers.AddComponent<AudioSource>();
		audio.objects = Placeholders.Sounds(SOUNDS);
		audio.clips = new List<AudioClip>();
		managers.AddComponent<UiFix>();
		managers.AddComponent<DialogManager>();

		// Cube: a child that turns, six sides 13 units out, each with one 26 x 26 face
		GameObject cubeObject = new GameObject("_cube");
		cubeObject.transform.parent = root.transform;
		Cube cube = cubeObject.AddComponent<Cube>();
		cube.cube = new GameObject("_turn");
		cube.cube.transform.parent = cubeObject.transform;
		for (int i = 0; i < 6; i++)
		{
			GameObject sideObject = new GameObject("Side " + i);
			sideObject.transform.parent = cube.cube.transform;
			sideObject.transform.localRotation = Quaternion.Euler(SIDE_ROTATIONS[i]);
			// The side is moved 13 units along its own facing direction, so the faces, 26 wide,
			// meet at the edges. For example, side 0 turned 180° about y lands at (0, 0, -13),
			// toward the camera. Side 4 turned -90° about x lands at (0, 13, 0), the top.
			sideObject.transform.localPosition = sideObject.transform.localRotation * new Vector3(0, 0, 13);
			CubeSide side = sideObject.AddComponent<CubeSide>();
			side.cube = cube;
			GameObject faceObject = Placeholders.Quad("Face", new Rect(-13, -13, 26, 26));
			faceObject.AddComponent<MeshCollider>();
			faceObject.transform.parent = sideObject.transform;
			faceObject.transform.localPosition = Vector3.zero;
			faceObject.transform.localRotation = Quaternion.identity;
			side.faces.Add(faceObject.AddComponent<CubeFace>());
			cube.sides.Add(side);
		}

		// Map cube in the top right corner
		GameObject mapObject = new GameObject("_map");
		mapObject.transform.parent = root.transform;
		// At a quarter scale each map face is 6.5 units wide. This puts the map near the top of
		// the 100-unit view, whose top edge is at y 50.
		mapObject.transform.localPosition = new Vector3(24, 38, 0);
		mapObject.transform.localScale = new Vector3(0.25f, 0.25f, 0.25f);
		MapCube map = mapObject.AddComponent<MapCube>();
		mapObject.AddComponent<AnimatorTransform>().local = true;
		map.cube = cube.cube;
		GameObject mapTurn = new GameObject("_cubeObject");
		mapTurn.transform.parent = mapObject.transform;
		mapTurn.transform.localPosition = Vector3.zero;
		mapTurn.transform.localScale = Vector3.one;
		for (int i = 0; i < 6; i++)
		{
			GameObject sideObject = new GameObject("Map Side " + i);
			sideObject.transform.parent = mapTurn.transform;
			sideObject.transform.localRotation = Quaternion.Euler(SIDE_ROTATIONS[i]);
			sideObject.transform.localPosition = sideObject.transform.localRotation * new Vector3(0, 0, 13);
			MapCubeSide side = sideObject.AddComponent<MapCubeSide>();
			side.cube = map;
			GameObject faceObject = Placeholders.Quad("Map Face", new Rect(-13, -13, 26, 26));
			faceObject.transform.parent = sideObject.transform;
			faceObject.transform.localPosition = Vector3.zero;
			faceObject.transform.localRotation = Quaternion.identity;
			side.faces.Add(faceObject.AddComponent<MapCubeFace>());
			map.sides.Add(side);
		}
		// The link is made only after all six map sides exist.
		cube.map = map;

		// Background far behind the cube
		GameObject environment = new GameObject("_environment");
		environment.transform.parent = root.transform;
		// The quad is flipped to face the camera's side. At z 200 it lies far behind the cube.
		GameObject backgroundObject = Placeholders.Quad("Background", new Rect(-60, -60, 120, 120), true);
		backgroundObject.transform.parent = environment.transform;
		backgroundObject.transform.localPosition = new Vector3(0, 0, 200);
		backgroundObject.AddComponent<MeshCollider>();
		Background background = backgroundObject.AddComponent<Background>();
		background.cube = cube;
		background.textures = new Texture2D[] { Placeholders.Texture("Spring", 64, 64), Placeholders.Texture("Summer", 64, 64), Placeholders.Texture("Autumn", 64, 64), Placeholders.Texture("Winter", 64, 64) };

		// Parts tray
		GameObject partsObject = new GameObject("_parts");
		partsObject.transform.parent = root.transform;
		partsObject.transform.localPosition = new Vector3(0, -42, 0);
		PartManager parts = partsObject.AddComponent<PartManager>();
		parts.materials = new Material[] { Placeholders.Material("Part Projection"), Placeholders.Material("Part Folding"), Placeholders.Material("Part Universal"), Placeholders.Material("Part None") };
		GameObject trayObject = Placeholders.Quad("PartTray", new Rect(-0.5f, -0.5f, 1, 1), true);
		trayObject.transform.parent = partsObject.transform;
		// A unit quad centred at 2 SPACING and scaled to 5 SPACING wide spans x from -0.5 to 4.5
		// SPACING. At z 5 it lies behind the parts object's origin plane. With the parent at y -42
		// and a height of 16, it covers y -50 to -34, the bottom edge of the view.
		trayObject.transform.localPosition = new Vector3(2 * PartManager.SPACING, 0, 5);
		trayObject.transform.localScale = new Vector3(5 * PartManager.SPACING, 16, 1);
		trayObject.AddComponent<MeshCollider>();
		parts.tray = trayObject.AddComponent<PartTray>();

		// Particles
		GameObject particles = new GameObject("Particles");
		particles.transform.parent = root.transform;
		particles.AddComponent<ParticleEmitter>();
		particles.AddComponent<MeshRenderer>();
		// One material per season, in the same Spring, Summer, Autumn, Winter order as the
		// background textures.
		particles.AddComponent<CubeParticles>().materials = new Material[] { Placeholders.Material("Particles Spring"), Placeholders.Material("Particles Summer"), Placeholders.Material("Particles Autumn"), Placeholders.Material("Particles Winter") };

		// The scene script last
		SceneGame scene = root.AddComponent<SceneGame>();
		// These fields are set right after the component is added, on the root.
		scene.camera = camera;
		scene.map = map;
		scene.particles = particles;
	}
}

/*
 * Plays the game scene end to end through the Play helper: each test loads a level or starts the
 * game, runs scripted taps, key presses, touch drags and waits, then checks the cube, tray, map
 * and dialogs on SceneGame.instance, the lines gathered in Play.Log and the saved progress. The
 * waits in each script let animations and dialogs finish before the next assertion reads the
 * scene.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Jobs of the game scene, through the example's scene and the driver's input.</summary>
public class GameTests
{
	/// <summary>
	/// Read through SceneGame.instance on each use, so after Play.Level loads another level the
	/// tests see that level's cube.
	/// </summary>
	static Cube cube
	{
		get { return SceneGame.instance.cube; }
	}

	[Fact]
	public void LevelStart_FillsTrayAndMap_AfterTheStartDialogOfALevelWithAMessage()
	{
		// Level 12 stops at dialogLevelStart with the tray empty; only the tap at 320 220 and a
		// second's wait close it and bring one part in.
		Play.Level(12);
		Assert.True(Play.Dialog("dialogLevelStart"));
		Assert.Empty(SceneGame.instance.parts.parts);
		Assert.Contains("sound: LevelStart_0", Play.Log);
		Play.Run("tap 320 220", "wait 1");
		Assert.False(DialogManager.isOpen);
		Assert.Single(SceneGame.instance.parts.parts);
		Assert.Equal(Player.level.colors[0, 0], SceneGame.instance.map.sides[0].faces[0].colorIndex);
	}

	[Fact]
	public void Flip_ByKeyAndBySwipe_TurnsTheCube45Degrees_ButNotOnACubeLockedLevel()
	{
		Play.Level(2);
		// RightArrow makes one flip to two flat faces; the 100-pixel drag to the left makes a
		// second, back to one face, so flipCount reads 2 and side 0 no longer faces back.
		Play.Run("key RightArrow", "wait 1");
		Assert.Equal(MatchMap.Layout.Face2Horizontal, cube.layout);
		Assert.Equal(2, cube.facesFlat.Count);
		Play.Run("down 300 700", "down 200 700", "up", "wait 1");
		Assert.Equal(MatchMap.Layout.Face1, cube.layout);
		Assert.True(Vector3.Dot(cube.sides[0].normal, Vector3.back) < 0.1f);
		Assert.Equal(2u, cube.flipCount);

		Play.Level(1);
		Play.Run("key RightArrow", "wait 1", "down 100 700", "down 200 700", "up", "wait 1");
		Assert.Equal(0u, cube.flipCount);
	}

	[Fact]
	public void Bank_TwoFingerTwist_TurnsTheCubeAboutTheViewAxis()
	{
		Play.Level(2);
		// Each down step carries two touch points whose midpoint stays at 320, 480 while the pair
		// turns from level toward upright, a twist about that point.
		Play.Run("down 200 480 440 480", "down 250 640 390 320", "down 280 700 360 260", "up", "wait 1");
		Assert.True(Vector3.Dot(cube.sides[0].normal, Vector3.back) > 0.99f);
		Assert.True(Vector3.Dot(cube.sides[4].normal, Vector3.up) < 0.1f);
	}

	[Fact]
	public void PlacePart_ColoursTheFace_AndDroppingElsewhereReturnsItToItsSlot()
	{
		Play.Level(4);
		Play.Drag(Play.Part(0), new Vector2(600, 700));
		Assert.Equal(2, SceneGame.instance.parts.parts.Count);
		Assert.Equal(Vector3.zero, cube.sides[0].faces[0].color);
		// The first drop on face 0 plays Put_0 and colours it RYB[0]; the other part dropped on
		// the same face leaves RYB[3].
		Play.Drag(Play.Part(0), Play.Face(0));
		Assert.Contains("sound: Put_0", Play.Log);
		Assert.Equal(Game.RYB[0], cube.sides[0].faces[0].color);
		Play.Drag(Play.Part(0), Play.Face(0));
		Assert.Equal(Game.RYB[3], cube.sides[0].faces[0].color);
	}

	[Fact]
	public void ScrollTray_DraggingAlongTheTray_MovesItWithinItsBounds()
	{
		Play.Start();
		Engine.Step();
		// Gives level 1 seven parts before its scene loads, so the tray is built from this list.
		LevelManager.CATALOG[1].parts = new LevelPart[] {
			new LevelPart(0, 0, Part.PartMaterial.Projection), new LevelPart(0, 1, Part.PartMaterial.Projection), new LevelPart(0, 2, Part.PartMaterial.Projection),
			new LevelPart(0, 0, Part.PartMaterial.Projection), new LevelPart(0, 1, Part.PartMaterial.Projection), new LevelPart(0, 2, Part.PartMaterial.Projection),
			new LevelPart(0, 0, Part.PartMaterial.Projection) };
		Player.levelIndex = 1;
		Application.LoadLevel(SceneGame.NAME);
		Engine.Wait(2);
		PartManager parts = SceneGame.instance.parts;
		float start = parts.transform.localPosition.x;
		// A 200-pixel drag left moves the tray only 15 to 40 units; a further 700 pixels moves it
		// on but short of seven SPACINGs, and 900 pixels back to the right stops exactly at the
		// start.
		Play.Run("down 400 60", "down 300 60", "down 200 60", "up", "wait 2");
		float scrolled = parts.transform.localPosition.x;
		Assert.InRange(start - scrolled, 15, 40);
		Play.Run("down 100 60", "down 100 60", "down 0 60", "down -300 60", "down -600 60", "up", "wait 3");
		float end = parts.transform.localPosition.x;
		Assert.True(end < scrolled && end > start - 7 * PartManager.SPACING);
		Play.Run("down 100 60", "down 400 60", "down 700 60", "down 1000 60", "up", "wait 3");
		Assert.Equal(start, parts.transform.localPosition.x, 2);
	}

	[Fact]
	public void LiftPart_HoldingItOnAFace_AndDroppingOutsideTheCube_PutsItBackInTheTray()
	{
		Play.Level(2);
		Play.Drag(Play.Part(0), Play.Face(0));
		Assert.Empty(SceneGame.instance.parts.parts);
		Play.Run("tap 320 220", "wait 1");
		Play.Drag(Play.Part(0), Play.Face(0));
		// Holding on the face for 0.8 s lifts the part and clears face 0; dragging it to y 60 and
		// releasing returns it to the tray and counts one removal.
		Play.Run("down 320 480", "wait 0.8");
		Assert.True(SceneGame.instance.parts.floatingActive);
		Assert.Equal(Vector3.zero, cube.sides[0].faces[0].color);
		Play.Run("down 320 300", "down 320 60", "up", "wait 1");
		Assert.Single(SceneGame.instance.parts.parts);
		Assert.Equal(1u, SceneGame.instance.parts.removeCount);

		// A part lifted and swiped away at once flips nothing, then or on later frames.
		Play.Level(3);
		Play.Drag(Play.Part(0), Play.Face(0));
		// The hold is only 0.35 s, yet LiftPiece_0 plays, so the part is already lifted when the
		// drag from y 480 to 250 starts.
		Play.Run("down 320 480", "wait 0.35", "down 320 300", "down 320 250", "up", "wait 1");
		Assert.Contains("sound: LiftPiece_0", Play.Log);
		Assert.Equal(0u, cube.flipCount);
	}

	[Fact]
	public void Win_SavesProgress_SpinsTheCube_OpensTheDialog_AndNextGoesOn()
	{
		Play.Level(1);
		float mapShown = SceneGame.instance.map.transform.localPosition.y;
		// One drop wins level 1: the map rises above the height read before, the cube turns,
		// progress index 1 records a win and the completion dialog opens two seconds later.
		Play.Drag(Play.Part(0), Play.Face(0));
		Assert.Contains("sound: PuzzleComplete_0", Play.Log);
		Assert.True(SceneGame.instance.map.transform.localPosition.y > mapShown);
		Assert.NotEqual(Quaternion.identity, cube.cube.transform.rotation);
		Assert.Equal(1, Player.Progress_GetFromIndex(1).wins);
		Assert.Contains("Achievement Saved", Play.Log);
		Play.Run("wait 2");
		Assert.True(Play.Dialog("dialogLevelComplete"));
		Play.Run("tap 320 220", "wait 3");
		Assert.Equal(2, Player.levelIndex);
		Assert.Single(SceneGame.instance.parts.parts);
	}

	[Fact]
	public void Win_OnTheLastLevel_OpensTheGameCompleteDialog()
	{
		Play.Level(47);
		SceneGame.instance.Level_Complete();
		Play.Run("wait 2");
		Assert.True(Play.Dialog("dialogGameComplete"));
	}

	[Fact]
	public void Fail_AnEmptyTrayWithoutAMatch_OpensTheFailDialog_AndRetryRestarts()
	{
		Play.Level(2);
		// Placing level 2's only part is a failure; the tap in dialogLevelFail restarts with the
		// part back in the tray and face 0 black.
		Play.Drag(Play.Part(0), Play.Face(0));
		Assert.Contains("sound: LevelFail_0", Play.Log);
		Assert.True(Play.Dialog("dialogLevelFail"));
		Play.Run("tap 320 220", "wait 1");
		Assert.False(DialogManager.isOpen);
		Assert.Single(SceneGame.instance.parts.parts);
		Assert.Equal(Vector3.zero, cube.sides[0].faces[0].color);
	}

	[Fact]
	public void Reset_TheResetButtonRestartsTheLevel()
	{
		Play.Level(4);
		Play.Drag(Play.Part(0), Play.Face(0));
		Play.Run("tap 36 925", "wait 1");
		Assert.Equal(2, SceneGame.instance.parts.parts.Count);
		Assert.Equal(Vector3.zero, cube.sides[0].faces[0].color);
	}

	[Fact]
	public void Pause_HaltsTheWorld_ResumeLevelsAndMenu()
	{
		Play.Level(2);
		// While dialogPause is open the arrow key flips nothing; the tap at 140 220 closes it, and
		// only the key press after that counts.
		Play.Run("tap 604 925", "wait 0.5");
		Assert.True(Play.Dialog("dialogPause"));
		Play.Run("key RightArrow", "wait 1");
		Assert.Equal(0u, cube.flipCount);
		Play.Run("tap 140 220", "wait 1");
		Assert.Equal(0u, cube.flipCount);
		Play.Run("key RightArrow", "wait 1");
		Assert.Equal(1u, cube.flipCount);

		// From the pause dialog the tap at 320 220 goes home and ends in the Level state; the tap
		// at 500 220 ends in Season.
		Play.Run("tap 604 925", "wait 0.5", "tap 320 220", "wait 3");
		Assert.Equal(SceneHome.NAME, Application.loadedLevelName);
		Play.Run("wait 4");
		Assert.Equal(HomeState.Level, SceneHome.instance.state);

		Play.Level(2);
		Play.Run("tap 604 925", "wait 0.5", "tap 500 220", "wait 6");
		Assert.Equal(HomeState.Season, SceneHome.instance.state);
	}

	[Fact]
	public void Triggers_FlipNTimes_AndRemoveNParts_WinTheirLevels()
	{
		Play.Level(0);
		// Level 0 is won by flips alone: three leave no PuzzleComplete_0 in the log and the fourth
		// adds it.
		Play.Run("tap 320 220", "wait 1", "key RightArrow", "wait 1", "key RightArrow", "wait 1", "key UpArrow", "wait 1");
		Assert.DoesNotContain("PuzzleComplete_0", Play.Log);
		Play.Run("key UpArrow", "wait 1");
		Assert.Contains("sound: PuzzleComplete_0", Play.Log);

		Play.Level(12);
		Play.Run("tap 320 220", "wait 1");
		Play.Drag(Play.Part(0), Play.Face(0));
		Assert.DoesNotContain("PuzzleComplete_0", Play.Log);
		Play.Run("down 320 480", "wait 0.8", "down 320 300", "down 320 60", "up", "wait 1");
		Assert.Contains("sound: PuzzleComplete_0", Play.Log);
	}

	[Fact]
	public void Progress_StartsWinsAndBestTimes_SurviveARestart_AndTheSaveFile()
	{
		// Play.Start returns the save folder that Play.Restart later starts from, and Save_File
		// writes level index 1's progress there.
		string folder = Play.Start();
		Player.levelIndex = 1;
		Application.LoadLevel(SceneGame.NAME);
		Engine.Wait(2);
		Play.Drag(Play.Part(0), Play.Face(0));
		float best = Player.Progress_GetFromIndex(1).bestTime;
		Player.Save_File();

		Play.Restart(folder);
		Play.Run("wait 1");
		PlayerProgress progress = Player.Progress_GetFromIndex(1);
		Assert.Equal(1, progress.starts);
		Assert.Equal(1, progress.wins);
		Assert.Equal(best, progress.bestTime, 3);
		Player.progress.Clear();
		Player.Load_File();
		Assert.Equal(1, Player.Progress_GetFromIndex(1).wins);
		Assert.True(File.Exists(Path.Combine(folder, "player.txt")));
	}

	[Fact]
	public void LevelDesigner_TogglesPicksAColourPaintsATappedFaceAndPrints()
	{
		Play.Start();
		Game.DEBUG = true;
		Player.levelIndex = 2;
		Application.LoadLevel(SceneGame.NAME);
		Engine.Wait(2);
		Play.Run("key A", "key Alpha3", "tap 320 480", "wait 0.5", "key Space", "wait 0.2");
		Assert.Equal(Game.RYB[2], cube.sides[0].faces[0].color);
		// Carriage returns are removed so the check holds whether the printed lines end in CRLF or
		// LF.
		Assert.Contains("{\n\t{2},", Play.Log.Replace("\r", ""));
		Assert.Contains("new byte[]{0}", Play.Log);
	}

	[Fact]
	public void Analytics_PagesAndEventsBecomeHitUrls_AndNoOutsideHostIsContacted()
	{
		System.Collections.Generic.List<WWW> hits = new System.Collections.Generic.List<WWW>();
		// Every WWW the engine makes is kept in hits; the hook is cleared in finally so a failing
		// load does not leave it set for later tests.
		Engine.onRequest = hits.Add;
		try
		{
			Play.Level(3);
			// An empty page goes out as the scene's name, which holds a space.
			GoogleAnalyticsHelper.Instance.LogPage("");
		}
		finally
		{
			Engine.onRequest = null;
		}
		// Level index 3 is reported as level04, and its slashes are escaped as %2f.
		Assert.Contains(hits, w => w.url.Contains("utmp=zen3_google%2fgame%2flevel04&") && w.url.StartsWith("http://www.google-analytics.com/__utm.gif?"));
		Assert.Contains(hits, w => w.url.Contains("&utmp=Scene+Game&"));
		Assert.Contains(hits, w => w.url.Contains("utme=5(zen3_google*level04*start)(0)"));
		Assert.All(hits, w => Assert.StartsWith("no network here", w.error));
	}
}

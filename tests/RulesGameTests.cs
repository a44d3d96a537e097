/*
 * Plays the game scene through Play, starting each test afresh with Play.Level or Play.Start. The
 * catalog test replays a scripted solution for each of the 48 levels and checks that the level's
 * progress records a win. Each script is split on spaces: "k" moves send arrow keys, "drag" moves
 * call Play.Drag with coordinates parsed in the invariant culture, and any other move holds a
 * point, then moves to y 60 and lets go. The other tests check which face layout the cube shows as
 * arrow keys turn it, how parts of two materials land on faces, and that a match with parts still
 * left in the tray fails.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

/// <summary>Rules the game scene rests on: the level catalog, face selection and the triggers.</summary>
public class RulesGameTests
{
	/// <summary>
	/// One way to win each level, in level order: k: arrow keys (Up, Down, Left, Right),
	/// drag:slot:x:y a tray part onto a screen point, lift:x:y a placed part held and dropped on the tray.
	/// </summary>
	static readonly string[] SOLUTIONS = new string[] {
		"k:RRRR",
		"drag:0:320:480",
		"k:R drag:0:408.2:480",
		"k:D drag:0:320:391.8 drag:0:320:568.2",
		"drag:0:320:480 drag:0:320:480",
		"k:R drag:0:231.8:480",
		"k:R drag:0:408.2:480",
		"k:LL drag:0:320:480 drag:0:320:480",
		"k:RD drag:0:293.5:461.3",
		"k:U drag:0:320:568.2 drag:0:320:568.2",
		"k:RRR drag:0:231.8:480 drag:0:408.2:480",
		"drag:0:320:480 drag:0:320:480 k:RRD drag:0:320:391.8",
		"drag:0:320:480 lift:320:480",
		"k:R drag:0:231.8:480 drag:0:231.8:480",
		"k:D drag:0:320:391.8 k:UUUU drag:0:320:568.2",
		"k:R drag:0:231.8:480 drag:0:408.2:480",
		"k:L drag:0:408.2:480 drag:0:231.8:480",
		"drag:0:320:480 drag:0:320:480 drag:0:320:480",
		"k:RU drag:0:293.5:498.7",
		"k:R drag:0:231.8:480 k:LLLL drag:0:408.2:480",
		"k:D drag:0:320:568.2 k:UU drag:0:320:391.8",
		"k:DDD drag:0:320:391.8 drag:0:320:391.8",
		"k:RD drag:0:231.8:417.6 drag:0:408.2:417.6 drag:0:320:568.2",
		"k:R drag:0:231.8:480 drag:0:231.8:480 drag:0:408.2:480",
		"k:RD drag:0:293.5:461.3 drag:0:408.2:417.6",
		"k:D drag:0:320:568.2 k:UL drag:0:231.8:480",
		"k:R drag:0:231.8:480 drag:0:231.8:480 drag:0:408.2:480",
		"drag:0:320:480 drag:0:320:480",
		"k:D drag:0:320:391.8 drag:0:320:391.8 drag:0:320:568.2",
		"k:LLL drag:0:408.2:480 drag:1:231.8:480 k:RRRR drag:0:408.2:480",
		"drag:1:320:480 k:LLU drag:0:320:568.2",
		"k:LD drag:0:346.5:461.3 k:DR drag:0:338.7:453.5",
		"k:RRR drag:0:231.8:480 k:LLLL drag:0:408.2:480 drag:0:408.2:480",
		"drag:0:320:480 drag:0:320:480",
		"k:D drag:0:320:391.8 drag:0:320:391.8 drag:0:320:568.2 k:DD drag:0:320:568.2",
		"k:R drag:0:231.8:480 drag:0:408.2:480 drag:0:231.8:480",
		"drag:0:320:480 k:RRR drag:0:231.8:480",
		"k:RU drag:0:293.5:498.7 k:UL drag:0:301.3:506.5 drag:0:408.2:480",
		"k:LLD drag:0:320:391.8 drag:0:320:568.2",
		"drag:0:320:480 drag:0:320:480",
		"k:U drag:0:320:568.2 drag:1:320:391.8 k:DRRR drag:0:231.8:480 drag:0:231.8:480",
		"k:RD drag:0:293.5:461.3 k:DL drag:0:301.3:453.5 k:ULU drag:0:346.5:498.7",
		"k:R drag:0:231.8:480 k:LLLL drag:0:408.2:480 k:D drag:0:320:568.2",
		"k:R drag:2:231.8:480 k:LD drag:0:320:568.2 k:UU drag:0:320:391.8",
		"k:LLL drag:0:408.2:480 drag:0:408.2:480 drag:0:231.8:480 k:RR drag:0:408.2:480",
		"k:RU drag:0:293.5:498.7 drag:0:231.8:542.4",
		"k:D drag:0:320:391.8 drag:1:320:391.8 k:URRU drag:0:320:568.2 drag:0:320:568.2",
		"k:RD drag:0:293.5:461.3 drag:1:231.8:417.6 k:UUUU drag:0:346.5:461.3 drag:0:408.2:417.6",
	};

	[Fact]
	public void Catalog_EveryLevelCanBeWonWithThePartsInItsTray()
	{
		// One script per catalog level, in index order; after each load the catalog must still
		// hold 48 levels.
		Assert.Equal(48, SOLUTIONS.Length);
		for (int level = 0; level < SOLUTIONS.Length; level++)
		{
			Play.Level(level);
			Assert.Equal(48, LevelManager.CATALOG.Count);
			// A level with a non-empty message gets a wait, a tap at (320, 220) and another wait
			// before its moves start.
			if (Player.level.message.Length > 0) Play.Run("wait 1", "tap 320 220", "wait 1");
			foreach (string move in SOLUTIONS[level].Split(' '))
			{
				string[] w = move.Split(':');
				if (w[0] == "k")
				{
					// U, D and L pick their arrow keys and any other letter means RightArrow; each
					// key is followed by 0.5 seconds of play.
					foreach (char key in w[1]) Play.Run("key " + (key == 'U' ? "UpArrow" : key == 'D' ? "DownArrow" : key == 'L' ? "LeftArrow" : "RightArrow"), "wait 0.5");
				}
				else if (w[0] == "drag") Play.Drag(Play.Part(int.Parse(w[1])), new Vector2(float.Parse(w[2], CultureInfo.InvariantCulture), float.Parse(w[3], CultureInfo.InvariantCulture)));
				else Play.Run("down " + w[1] + " " + w[2], "wait 0.8", "down " + w[1] + " 60", "up", "wait 0.5");
			}
			// Play.Level starts each level in a new data folder, so one solved run leaves exactly
			// one win.
			Assert.True(Player.Progress_GetFromIndex(level).wins == 1, "level " + level);
		}
	}

	[Fact]
	public void Layout_FollowsTheCubesPose_OneTwoOrThreeFaces()
	{
		Play.Level(2);
		Cube cube = SceneGame.instance.cube;
		// A single face faces the camera at first; one right turn shows two faces side by side,
		// and a down turn shows three faces in one of the four three-face layouts.
		Assert.Equal(MatchMap.Layout.Face1, cube.layout);
		Play.Run("key RightArrow", "wait 0.5");
		Assert.Equal(MatchMap.Layout.Face2Horizontal, cube.layout);
		Play.Run("key DownArrow", "wait 0.5");
		Assert.Equal(3, cube.facesFlat.Count);
		Assert.Contains(cube.layout, new[] { MatchMap.Layout.Face3Up, MatchMap.Layout.Face3Down, MatchMap.Layout.Face3Left, MatchMap.Layout.Face3Right });
		// Turning back, one more key gives two faces stacked vertically and the last one a single
		// face again.
		Play.Run("key UpArrow", "wait 0.5", "key LeftArrow", "wait 0.5", "key UpArrow", "wait 0.5");
		Assert.Equal(MatchMap.Layout.Face2Vertical, cube.layout);
		Play.Run("key DownArrow", "wait 0.5");
		Assert.Equal(MatchMap.Layout.Face1, cube.layout);
		// After the turns the cube's yaw ends on a whole degree.
		Vector3 euler = cube.cube.transform.eulerAngles;
		Assert.Equal(Mathf.Round(euler.y), euler.y);
	}

	[Fact]
	public void MaterialFilter_AFoldNeedsEmptyFaces_ATileMixesOnAColouredOne()
	{
		Play.Level(9);
		Play.Run("key UpArrow", "wait 0.5");
		// Part 1 dropped on face 0 colours it with RYB[1].
		Play.Drag(Play.Part(1), Play.Face(0));
		Assert.Equal(Game.RYB[1], SceneGame.instance.cube.sides[0].faces[0].color);
		// After part 0 is dragged onto that coloured face, one part is left in the tray and side 5
		// is still empty.
		Play.Drag(Play.Part(0), Play.Face(0));
		Assert.Single(SceneGame.instance.parts.parts);
		Assert.Equal(Vector3.zero, SceneGame.instance.cube.sides[5].faces[0].color);
	}

	[Fact]
	public void WinCheck_AMatchWithPartsLeftFails()
	{
		Play.Start();
		Engine.Step();
		// Level 1's catalog entry is changed after Play.Start and one engine step, and before the
		// game scene loads, so the level is built with two projection parts.
		LevelManager.CATALOG[1].parts = new LevelPart[] { new LevelPart(0, 0, Part.PartMaterial.Projection), new LevelPart(0, 0, Part.PartMaterial.Projection) };
		Player.levelIndex = 1;
		Application.LoadLevel(SceneGame.NAME);
		Play.Run("wait 2");
		// Placing one of the two parts makes the match, but with a part still in the tray the fail
		// dialog opens and no win is recorded.
		Play.Drag(Play.Part(0), Play.Face(0));
		Assert.True(Play.Dialog("dialogLevelFail"));
		Assert.Equal(0, Player.Progress_GetFromIndex(1).wins);
	}
}

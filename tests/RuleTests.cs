// Tests of the rules the jobs rest on: colours, curves, ranges, input edges and flushing, progress
// text and the level catalog's worlds.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Tests that read input or PlayerPrefs call LibraryTests.Fresh first and put back any static
	/// field they change, such as Player.progress, Player.levelIndex or Game.PATH_SAVEGAME; the
	/// catalog test needs neither.
	/// </summary>
	public class RuleTests
	{
		/// <summary>
		/// Forwards to LibraryTests.Near, so every comparison here uses the same check; Color and
		/// Vector3 arguments reach it through Unity's implicit conversions to Vector4.
		/// </summary>
		static void Near(Vector4 expected, Vector4 actual)
		{
			LibraryTests.Near(expected, actual);
		}

		#region Colours

		[Fact]
		public void MixedColoursNormaliseOntoTheirIndexAndConvertFromRYB()
		{
			// Red plus yellow, once normalised, is recognised as colour index 3.
			Vector3 orange = ColorHelper.Normalize(Game.RYB[0] + Game.RYB[1]);
			Assert.Equal(3, Game.Colors_IndexFromValue(orange));
			// Adding red to that orange gives the asserted (1, 0.5, 0), which is no table colour,
			// so the index lookup answers -1.
			Vector3 redOrange = ColorHelper.Normalize(orange + Game.RYB[0]);
			Near(new Vector3(1, 0.5f, 0), redOrange);
			Assert.Equal(-1, Game.Colors_IndexFromValue(redOrange));
			// A zero vector does not normalise to zero but to NaN components, so an empty colour
			// must not be passed to Normalize.
			Assert.True(float.IsNaN(ColorHelper.Normalize(Vector3.zero).x));

			// RYB (0, 0, 0) is white, and each table entry is checked against its RGB value.
			Near(Color.white, ColorHelper.RYBToRGB(0, 0, 0));
			Near(Color.red, ColorHelper.RYBToRGB(Game.RYB[0]));
			Near(new Color(1, 1, 0, 1), ColorHelper.RYBToRGB(Game.RYB[1]));
			Near(new Color(0.163f, 0.373f, 0.6f, 1), ColorHelper.RYBToRGB(Game.RYB[2]));
			Near(new Color(0.2f, 0.094f, 0, 1), ColorHelper.RYBToRGB(Game.RYB[6]));
			// Smoothstep, not linear, between the corners: a quarter of red gives 0.84375 green.
			Near(new Color(1, 0.84375f, 0.84375f, 1), ColorHelper.RYBToRGB(0.25f, 0, 0));

			// RGBA divides each 0 to 255 channel by 255, alpha included: 51 gives 0.2.
			Near(new Color(1, 0, 128 / 255f, 0.2f), ColorHelper.RGBA(255, 0, 128, 51));
			// Tint halves every channel, alpha too, and rounds down: 255 becomes 127 and 20
			// becomes 10.
			Near(new Color(127 / 255f, 0, 10 / 255f, 127 / 255f), ColorHelper.Tint(255, 0, 20, 255));
		}

		[Fact]
		public void ColourIndexesRoundTripAndUnknownsFallBack()
		{
			// Every index maps to a value that maps back to the same index.
			for (int i = 0; i < Game.RYB.Length; i++)
				Assert.Equal(i, Game.Colors_IndexFromValue(Game.Colors_ValueFromIndex(i)));
			// The empty colour has its own index, 7, while a value that is off by only 0.0001 in
			// one component matches nothing.
			Assert.Equal(7, Game.Colors_IndexFromValue(Vector3.zero));
			Assert.Equal(-1, Game.Colors_IndexFromValue(new Vector3(1, 0.0001f, 0)));
			// Indexes below or beyond the table give the zero vector instead of throwing.
			Assert.Equal(Vector3.zero, Game.Colors_ValueFromIndex(-1));
			Assert.Equal(Vector3.zero, Game.Colors_ValueFromIndex(Game.RYB.Length));
		}

		#endregion

		#region Curves and ranges

		[Fact]
		public void TweenCurvesEaseInAndSin180ReturnsToZero()
		{
			// Linear returns t unchanged and In squares it (0.5 gives 0.25, 0.3 gives 0.09);
			// Sin180 follows sin(pi t): 0 at 0, 1 at 0.5, about 0.70711 at 0.75 and 0 again at 1.
			Assert.Equal(0.3f, Tween.Lerp(Tween.Mode.Linear, 0.3f));
			Assert.Equal(0.25f, Tween.Lerp(Tween.Mode.In, 0.5f));
			Assert.Equal(0.09f, Tween.EaseIn(0.3f), 5);
			Assert.Equal(0f, Tween.Lerp(Tween.Mode.Sin180, 0f), 5);
			Assert.Equal(1f, Tween.Lerp(Tween.Mode.Sin180, 0.5f), 5);
			Assert.Equal(0.70711f, Tween.Lerp(Tween.Mode.Sin180, 0.75f), 4);
			Assert.Equal(0f, Tween.Lerp(Tween.Mode.Sin180, 1f), 5);
		}

		[Fact]
		public void RangeRatioAndLerpAreInverseAndUnclamped()
		{
			// A range may run downward: Ratio(2.5) on 10 to 0 is (2.5 - 10) / (0 - 10) = 0.75,
			// Ratio(15) is -0.5 and Lerp(1.5) is 10 + 1.5 * -10 = -5, so neither clamps to 0 to 1.
			Range down = new Range(10, 0);
			Assert.Equal(0.75f, down.Ratio(2.5f));
			Assert.Equal(-0.5f, down.Ratio(15));
			Assert.Equal(-5f, down.Lerp(1.5f));
			// On -2 to 6, zero lies 2 of 8 along, so its ratio is 0.25, and Ratio undoes Lerp even
			// past 1.
			Range span = new Range(-2, 6);
			Assert.Equal(0.25f, span.Ratio(0));
			Assert.Equal(1.3f, span.Ratio(span.Lerp(1.3f)), 5);
		}

		#endregion

		#region Input

		/// <summary>
		/// Builds a Button entity in the given scope and binds each of the given buttons to it.
		/// </summary>
		static InputEntity Button(string pName, InputEntity.Scope pScope, params InputButton[] pButtons)
		{
			InputEntity e = new InputEntity(InputEntity.Type.Button, pName, pScope);
			foreach (InputButton b in pButtons) e.Add(b);
			return e;
		}

		[Fact]
		public void MouseAndKeyButtonsGiveOneFrameEdgesAndTopLeftPositions()
		{
			LibraryTests.Fresh();
			UniversalInput.Init(new GameObject("cam").AddComponent<Camera>());
			InputEntity touch = Button("touch", InputEntity.Scope.Scene, new InputButton(MouseButton.Left));
			InputEntity keys = Button("keys", InputEntity.Scope.Scene, new InputButton(KeyCode.A), new InputButton(KeyCode.LeftArrow));

			// A press at (100, 900) reports (100, 60) and one at (120, 880) reports (120, 80): y
			// is flipped to a top-left origin, which fits a 960-pixel-high screen.
			Engine.Down(new Vector2(100, 900));
			touch.Update();
			Assert.True(touch.pressed && touch.down && !touch.released);
			Near((Vector3)new Vector2(100, 60), (Vector3)touch.eventPosition);
			Engine.Down(new Vector2(120, 880));
			touch.Update();
			Assert.True(touch.down && !touch.pressed);
			Near((Vector3)new Vector2(120, 80), (Vector3)touch.eventPosition);
			// On release the entity keeps the last position it saw.
			Engine.Up();
			touch.Update();
			Assert.True(touch.released && !touch.down);
			Near((Vector3)new Vector2(120, 80), (Vector3)touch.eventPosition);
			// A frame with no input clears released, so each edge lasts a single frame.
			Engine.Step();
			touch.Update();
			Assert.False(touch.released);

			// LeftArrow is the entity's second binding, and it alone is enough to press it.
			Engine.Key(KeyCode.LeftArrow);
			keys.Update();
			Assert.True(keys.pressed);
			// A key held on the next frames stays down, with no edge, until it is let go.
			Engine.Key(KeyCode.LeftArrow);
			keys.Update();
			Assert.True(keys.down && !keys.pressed && !keys.released);
			// A frame without the key gives the release edge.
			Engine.Step();
			keys.Update();
			Assert.True(keys.released && !keys.down);

			// An Analog1D entity refuses a key binding and leaves its button list empty.
			InputEntity analog = new InputEntity(InputEntity.Type.Analog1D, "analog");
			analog.Add(new InputButton(KeyCode.A));
			Assert.Empty(analog.buttons);
		}

		[Fact]
		public void TouchButtonIsDownOnlyWhileItIsTheHighestFinger()
		{
			LibraryTests.Fresh();
			UniversalInput.Init(new GameObject("cam").AddComponent<Camera>());
			TouchAmazonSafe.Init();
			InputEntity first = Button("first", InputEntity.Scope.Scene, new InputButton(TouchButton.A));
			InputEntity second = Button("second", InputEntity.Scope.Scene, new InputButton(TouchButton.B));

			// With one finger down, TouchButton.A takes it and B stays up.
			Engine.Down(new Vector2(10, 10));
			first.Update();
			second.Update();
			Assert.True(first.pressed);
			Assert.False(second.down);
			// When a second finger joins, A releases and B presses, and B's position is the new
			// finger's, with y flipped: 960 - 500 = 460.
			Engine.Down(new Vector2(10, 10), new Vector2(300, 500));
			first.Update();
			second.Update();
			Assert.True(first.released && second.pressed);
			Near((Vector3)new Vector2(300, 460), (Vector3)second.eventPosition);
			// After the fingers lift and a frame passes, B is no longer down.
			Engine.Up();
			second.Update();
			Engine.Step();
			second.Update();
			Assert.False(second.down);
		}

		[Fact]
		public void FlushingClearsEdgesAndTheSceneFlushKeepsGameEntities()
		{
			LibraryTests.Fresh();
			UniversalInput.Init(new GameObject("cam").AddComponent<Camera>());
			// The list is cleared so that UniversalInput.Update reaches only the three entities
			// added below.
			UniversalInput.entities.Clear();
			InputEntity game = Button("game", InputEntity.Scope.Game, new InputButton(MouseButton.Left));
			// Built without a scope, and the scene flush below drops it, so its default scope is
			// not Game.
			InputEntity scene = new InputEntity(InputEntity.Type.Button, "scene");
			scene.Add(new InputButton(MouseButton.Left));
			// An inactive entity is skipped: it stays up while the others press.
			InputEntity off = Button("off", InputEntity.Scope.Scene, new InputButton(MouseButton.Left));
			off.active = false;
			UniversalInput.InputEntity_Add(game);
			UniversalInput.InputEntity_Add(scene);
			UniversalInput.InputEntity_Add(off);

			Engine.Down(new Vector2(50, 50));
			UniversalInput.Update();
			Assert.True(game.pressed && scene.pressed);
			Assert.False(off.down);
			// FlushEvents while the button is still held clears all three flags and sets the
			// position to the float.MinValue sentinel.
			Engine.Down(new Vector2(50, 50));
			UniversalInput.Update();
			UniversalInput.FlushEvents();
			Assert.False(game.down || game.pressed || game.released);
			Assert.Equal(new Vector2(float.MinValue, float.MinValue), game.eventPosition);
			// Since the flush forgot the button was down, holding it on the next frame counts as a
			// new press.
			Engine.Down(new Vector2(50, 50));
			UniversalInput.Update();
			Assert.True(game.pressed);

			// InputEntity_Flush removes the Scene entities, inactive ones included, and leaves
			// only the Game one.
			UniversalInput.InputEntity_Flush();
			Assert.Equal(new List<InputEntity> { game }, UniversalInput.entities);
			// Releases the mouse and empties the list so that no later test starts with a held
			// button or leftover entities.
			Engine.Up();
			UniversalInput.entities.Clear();
		}

		#endregion

		#region Progress and levels

		[Fact]
		public void ProgressTextRoundTripsThroughPlayerPrefsKeepingTheBestTime()
		{
			LibraryTests.Fresh();
			// The invariant culture makes 30.5 save with a dot, as the expected string needs.
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			int level = Player.levelIndex;
			Player.progress = new List<PlayerProgress>();
			Player.Levels_Start(3);
			Player.time = 30.5f;
			// Levels_Win returns the time as the whole number 30 for 30.5.
			Assert.Equal(30, Player.Levels_Win());
			// A second, slower win counts as a start and a win but keeps 30.5 as the best time.
			Player.Levels_Start(3);
			Player.time = 40f;
			Player.Levels_Win();
			Player.Levels_Start(5);
			Player.Save();
			// Levels are joined by ':' and each is levelIndex|starts|wins|bestTime; level 5,
			// started but never won, stores -1 as its best time.
			Assert.Equal("3|2|2|30.5:5|1|0|-1", PlayerPrefs.GetString(Game.PLAYERPREFS_NAME));

			// Load builds a new list even when progress is null.
			Player.progress = null;
			Player.Load();
			Assert.Equal(2, Player.progress.Count);
			PlayerProgress p = Player.Progress_GetFromIndex(3);
			Assert.Equal(new object[] { 2, 2, 30.5f }, new object[] { p.starts, p.wins, p.bestTime });
			Assert.Equal(-1f, Player.Progress_GetFromIndex(5).bestTime);
			Player.progress = new List<PlayerProgress>();
			Player.levelIndex = level;
		}

		[Fact]
		public void ProgressChunksOfTheWrongShapeAreSkippedAndBadNumbersThrow()
		{
			LibraryTests.Fresh();
			// Right after LibraryTests.Fresh, Load gives an empty list rather than null.
			Player.Load();
			Assert.Empty(Player.progress);

			// Chunks with three fields, with none or with five are all skipped without parsing, so
			// "a|b|c|d|e" throws nothing; only the four-field chunk for level 7 is kept.
			PlayerPrefs.SetString(Game.PLAYERPREFS_NAME, "1|2|3::7|1|1|9.5:a|b|c|d|e:");
			Player.Load();
			Assert.Single(Player.progress);
			Assert.Equal(7, Player.progress[0].levelIndex);

			// A four-field chunk with a field that is not a number throws FormatException out of
			// Load.
			PlayerPrefs.SetString(Game.PLAYERPREFS_NAME, "1|x|0|2");
			Assert.Throws<FormatException>(() => Player.Load());

			// Points the save path at a file that does not exist; the finally block puts the old
			// path back even if an assertion fails.
			string path = Game.PATH_SAVEGAME;
			Game.PATH_SAVEGAME = Path.Combine(Path.GetTempPath(), "libtests_" + Guid.NewGuid() + ".txt");
			try
			{
				// Load_File on a missing file creates it and leaves progress empty.
				Player.Load_File();
				Assert.Empty(Player.progress);
				Assert.True(File.Exists(Game.PATH_SAVEGAME));
			}
			finally { Game.PATH_SAVEGAME = path; }
		}

		[Fact]
		public void LevelsShareAWorldFiveAtATimeAndResetClearsTheirTriggers()
		{
			// Worlds go by index / 5: 4 is in world 0, 10 and 14 are in world 2, and 15 is in
			// world 3.
			LevelManager.Init();
			Assert.Equal(0, LevelManager.CATALOG[4].worldIndex);
			Assert.Equal(2, LevelManager.CATALOG[10].worldIndex);
			Assert.Equal(2, LevelManager.CATALOG[14].worldIndex);
			Assert.Equal(3, LevelManager.CATALOG[15].worldIndex);

			// A minimal level: six sides with one face each and two triggers, both marked as fired
			// below.
			Level level = new Level("t", "", "", new LevelPart[0], new int[6, 1], new byte[6, 1], new LevelTrigger[] {
				new LevelTrigger(LevelTrigger.Type.Flip, LevelTrigger.Outcome.Win, 4, null),
				new LevelTrigger(LevelTrigger.Type.Remove, LevelTrigger.Outcome.Win, 1, null) }, Level.Season.Spring, false, false, false);
			foreach (LevelTrigger t in level.triggers) t.triggered = true;
			// Reset clears the triggered flag on every trigger, so a replayed level can fire them
			// again.
			level.Reset();
			Assert.All(level.triggers, t => Assert.False(t.triggered));
		}

		#endregion
	}
}

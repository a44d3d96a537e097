using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's levels: 48 of them, 12 a season in order (0 to 11 Spring, 12 to 23 Summer, 24 to 35
/// Autumn, 36 to 47 Winter). Colours and presets have one face a side, in the cube's side order:
/// 0 front, 1 right, 2 back, 3 left, 4 top, 5 bottom. A preset of 1 locks the face with the colour
/// the map wants, so it is never painted. The comment above each level says how it is won, step by
/// step from the start pose; flips are named after their inputs (Flip Right is the right arrow), and
/// "at the centre" means a tile dropped near the corner where three faces meet.
/// </summary>
public class LevelManager
{
	public static List< Level > CATALOG = new List< Level >();

	// parts (PartDefinition.CATALOG)

	private const int TILE = 0;
	private const int FOLD = 1;

	// colours (Game.RYB); NONE leaves the face empty

	private const int NONE = -1;
	private const int RED = 0;
	private const int YELLOW = 1;
	private const int BLUE = 2;
	private const int ORANGE = 3;
	private const int PURPLE = 4;
	private const int GREEN = 5;
	private const int WHITE = 6;

	/// <summary>
	/// Builds the catalog again from the start, so calling it twice never lists a level twice.
	/// </summary>
	public static void Init()
	{
		CATALOG.Clear();

		#region Spring

		// 0: flip the cube 4 times, any way (flip trigger)
		CATALOG.Add( new Level( "Turn Around", "Swipe the cube, or press the arrow keys, to flip it. Flip it four times.", "",
			new LevelPart[] { },
			new int[,] { { NONE }, { NONE }, { NONE }, { NONE }, { NONE }, { NONE } },
			new byte[,] { { 0 }, { 0 }, { 0 }, { 0 }, { 0 }, { 0 } },
			new LevelTrigger[] { new LevelTrigger( LevelTrigger.Type.Flip, LevelTrigger.Outcome.Win, 4, null ) },
			Level.Season.Spring, false, false, false ) );

		// 1: Tile red on front (cube locked)
		CATALOG.Add( new Level( "First Piece", "", "",
			new LevelPart[] { new LevelPart( TILE, RED, Part.PartMaterial.Projection ) },
			new int[,] { { RED }, { NONE }, { NONE }, { NONE }, { NONE }, { NONE } },
			new byte[,] { { 0 }, { 0 }, { 0 }, { 0 }, { 0 }, { 0 } },
			new LevelTrigger[] { new LevelTrigger( LevelTrigger.Type.Win, LevelTrigger.Outcome.Win, null, null ) },
			Level.Season.Spring, true, false, false ) );

		// 2: Flip Right; Tile yellow on right
		CATALOG.Add( new Level( "Other Side", "", "",
			new LevelPart[] { new LevelPart( TILE, YELLOW, Part.PartMaterial.Projection ) },
			new int[,] { { NONE }, { YELLOW }, { NONE }, { NONE }, { NONE }, { NONE } },
			new byte[,] { { 0 }, { 0 }, { 0 }, { 0 }, { 0 }, { 0 } },
			new LevelTrigger[] { new LevelTrigger( LevelTrigger.Type.Win, LevelTrigger.Outcome.Win, null, null ) },
			Level.Season.Spring, false, false, false ) );

		// 3: Flip Down; Tile red on front; Tile blue on top
		CATALOG.Add( new Level( "Two Colours", "", "",
			new LevelPart[] { new LevelPart( TILE, RED, Part.PartMaterial.Projection ), new LevelPart( TILE, BLUE, Part.PartMaterial.Projection ) },
			new int[,] { { RED }, { NONE }, { NONE }, { NONE }, { BLUE }, { NONE } },
			new byte[,] { { 0 }, { 0 }, { 0 }, { 0 }, { 0 }, { 0 } },
			new LevelTrigger[] { new LevelTrigger( LevelTrigger.Type.Win, LevelTrigger.Outcome.Win, null, null ) },
			Level.Season.Spring, false, false, false ) );

		// 4: Tile red on front; Tile yellow on front (cube locked)
		CATALOG.Add( new Level( "Orange", "", "",
			new LevelPart[] { new LevelPart( TILE, RED, Part.PartMaterial.Projection ), new LevelPart( TILE, YELLOW, Part.PartMaterial.Projection ) },
			new int[,] { { ORANGE }, { NONE }, { NONE }, { NONE }, { NONE }, { NONE } },
			new byte[,] { { 0 }, { 0 }, { 0 }, { 0 }, { 0 }, { 0 } },
			new LevelTrigger[] { new LevelTrigger( LevelTrigger.Type.Win, LevelTrigger.Outcome.Win, null, null ) },
			Level.Season.Spring, true, false, false ) );

		// 5: Flip Right; Fold green on front+right
		CATALOG.Add( new Level( "Folded", "", "",
			new LevelPart[] { new LevelPart( FOLD, GREEN, Part.PartMaterial.Folding ) },
			new int[,] { { GREEN }, { GREEN }, { NONE }, { NONE }, { NONE }, { NONE } },
			new byte[,] { { 0 }, { 0 }, { 0 }, { 0 }, { 0 }, { 0 } },
			new LevelTrigger[] { new LevelTrigger( LevelTrigger.Type.Win, LevelTrigger.Outcome.Win, null, null ) },
			Level.Season.Spring, false, false, false ) );

		// 6: Flip Right; Tile red on right (front locked blue)
		CATALOG.Add( new Level( "Held Fast", "", "",
			new LevelPart[] { new LevelPart( TILE, RED, Part.PartMaterial.Projection ) },
			new int[,] { { BLUE }, { RED }, { NONE }, { NONE }, { NONE }, { NONE } },
			new byte[,] { { 1 }, { 0 }, { 0 }, { 0 }, { 0 }, { 0 } },
			new LevelTrigger[] { new LevelTrigger( LevelTrigger.Type.Win, LevelTrigger.Outcome.Win, null, null ) },
			Level.Season.Spring, false, false, false ) );

		// 7: Flip Left twice; Tile red on left; Tile blue on left
		CATALOG.Add( new Level( "Purple Patch", "", "",
			new LevelPart[] { new LevelPart( TILE, RED, Part.PartMaterial.Projection ), new LevelPart( TILE, BLUE, Part.PartMaterial.Projection ) },
			new int[,] { { NONE }, { NONE }, { NONE }, { PURPLE }, { NONE }, { NONE } },
			new byte[,] { { 0 }, { 0 }, { 0 }, { 0 }, { 0 }, { 0 } },
			new LevelTrigger[] { new LevelTrigger( LevelTrigger.Type.Win, LevelTrigger.Outcome.Win, null, null ) },
			Level.Season.Spring, false, false, false ) );

		// 8: Flip Right, Flip Down; Tile yellow at the centre (front, right, top)
		CATALOG.Add( new Level( "Three Faces", "", "",
			new LevelPart[] { new LevelPart( TILE, YELLOW, Part.PartMaterial.Projection ) },
			new int[,] { { YELLOW }, { YELLOW }, { NONE }, { NONE }, { YELLOW }, { NONE } },
			new byte[,] { { 0 }, { 0 }, { 0 }, { 0 }, { 0 }, { 0 } },
			new LevelTrigger[] { new LevelTrigger( LevelTrigger.Type.Win, LevelTrigger.Outcome.Win, null, null ) },
			Level.Season.Spring, false, false, false ) );

		// 9: Flip Up; Fold red on front+bottom; Tile yellow on front
		CATALOG.Add( new Level( "Fold and Tile", "", "",
			new LevelPart[] { new LevelPart( FOLD, RED, Part.PartMaterial.Folding ), new LevelPart( TILE, YELLOW, Part.PartMaterial.Projection ) },
			new int[,] { { ORANGE }, { NONE }, { NONE }, { NONE }, { NONE }, { RED } },
			new byte[,] { { 0 }, { 0 }, { 0 }, { 0 }, { 0 }, { 0 } },
			new LevelTrigger[] { new LevelTrigger( LevelTrigger.Type.Win, LevelTrigger.Outcome.Win, null, null ) },
			Level.Season.Spring, false, false, false ) );

		// 10: Flip Right 3 times; Tile red on right; Tile blue on back
		CATALOG.Add( new Level( "Round the Back", "", "",
			new LevelPart[] { new LevelPart( TILE, RED, Part.PartMaterial.Projection ), new LevelPart( TILE, BLUE, Part.PartMaterial.Projection ) },
			new int[,] { { NONE }, { RED }, { BLUE }, { NONE }, { NONE }, { NONE } },
			new byte[,] { { 0 }, { 0 }, { 0 }, { 0 }, { 0 }, { 0 } },
			new LevelTrigger[] { new LevelTrigger( LevelTrigger.Type.Win, LevelTrigger.Outcome.Win, null, null ) },
			Level.Season.Spring, false, false, false ) );

		// 11: Tile red on front; Tile yellow on front; Flip Right twice, Flip Down; Fold blue on right+top
		CATALOG.Add( new Level( "Spring Bloom", "", "",
			new LevelPart[] { new LevelPart( TILE, RED, Part.PartMaterial.Projection ), new LevelPart( TILE, YELLOW, Part.PartMaterial.Projection ), new LevelPart( FOLD, BLUE, Part.PartMaterial.Folding ) },
			new int[,] { { ORANGE }, { BLUE }, { NONE }, { NONE }, { BLUE }, { NONE } },
			new byte[,] { { 0 }, { 0 }, { 0 }, { 0 }, { 0 }, { 0 } },
			new LevelTrigger[] { new LevelTrigger( LevelTrigger.Type.Win, LevelTrigger.Outcome.Win, null, null ) },
			Level.Season.Spring, false, false, false ) );

		#endregion

		#region Summer

		// 12: Tile red on front; hold it to lift it and drop it on the tray (remove trigger)
		CATALOG.Add( new Level( "Take It Off", "Drag the piece onto the cube. Then hold your finger on it until it lifts, and drop it back on the tray.", "",
			new LevelPart[] { new LevelPart( TILE, RED, Part.PartMaterial.Projection ) },
			new int[,] { { NONE }, { NONE }, { NONE }, { NONE }, { NONE }, { NONE } },
			new byte[,] { { 0 }, { 0 }, { 0 }, { 0 }, { 0 }, { 0 } },
			new LevelTrigger[] { new LevelTrigger( LevelTrigger.Type.Remove, LevelTrigger.Outcome.Win, 1, null ) },
			Level.Season.Summer, false, false, false ) );

		// 13: Flip Right; Fold yellow on front+right; Tile red on front
		CATALOG.Add( new Level( "Orange Grove", "", "",
			new LevelPart[] { new LevelPart( FOLD, YELLOW, Part.PartMaterial.Folding ), new LevelPart( TILE, RED, Part.PartMaterial.Projection ) },
			new int[,] { { ORANGE }, { YELLOW }, { NONE }, { NONE }, { NONE }, { NONE } },
			new byte[,] { { 0 }, { 0 }, { 0 }, { 0 }, { 0 }, { 0 } },
			new LevelTrigger[] { new LevelTrigger( LevelTrigger.Type.Win, LevelTrigger.Outcome.Win, null, null ) },
			Level.Season.Summer, false, false, false ) );

		// 14: Flip Down; Fold red on front+top; Flip Up 4 times; Fold blue on back+bottom
		CATALOG.Add( new Level( "Twin Folds", "", "",
			new LevelPart[] { new LevelPart( FOLD, RED, Part.PartMaterial.Folding ), new LevelPart( FOLD, BLUE, Part.PartMaterial.Folding ) },
			new int[,] { { RED }, { NONE }, { BLUE }, { NONE }, { RED }, { BLUE } },
			new byte[,] { { 0 }, { 0 }, { 0 }, { 0 }, { 0 }, { 0 } },
			new LevelTrigger[] { new LevelTrigger( LevelTrigger.Type.Win, LevelTrigger.Outcome.Win, null, null ) },
			Level.Season.Summer, false, false, false ) );

		// 15: Flip Right; Tile blue on front; Tile red on right (top locked yellow)
		CATALOG.Add( new Level( "Top Lock", "", "",
			new LevelPart[] { new LevelPart( TILE, BLUE, Part.PartMaterial.Projection ), new LevelPart( TILE, RED, Part.PartMaterial.Projection ) },
			new int[,] { { BLUE }, { RED }, { NONE }, { NONE }, { YELLOW }, { NONE } },
			new byte[,] { { 0 }, { 0 }, { 0 }, { 0 }, { 1 }, { 0 } },
			new LevelTrigger[] { new LevelTrigger( LevelTrigger.Type.Win, LevelTrigger.Outcome.Win, null, null ) },
			Level.Season.Summer, false, false, false ) );

		// 16: Flip Left; Fold blue on front+left; Tile yellow on left
		CATALOG.Add( new Level( "Green Fold", "", "",
			new LevelPart[] { new LevelPart( FOLD, BLUE, Part.PartMaterial.Folding ), new LevelPart( TILE, YELLOW, Part.PartMaterial.Projection ) },
			new int[,] { { BLUE }, { NONE }, { NONE }, { GREEN }, { NONE }, { NONE } },
			new byte[,] { { 0 }, { 0 }, { 0 }, { 0 }, { 0 }, { 0 } },
			new LevelTrigger[] { new LevelTrigger( LevelTrigger.Type.Win, LevelTrigger.Outcome.Win, null, null ) },
			Level.Season.Summer, false, false, false ) );

		// 17: Tile red on front; Tile yellow on front; Tile blue on front (cube locked)
		CATALOG.Add( new Level( "All Three", "", "",
			new LevelPart[] { new LevelPart( TILE, RED, Part.PartMaterial.Projection ), new LevelPart( TILE, YELLOW, Part.PartMaterial.Projection ), new LevelPart( TILE, BLUE, Part.PartMaterial.Projection ) },
			new int[,] { { WHITE }, { NONE }, { NONE }, { NONE }, { NONE }, { NONE } },
			new byte[,] { { 0 }, { 0 }, { 0 }, { 0 }, { 0 }, { 0 } },
			new LevelTrigger[] { new LevelTrigger( LevelTrigger.Type.Win, LevelTrigger.Outcome.Win, null, null ) },
			Level.Season.Summer, true, false, false ) );

		// 18: Flip Right, Flip Up; Tile orange at the centre (front, right, bottom)
		CATALOG.Add( new Level( "Orange Corner", "", "",
			new LevelPart[] { new LevelPart( TILE, ORANGE, Part.PartMaterial.Projection ) },
			new int[,] { { ORANGE }, { ORANGE }, { NONE }, { NONE }, { NONE }, { ORANGE } },
			new byte[,] { { 0 }, { 0 }, { 0 }, { 0 }, { 0 }, { 0 } },
			new LevelTrigger[] { new LevelTrigger( LevelTrigger.Type.Win, LevelTrigger.Outcome.Win, null, null ) },
			Level.Season.Summer, false, false, false ) );

		// 19: Flip Right; Fold red on front+right; Flip Left 4 times; Fold blue on back+left
		CATALOG.Add( new Level( "Two by Two", "", "",
			new LevelPart[] { new LevelPart( FOLD, RED, Part.PartMaterial.Folding ), new LevelPart( FOLD, BLUE, Part.PartMaterial.Folding ) },
			new int[,] { { RED }, { RED }, { BLUE }, { BLUE }, { NONE }, { NONE } },
			new byte[,] { { 0 }, { 0 }, { 0 }, { 0 }, { 0 }, { 0 } },
			new LevelTrigger[] { new LevelTrigger( LevelTrigger.Type.Win, LevelTrigger.Outcome.Win, null, null ) },
			Level.Season.Summer, false, false, false ) );

		// 20: Flip Down; Tile red on top; Flip Up twice; Tile blue on bottom (front locked purple)
		CATALOG.Add( new Level( "Blush", "", "",
			new LevelPart[] { new LevelPart( TILE, RED, Part.PartMaterial.Projection ), new LevelPart( TILE, BLUE, Part.PartMaterial.Projection ) },
			new int[,] { { PURPLE }, { NONE }, { NONE }, { NONE }, { RED }, { BLUE } },
			new byte[,] { { 1 }, { 0 }, { 0 }, { 0 }, { 0 }, { 0 } },
			new LevelTrigger[] { new LevelTrigger( LevelTrigger.Type.Win, LevelTrigger.Outcome.Win, null, null ) },
			Level.Season.Summer, false, false, false ) );

		// 21: Flip Down 3 times; Fold yellow on back+top; Tile red on top
		CATALOG.Add( new Level( "Mixed Fold", "", "",
			new LevelPart[] { new LevelPart( FOLD, YELLOW, Part.PartMaterial.Folding ), new LevelPart( TILE, RED, Part.PartMaterial.Projection ) },
			new int[,] { { NONE }, { NONE }, { YELLOW }, { NONE }, { ORANGE }, { NONE } },
			new byte[,] { { 0 }, { 0 }, { 0 }, { 0 }, { 0 }, { 0 } },
			new LevelTrigger[] { new LevelTrigger( LevelTrigger.Type.Win, LevelTrigger.Outcome.Win, null, null ) },
			Level.Season.Summer, false, false, false ) );

		// 22: Flip Right, Flip Down; Tile red on front; Tile yellow (folding) on right; Tile blue on top
		CATALOG.Add( new Level( "Three Ways", "", "",
			new LevelPart[] { new LevelPart( TILE, RED, Part.PartMaterial.Projection ), new LevelPart( TILE, YELLOW, Part.PartMaterial.Folding ), new LevelPart( TILE, BLUE, Part.PartMaterial.Projection ) },
			new int[,] { { RED }, { YELLOW }, { NONE }, { NONE }, { BLUE }, { NONE } },
			new byte[,] { { 0 }, { 0 }, { 0 }, { 0 }, { 0 }, { 0 } },
			new LevelTrigger[] { new LevelTrigger( LevelTrigger.Type.Win, LevelTrigger.Outcome.Win, null, null ) },
			Level.Season.Summer, false, false, false ) );

		// 23: Flip Right; Fold yellow on front+right; Tile red on front; Tile blue on right
		CATALOG.Add( new Level( "Summer's End", "", "",
			new LevelPart[] { new LevelPart( FOLD, YELLOW, Part.PartMaterial.Folding ), new LevelPart( TILE, RED, Part.PartMaterial.Projection ), new LevelPart( TILE, BLUE, Part.PartMaterial.Projection ) },
			new int[,] { { ORANGE }, { GREEN }, { NONE }, { NONE }, { NONE }, { NONE } },
			new byte[,] { { 0 }, { 0 }, { 0 }, { 0 }, { 0 }, { 0 } },
			new LevelTrigger[] { new LevelTrigger( LevelTrigger.Type.Win, LevelTrigger.Outcome.Win, null, null ) },
			Level.Season.Summer, false, false, false ) );

		#endregion

		#region Autumn

		// 24: Flip Right, Flip Down; Tile red at the centre (front, right, top); Tile yellow on right
		CATALOG.Add( new Level( "Falling Leaves", "Tilt the cube so that three faces show, and drop a tile on the corner where they meet to colour all three.", "",
			new LevelPart[] { new LevelPart( TILE, RED, Part.PartMaterial.Projection ), new LevelPart( TILE, YELLOW, Part.PartMaterial.Projection ) },
			new int[,] { { RED }, { ORANGE }, { NONE }, { NONE }, { RED }, { NONE } },
			new byte[,] { { 0 }, { 0 }, { 0 }, { 0 }, { 0 }, { 0 } },
			new LevelTrigger[] { new LevelTrigger( LevelTrigger.Type.Win, LevelTrigger.Outcome.Win, null, null ) },
			Level.Season.Autumn, false, false, false ) );

		// 25: Flip Down; Tile blue on top; Flip Up, Flip Left; Tile blue on left (front locked green, right locked green)
		CATALOG.Add( new Level( "Green Pair", "", "",
			new LevelPart[] { new LevelPart( TILE, BLUE, Part.PartMaterial.Projection ), new LevelPart( TILE, BLUE, Part.PartMaterial.Projection ) },
			new int[,] { { GREEN }, { GREEN }, { NONE }, { BLUE }, { BLUE }, { NONE } },
			new byte[,] { { 1 }, { 1 }, { 0 }, { 0 }, { 0 }, { 0 } },
			new LevelTrigger[] { new LevelTrigger( LevelTrigger.Type.Win, LevelTrigger.Outcome.Win, null, null ) },
			Level.Season.Autumn, false, false, false ) );

		// 26: Flip Right; Fold red on front+right; Tile yellow on front; Tile yellow on right
		CATALOG.Add( new Level( "Russet", "", "",
			new LevelPart[] { new LevelPart( FOLD, RED, Part.PartMaterial.Folding ), new LevelPart( TILE, YELLOW, Part.PartMaterial.Projection ), new LevelPart( TILE, YELLOW, Part.PartMaterial.Projection ) },
			new int[,] { { ORANGE }, { ORANGE }, { NONE }, { NONE }, { NONE }, { NONE } },
			new byte[,] { { 0 }, { 0 }, { 0 }, { 0 }, { 0 }, { 0 } },
			new LevelTrigger[] { new LevelTrigger( LevelTrigger.Type.Win, LevelTrigger.Outcome.Win, null, null ) },
			Level.Season.Autumn, false, false, false ) );

		// 27: Tile purple on front; Tile yellow on front (cube locked)
		CATALOG.Add( new Level( "White Out", "", "",
			new LevelPart[] { new LevelPart( TILE, PURPLE, Part.PartMaterial.Projection ), new LevelPart( TILE, YELLOW, Part.PartMaterial.Projection ) },
			new int[,] { { WHITE }, { NONE }, { NONE }, { NONE }, { NONE }, { NONE } },
			new byte[,] { { 0 }, { 0 }, { 0 }, { 0 }, { 0 }, { 0 } },
			new LevelTrigger[] { new LevelTrigger( LevelTrigger.Type.Win, LevelTrigger.Outcome.Win, null, null ) },
			Level.Season.Autumn, true, false, false ) );

		// 28: Flip Down; Fold blue on front+top; Tile red on front; Tile red on top
		CATALOG.Add( new Level( "Deep Purple", "", "",
			new LevelPart[] { new LevelPart( FOLD, BLUE, Part.PartMaterial.Folding ), new LevelPart( TILE, RED, Part.PartMaterial.Projection ), new LevelPart( TILE, RED, Part.PartMaterial.Projection ) },
			new int[,] { { PURPLE }, { NONE }, { NONE }, { NONE }, { PURPLE }, { NONE } },
			new byte[,] { { 0 }, { 0 }, { 0 }, { 0 }, { 0 }, { 0 } },
			new LevelTrigger[] { new LevelTrigger( LevelTrigger.Type.Win, LevelTrigger.Outcome.Win, null, null ) },
			Level.Season.Autumn, false, false, false ) );

		// 29: Flip Left 3 times; Tile green on left; Tile purple on back; Flip Right 4 times; Tile orange on right
		CATALOG.Add( new Level( "Harvest", "", "",
			new LevelPart[] { new LevelPart( TILE, GREEN, Part.PartMaterial.Projection ), new LevelPart( TILE, ORANGE, Part.PartMaterial.Projection ), new LevelPart( TILE, PURPLE, Part.PartMaterial.Projection ) },
			new int[,] { { NONE }, { ORANGE }, { PURPLE }, { GREEN }, { NONE }, { NONE } },
			new byte[,] { { 0 }, { 0 }, { 0 }, { 0 }, { 0 }, { 0 } },
			new LevelTrigger[] { new LevelTrigger( LevelTrigger.Type.Win, LevelTrigger.Outcome.Win, null, null ) },
			Level.Season.Autumn, false, false, false ) );

		// 30: Tile blue on front; Flip Left twice, Flip Up; Fold yellow on left+bottom (back locked red)
		CATALOG.Add( new Level( "Hidden Lock", "", "",
			new LevelPart[] { new LevelPart( FOLD, YELLOW, Part.PartMaterial.Folding ), new LevelPart( TILE, BLUE, Part.PartMaterial.Projection ) },
			new int[,] { { BLUE }, { NONE }, { RED }, { YELLOW }, { NONE }, { YELLOW } },
			new byte[,] { { 0 }, { 0 }, { 1 }, { 0 }, { 0 }, { 0 } },
			new LevelTrigger[] { new LevelTrigger( LevelTrigger.Type.Win, LevelTrigger.Outcome.Win, null, null ) },
			Level.Season.Autumn, false, false, false ) );

		// 31: Flip Left, Flip Down; Tile yellow at the centre (front, left, top); Flip Down, Flip Right; Tile blue at the centre (front, right, top)
		CATALOG.Add( new Level( "Corners", "", "",
			new LevelPart[] { new LevelPart( TILE, YELLOW, Part.PartMaterial.Projection ), new LevelPart( TILE, BLUE, Part.PartMaterial.Projection ) },
			new int[,] { { GREEN }, { BLUE }, { NONE }, { YELLOW }, { GREEN }, { NONE } },
			new byte[,] { { 0 }, { 0 }, { 0 }, { 0 }, { 0 }, { 0 } },
			new LevelTrigger[] { new LevelTrigger( LevelTrigger.Type.Win, LevelTrigger.Outcome.Win, null, null ) },
			Level.Season.Autumn, false, false, false ) );

		// 32: Flip Right 3 times; Fold red on right+back; Flip Left 4 times; Fold yellow on front+left; Tile blue on front
		CATALOG.Add( new Level( "Autumn Fold", "", "",
			new LevelPart[] { new LevelPart( FOLD, RED, Part.PartMaterial.Folding ), new LevelPart( FOLD, YELLOW, Part.PartMaterial.Folding ), new LevelPart( TILE, BLUE, Part.PartMaterial.Projection ) },
			new int[,] { { GREEN }, { RED }, { RED }, { YELLOW }, { NONE }, { NONE } },
			new byte[,] { { 0 }, { 0 }, { 0 }, { 0 }, { 0 }, { 0 } },
			new LevelTrigger[] { new LevelTrigger( LevelTrigger.Type.Win, LevelTrigger.Outcome.Win, null, null ) },
			Level.Season.Autumn, false, false, false ) );

		// 33: Tile orange on front; Tile blue on front (cube locked)
		CATALOG.Add( new Level( "Quiet Front", "", "",
			new LevelPart[] { new LevelPart( TILE, ORANGE, Part.PartMaterial.Projection ), new LevelPart( TILE, BLUE, Part.PartMaterial.Projection ) },
			new int[,] { { WHITE }, { NONE }, { NONE }, { NONE }, { NONE }, { NONE } },
			new byte[,] { { 0 }, { 0 }, { 0 }, { 0 }, { 0 }, { 0 } },
			new LevelTrigger[] { new LevelTrigger( LevelTrigger.Type.Win, LevelTrigger.Outcome.Win, null, null ) },
			Level.Season.Autumn, true, false, false ) );

		// 34: Flip Down; Fold blue on front+top; Tile yellow on front; Tile red on top; Flip Down twice; Tile yellow on back
		CATALOG.Add( new Level( "Cross", "", "",
			new LevelPart[] { new LevelPart( FOLD, BLUE, Part.PartMaterial.Folding ), new LevelPart( TILE, YELLOW, Part.PartMaterial.Projection ), new LevelPart( TILE, RED, Part.PartMaterial.Projection ), new LevelPart( TILE, YELLOW, Part.PartMaterial.Projection ) },
			new int[,] { { GREEN }, { NONE }, { YELLOW }, { NONE }, { PURPLE }, { NONE } },
			new byte[,] { { 0 }, { 0 }, { 0 }, { 0 }, { 0 }, { 0 } },
			new LevelTrigger[] { new LevelTrigger( LevelTrigger.Type.Win, LevelTrigger.Outcome.Win, null, null ) },
			Level.Season.Autumn, false, false, false ) );

		// 35: Flip Right; Fold red on front+right; Tile yellow on right; Tile blue on front (top locked orange)
		CATALOG.Add( new Level( "Last Leaf", "", "",
			new LevelPart[] { new LevelPart( FOLD, RED, Part.PartMaterial.Folding ), new LevelPart( TILE, YELLOW, Part.PartMaterial.Projection ), new LevelPart( TILE, BLUE, Part.PartMaterial.Projection ) },
			new int[,] { { PURPLE }, { ORANGE }, { NONE }, { NONE }, { ORANGE }, { NONE } },
			new byte[,] { { 0 }, { 0 }, { 0 }, { 0 }, { 1 }, { 0 } },
			new LevelTrigger[] { new LevelTrigger( LevelTrigger.Type.Win, LevelTrigger.Outcome.Win, null, null ) },
			Level.Season.Autumn, false, false, false ) );

		#endregion

		#region Winter

		// 36: Tile white on front; Flip Right 3 times; Fold blue on right+back
		CATALOG.Add( new Level( "First Frost", "Red, yellow and blue mixed on one face make white. A white piece makes it at once.", "",
			new LevelPart[] { new LevelPart( TILE, WHITE, Part.PartMaterial.Projection ), new LevelPart( FOLD, BLUE, Part.PartMaterial.Folding ) },
			new int[,] { { WHITE }, { BLUE }, { BLUE }, { NONE }, { NONE }, { NONE } },
			new byte[,] { { 0 }, { 0 }, { 0 }, { 0 }, { 0 }, { 0 } },
			new LevelTrigger[] { new LevelTrigger( LevelTrigger.Type.Win, LevelTrigger.Outcome.Win, null, null ) },
			Level.Season.Winter, false, false, false ) );

		// 37: Flip Right, Flip Up; Tile red at the centre (front, right, bottom); Flip Up, Flip Left; Tile yellow at the centre (front, left, bottom); Tile blue on bottom
		CATALOG.Add( new Level( "Snowfield", "", "",
			new LevelPart[] { new LevelPart( TILE, RED, Part.PartMaterial.Projection ), new LevelPart( TILE, YELLOW, Part.PartMaterial.Projection ), new LevelPart( TILE, BLUE, Part.PartMaterial.Projection ) },
			new int[,] { { ORANGE }, { RED }, { NONE }, { YELLOW }, { NONE }, { WHITE } },
			new byte[,] { { 0 }, { 0 }, { 0 }, { 0 }, { 0 }, { 0 } },
			new LevelTrigger[] { new LevelTrigger( LevelTrigger.Type.Win, LevelTrigger.Outcome.Win, null, null ) },
			Level.Season.Winter, false, false, false ) );

		// 38: Flip Left twice, Flip Down; Fold red on left+top; Tile blue on top (front locked white, back locked white)
		CATALOG.Add( new Level( "Ice Lock", "", "",
			new LevelPart[] { new LevelPart( FOLD, RED, Part.PartMaterial.Folding ), new LevelPart( TILE, BLUE, Part.PartMaterial.Projection ) },
			new int[,] { { WHITE }, { NONE }, { WHITE }, { RED }, { PURPLE }, { NONE } },
			new byte[,] { { 1 }, { 0 }, { 1 }, { 0 }, { 0 }, { 0 } },
			new LevelTrigger[] { new LevelTrigger( LevelTrigger.Type.Win, LevelTrigger.Outcome.Win, null, null ) },
			Level.Season.Winter, false, false, false ) );

		// 39: Tile green on front; Tile red on front (cube locked)
		CATALOG.Add( new Level( "Snow Mix", "", "",
			new LevelPart[] { new LevelPart( TILE, GREEN, Part.PartMaterial.Projection ), new LevelPart( TILE, RED, Part.PartMaterial.Projection ) },
			new int[,] { { WHITE }, { NONE }, { NONE }, { NONE }, { NONE }, { NONE } },
			new byte[,] { { 0 }, { 0 }, { 0 }, { 0 }, { 0 }, { 0 } },
			new LevelTrigger[] { new LevelTrigger( LevelTrigger.Type.Win, LevelTrigger.Outcome.Win, null, null ) },
			Level.Season.Winter, true, false, false ) );

		// 40: Flip Up; Fold yellow on front+bottom; Tile red on bottom; Flip Down, Flip Right 3 times; Fold blue on right+back; Tile red on right
		CATALOG.Add( new Level( "Frozen Fold", "", "",
			new LevelPart[] { new LevelPart( FOLD, YELLOW, Part.PartMaterial.Folding ), new LevelPart( FOLD, BLUE, Part.PartMaterial.Folding ), new LevelPart( TILE, RED, Part.PartMaterial.Projection ), new LevelPart( TILE, RED, Part.PartMaterial.Projection ) },
			new int[,] { { YELLOW }, { PURPLE }, { BLUE }, { NONE }, { NONE }, { ORANGE } },
			new byte[,] { { 0 }, { 0 }, { 0 }, { 0 }, { 0 }, { 0 } },
			new LevelTrigger[] { new LevelTrigger( LevelTrigger.Type.Win, LevelTrigger.Outcome.Win, null, null ) },
			Level.Season.Winter, false, false, false ) );

		// 41: Flip Right, Flip Down; Tile red at the centre (front, right, top); Flip Down, Flip Left; Tile yellow at the centre (front, left, top); Flip Up, Flip Left, Flip Up; Tile blue at the centre (front, right, bottom)
		CATALOG.Add( new Level( "Three Corners", "", "",
			new LevelPart[] { new LevelPart( TILE, RED, Part.PartMaterial.Projection ), new LevelPart( TILE, YELLOW, Part.PartMaterial.Projection ), new LevelPart( TILE, BLUE, Part.PartMaterial.Projection ) },
			new int[,] { { WHITE }, { PURPLE }, { NONE }, { YELLOW }, { ORANGE }, { BLUE } },
			new byte[,] { { 0 }, { 0 }, { 0 }, { 0 }, { 0 }, { 0 } },
			new LevelTrigger[] { new LevelTrigger( LevelTrigger.Type.Win, LevelTrigger.Outcome.Win, null, null ) },
			Level.Season.Winter, false, false, false ) );

		// 42: Flip Right; Fold red on front+right; Flip Left 4 times; Fold yellow on back+left; Flip Down; Tile blue on top (bottom locked blue)
		CATALOG.Add( new Level( "Long Night", "", "",
			new LevelPart[] { new LevelPart( FOLD, RED, Part.PartMaterial.Folding ), new LevelPart( FOLD, YELLOW, Part.PartMaterial.Folding ), new LevelPart( TILE, BLUE, Part.PartMaterial.Projection ) },
			new int[,] { { RED }, { RED }, { YELLOW }, { YELLOW }, { BLUE }, { BLUE } },
			new byte[,] { { 0 }, { 0 }, { 0 }, { 0 }, { 0 }, { 1 } },
			new LevelTrigger[] { new LevelTrigger( LevelTrigger.Type.Win, LevelTrigger.Outcome.Win, null, null ) },
			Level.Season.Winter, false, false, false ) );

		// 43: Flip Right; Fold green on front+right; Flip Left, Flip Down; Tile white on top; Flip Up twice; Tile white on bottom
		CATALOG.Add( new Level( "Snowflake", "", "",
			new LevelPart[] { new LevelPart( TILE, WHITE, Part.PartMaterial.Projection ), new LevelPart( TILE, WHITE, Part.PartMaterial.Projection ), new LevelPart( FOLD, GREEN, Part.PartMaterial.Folding ) },
			new int[,] { { GREEN }, { GREEN }, { NONE }, { NONE }, { WHITE }, { WHITE } },
			new byte[,] { { 0 }, { 0 }, { 0 }, { 0 }, { 0 }, { 0 } },
			new LevelTrigger[] { new LevelTrigger( LevelTrigger.Type.Win, LevelTrigger.Outcome.Win, null, null ) },
			Level.Season.Winter, false, false, false ) );

		// 44: Flip Left 3 times; Fold blue on back+left; Tile yellow on left; Tile red on back; Flip Right twice; Tile purple on front
		CATALOG.Add( new Level( "Northern Lights", "", "",
			new LevelPart[] { new LevelPart( FOLD, BLUE, Part.PartMaterial.Folding ), new LevelPart( TILE, YELLOW, Part.PartMaterial.Projection ), new LevelPart( TILE, RED, Part.PartMaterial.Projection ), new LevelPart( TILE, PURPLE, Part.PartMaterial.Projection ) },
			new int[,] { { PURPLE }, { NONE }, { PURPLE }, { GREEN }, { NONE }, { NONE } },
			new byte[,] { { 0 }, { 0 }, { 0 }, { 0 }, { 0 }, { 0 } },
			new LevelTrigger[] { new LevelTrigger( LevelTrigger.Type.Win, LevelTrigger.Outcome.Win, null, null ) },
			Level.Season.Winter, false, false, false ) );

		// 45: Flip Right, Flip Up; Tile blue at the centre (front, right, bottom); Tile yellow on front (top locked red)
		CATALOG.Add( new Level( "Red Sky", "", "",
			new LevelPart[] { new LevelPart( TILE, BLUE, Part.PartMaterial.Projection ), new LevelPart( TILE, YELLOW, Part.PartMaterial.Projection ) },
			new int[,] { { GREEN }, { BLUE }, { NONE }, { NONE }, { RED }, { BLUE } },
			new byte[,] { { 0 }, { 0 }, { 0 }, { 0 }, { 1 }, { 0 } },
			new LevelTrigger[] { new LevelTrigger( LevelTrigger.Type.Win, LevelTrigger.Outcome.Win, null, null ) },
			Level.Season.Winter, false, false, false ) );

		// 46: Flip Down; Fold red on front+top; Tile blue on front; Flip Up, Flip Right twice, Flip Up; Fold yellow on right+bottom; Tile blue on right
		CATALOG.Add( new Level( "Deep Winter", "", "",
			new LevelPart[] { new LevelPart( FOLD, RED, Part.PartMaterial.Folding ), new LevelPart( FOLD, YELLOW, Part.PartMaterial.Folding ), new LevelPart( TILE, BLUE, Part.PartMaterial.Projection ), new LevelPart( TILE, BLUE, Part.PartMaterial.Projection ) },
			new int[,] { { PURPLE }, { GREEN }, { NONE }, { NONE }, { RED }, { YELLOW } },
			new byte[,] { { 0 }, { 0 }, { 0 }, { 0 }, { 0 }, { 0 } },
			new LevelTrigger[] { new LevelTrigger( LevelTrigger.Type.Win, LevelTrigger.Outcome.Win, null, null ) },
			Level.Season.Winter, false, false, false ) );

		// 47: Flip Right, Flip Down; Tile red at the centre (front, right, top); Tile blue on front; Flip Up 4 times; Tile yellow at the centre (back, left, bottom); Tile blue on back
		CATALOG.Add( new Level( "Winter's End", "", "",
			new LevelPart[] { new LevelPart( TILE, RED, Part.PartMaterial.Projection ), new LevelPart( TILE, YELLOW, Part.PartMaterial.Projection ), new LevelPart( TILE, BLUE, Part.PartMaterial.Projection ), new LevelPart( TILE, BLUE, Part.PartMaterial.Projection ) },
			new int[,] { { PURPLE }, { RED }, { GREEN }, { YELLOW }, { RED }, { YELLOW } },
			new byte[,] { { 0 }, { 0 }, { 0 }, { 0 }, { 0 }, { 0 } },
			new LevelTrigger[] { new LevelTrigger( LevelTrigger.Type.Win, LevelTrigger.Outcome.Win, null, null ) },
			Level.Season.Winter, false, false, false ) );

		#endregion
	}
}

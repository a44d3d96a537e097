using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A kind of part: its place in the catalog (which also picks its atlas cell) and, for each
/// visible face layout, the groups of flat face indexes it can cover. Index 0 is the Tile, whose
/// Universal maps serve every material; index 1 is the Fold, whose maps serve Folding parts only.
/// </summary>
public class PartDefinition
{
	public static List< PartDefinition > CATALOG = new List< PartDefinition >();

	public int index;
	public MatchMap[] maps;

	public PartDefinition( int pIndex, MatchMap[] pMaps )
	{
		index = pIndex;
		maps = pMaps;
	}

	/// <summary>
	/// Called at every game start; the catalog is cleared first, so it always holds the two
	/// definitions once.
	/// </summary>
	public static void Init()
	{
		CATALOG.Clear();

		// Tile: one face; with three faces showing, a drop near the cube centre covers all three.
		CATALOG.Add( new PartDefinition( 0, new MatchMap[] {
			new MatchMap( MatchMap.Layout.Face1, Part.PartMaterial.Universal, new byte[][] { new byte[] { 0 } } ),
			new MatchMap( MatchMap.Layout.Face1Skew, Part.PartMaterial.Universal, new byte[][] { new byte[] { 0 } } ),
			new MatchMap( MatchMap.Layout.Face2Horizontal, Part.PartMaterial.Universal, new byte[][] { new byte[] { 0 }, new byte[] { 1 } } ),
			new MatchMap( MatchMap.Layout.Face2Vertical, Part.PartMaterial.Universal, new byte[][] { new byte[] { 0 }, new byte[] { 1 } } ),
			new MatchMap( MatchMap.Layout.Face3Left, Part.PartMaterial.Universal, new byte[][] { new byte[] { 0 }, new byte[] { 1 }, new byte[] { 2 }, new byte[] { 0, 1, 2 } }, true ),
			new MatchMap( MatchMap.Layout.Face3Right, Part.PartMaterial.Universal, new byte[][] { new byte[] { 0 }, new byte[] { 1 }, new byte[] { 2 }, new byte[] { 0, 1, 2 } }, true ),
			new MatchMap( MatchMap.Layout.Face3Up, Part.PartMaterial.Universal, new byte[][] { new byte[] { 0 }, new byte[] { 1 }, new byte[] { 2 }, new byte[] { 0, 1, 2 } }, true ),
			new MatchMap( MatchMap.Layout.Face3Down, Part.PartMaterial.Universal, new byte[][] { new byte[] { 0 }, new byte[] { 1 }, new byte[] { 2 }, new byte[] { 0, 1, 2 } }, true )
		} ) );

		// Fold: two faces that share an edge, so it needs at least two faces showing.
		CATALOG.Add( new PartDefinition( 1, new MatchMap[] {
			new MatchMap( MatchMap.Layout.Face2Horizontal, Part.PartMaterial.Folding, new byte[][] { new byte[] { 0, 1 } } ),
			new MatchMap( MatchMap.Layout.Face2Vertical, Part.PartMaterial.Folding, new byte[][] { new byte[] { 0, 1 } } ),
			new MatchMap( MatchMap.Layout.Face3Left, Part.PartMaterial.Folding, new byte[][] { new byte[] { 0, 1 }, new byte[] { 0, 2 }, new byte[] { 1, 2 } } ),
			new MatchMap( MatchMap.Layout.Face3Right, Part.PartMaterial.Folding, new byte[][] { new byte[] { 0, 1 }, new byte[] { 0, 2 }, new byte[] { 1, 2 } } ),
			new MatchMap( MatchMap.Layout.Face3Up, Part.PartMaterial.Folding, new byte[][] { new byte[] { 0, 1 }, new byte[] { 0, 2 }, new byte[] { 1, 2 } } ),
			new MatchMap( MatchMap.Layout.Face3Down, Part.PartMaterial.Folding, new byte[][] { new byte[] { 0, 1 }, new byte[] { 0, 2 }, new byte[] { 1, 2 } } )
		} ) );
	}
}

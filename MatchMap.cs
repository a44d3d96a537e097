using UnityEngine;

/// <summary>
/// Maps a cube layout and material to the piece indexes that match it.
/// </summary>
public class MatchMap
{
	public MatchMap.Layout layout;
	public Part.PartMaterial material;
	/// <summary>
	/// Indexes are kept by reference rather than copied.
	/// </summary>
	public byte[][] indexes;
	public bool centerException;


	
	public enum Layout : int
	{
		Face1,
		Face1Skew,
		Face2Horizontal,
		Face2Vertical,
		Face3Left,
		Face3Right,
		Face3Up,
		Face3Down
	}
	
	public MatchMap( MatchMap.Layout pLayout, Part.PartMaterial pMaterial, byte[][] pIndexes )
	{
		layout = pLayout;
		material = pMaterial;
		indexes = pIndexes;			
	}

	/// <summary>
	/// for special base case use after all other part have been placed
	/// in the layout and we only need to determine where the center part 
	/// should go like has been done in level 6 
	/// </summary>
	/// <param name="pLayout">P layout.</param>
	/// <param name="pMaterial">P material.</param>
	/// <param name="pIndexes">P indexes.</param>
	/// <param name="pCenterException">If set to <c>true</c> p center exception.</param>
	public MatchMap(MatchMap.Layout pLayout, Part.PartMaterial pMaterial, byte[][] pIndexes, bool pCenterException)
	{
		layout = pLayout;
		material = pMaterial;
		indexes = pIndexes;	
		// The three-argument constructor leaves centerException false.
		centerException = pCenterException;
	}
}

/*
 * Stores a part index, color index and Part.PartMaterial, set together by the constructor.
 */
using UnityEngine;

public class LevelPart
{
	public int partIndex;
	public int colorIndex;
	public Part.PartMaterial material;

	public LevelPart( int pPartIndex, int pColorIndex, Part.PartMaterial pMaterial ) { partIndex = pPartIndex; colorIndex = pColorIndex; material = pMaterial; }
}

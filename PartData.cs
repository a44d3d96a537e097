/// <summary>
/// Holds a part's definition index, colour index and material.
/// </summary>
public class PartData
{
	public int index;
	public int color;
	public Part.PartMaterial material;
	
	public PartData( int xPartIndex, int xColor, Part.PartMaterial xMaterial )
	{
		index = xPartIndex;
		color = xColor;
		material = xMaterial;
	}
}

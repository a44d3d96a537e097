/*
 * Colours one face of a cube side from the current level's colour grid, indexed by the side's
 * index and the face's own position in its side's list.
 */
using UnityEngine;

public class MapCubeFace : MonoBehaviour
{
	public int index;
	public MapCubeSide side;
	public int colorIndex;
	
	void Start()
	{
		side = transform.parent.gameObject.GetComponent< MapCubeSide >();
	}
	
	void Update()
	{
	
	}
	
	public void Init()
	{
		index = side.faces.IndexOf( this );

        Render();
	}
	
	public void Render()
	{
		colorIndex = Player.level.colors[ side.index, index ];

        renderer.material = ReferenceManager.INSTANCE.Materials_GetByName("MapFace");

        // A negative colour index keeps the material's default colour.
        if (colorIndex >= 0)
        {
            renderer.material.color = ColorHelper.RYBToRGB(Game.RYB_MAP[colorIndex]);
        }
	}
}

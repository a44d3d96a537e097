/*
 * Finds its own position in the cube's side list, then initialises or re-renders each face.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapCubeSide : MonoBehaviour
{
	public MapCube cube;
	public int index;
	public List< MapCubeFace > faces = new List<MapCubeFace>( 8 );
	
	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}
	
	public void Init()
	{
		// This must be set before the faces initialise, because each face reads side.index as its
		// row in the colour grid.
		index = cube.sides.IndexOf( this );
		
		for( int l_iIndex = 0; l_iIndex < faces.Count; l_iIndex++ )
		{
			faces[ l_iIndex ].Init();
		}
	}
	
	public void Render()
	{
		for( int l_iIndex = 0; l_iIndex < faces.Count; l_iIndex++ )
		{
			faces[ l_iIndex ].Render();
		}
	}	
}

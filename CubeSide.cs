/*
 * Groups one side's faces and part data. Init sets the side's index from the cube's sides list and
 * then initializes each face. Reset and Faces_Reset clear the faces and redraw them.
 * Faces_GetSelected collects the faces whose selected flag is set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CubeSide : MonoBehaviour
{
	public Cube cube;
	public int index;
	public List<CubeFace> faces = new List<CubeFace> (8);
	public List<PartData> parts = new List<PartData> ();

	public Vector3 normal
	{
		get
		{
			// The direction from the cube's centre to the side. A side at (0,0,-5) with the cube
			// at the origin gives (0,0,-1).
			Vector3 normal = transform.position;
			normal -= cube.cube.transform.position;
			normal.Normalize ();
			return normal;
		}
	}


	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	public void Init ()
	{
		index = cube.sides.IndexOf (this);

		for (int i=0; i<faces.Count; i++)
		{
			faces[i].Init ();
		}
	}

	public void Reset ()
	{
		for (int i=0; i<faces.Count; i++)
		{
			faces[i].Reset ();
			faces[i].Render ();
		}
	}

	public List<CubeFace> Faces_GetSelected ()
	{
		List<CubeFace> pReturn = new List<CubeFace> ();

		for (int i=0; i<faces.Count; i++)
		{
			if (faces[i].selected)
			{
				pReturn.Add(faces[i]);
			}
		}

		return pReturn;
	}

	public void Faces_Render ()
	{
		for (int i=0; i<faces.Count; i++)
		{
			faces[i].Render();
		}
	}

	public void Faces_Reset ()
	{
		// Unlike Reset, this also clears the part list, and it draws only after every face has
		// been reset.
		parts.Clear ();

		for (int i=0; i<faces.Count; i++)
		{
			faces[i].Reset();
		}

		Faces_Render ();
	}
}

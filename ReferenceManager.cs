/*
 * Holds lists of objects, materials and fonts and sets itself as INSTANCE in Start, so INSTANCE
 * stays null until Start runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReferenceManager : MonoBehaviour
{
	public static ReferenceManager INSTANCE;

	public List<GameObject> objects;
	public List<Material> materials;
	public List<Font> fonts;

	void Start()
	{ INSTANCE = this; }
	
	/// <summary>
	/// Returns the first object whose name matches exactly, or null if none does.
	/// </summary>
	public GameObject Objects_GetByName( string xName )
	{
		GameObject outputObject = null;
		for(int i = 0; i < objects.Count; i++)
		{ if(objects[i].name == xName) { outputObject = objects[i]; break; } }
		return outputObject;
	}

	/// <summary>
	/// Same first-match-or-null search, over materials.
	/// </summary>
	public Material Materials_GetByName( string xName )
	{
		Material outputMaterial = null;
		for(int i = 0; i < materials.Count; i++)
		{ if(materials[i].name == xName) { outputMaterial = materials[i]; break; } }
		return outputMaterial;
	}
}

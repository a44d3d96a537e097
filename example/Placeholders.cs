// Blank placeholder art and silent sounds for the scene builders: the engine would load these
// from the game's assets, which are not here.
using System.Collections.Generic;
using UnityEngine;

public static class Placeholders
{
	public static Material Material(string name)
	{
		Material material = new Material(Shader.Find("Diffuse"));
		material.name = name;
		return material;
	}

	public static Texture2D Texture(string name, int width, int height)
	{
		Texture2D texture = new Texture2D(width, height);
		texture.name = name;
		return texture;
	}

	/// <summary>A quad facing the camera's side (-z) when flipped, else +z, with a blank material.</summary>
	public static GameObject Quad(string name, Rect rect, bool flip = false)
	{
		GameObject quad = new GameObject(name);
		quad.AddComponent<MeshFilter>().mesh = MeshHelper.QuadXY(rect, flip);
		quad.AddComponent<MeshRenderer>().material = Material(name);
		return quad;
	}

	/// <summary>One sound template a name, each an AudioSource with a silent clip of that name.</summary>
	public static List<GameObject> Sounds(string[] names)
	{
		List<GameObject> sounds = new List<GameObject>();
		foreach (string name in names)
		{
			GameObject sound = new GameObject(name);
			AudioClip clip = new AudioClip();
			clip.name = name;
			sound.AddComponent<AudioSource>().clip = clip;
			sounds.Add(sound);
		}
		return sounds;
	}
}

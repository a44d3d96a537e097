// Stand-in for the game engine's AudioClip, AudioSource and AudioListener (UnityEngine), written
// from this project's callers. Nothing is heard: a sound that starts prints a line
// `sound: <name>` to standard output.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool loop;

		/// <summary>True from Play until Stop (clips have no length here).</summary>
		public bool isPlaying { get; private set; }

		/// <summary>Prints `sound: <name of this object>`.</summary>
		public void Play()
		{
			isPlaying = true;
			Console.WriteLine("sound: " + gameObject.name);
		}

		public void Stop()
		{
			isPlaying = false;
		}

		/// <summary>Prints `sound: <name of the clip>`.</summary>
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			Console.WriteLine("sound: " + clip.name);
		}
	}

	public class AudioListener : Behaviour
	{
		/// <summary>The global volume.</summary>
		public static float volume = 1;
	}
}

// Stand-in for the game engine's Debug (UnityEngine), written from this project's callers.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		/// <summary>Writes the message as one line to standard output.</summary>
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}
}

// Stand-in for the game engine's Light (UnityEngine), written from this project's callers.
// A holder: nothing is lit.
namespace UnityEngine
{
	public class Light : Behaviour
	{
		public float intensity = 1;
	}
}

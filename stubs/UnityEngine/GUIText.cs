// Stand-in for the game engine's GUIText (UnityEngine), written from this project's callers.
// Keeps its text; nothing is drawn.
namespace UnityEngine
{
	public class GUIText : Behaviour
	{
		public string text = string.Empty;
	}
}

// Stand-in for the game engine's immediate-mode GUI and GUIUtility (UnityEngine), written from this
// project's callers. Nothing is drawn. GUI rects have their origin at the top left of the screen; a
// button answers true in the frame the pointer is released inside it, seen through GUI.matrix.
namespace UnityEngine
{
	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static Color color = Color.white;

		/// <summary>The engine starts each OnGUI with these.</summary>
		internal static void BeginFrame()
		{
			matrix = Matrix4x4.identity;
			color = Color.white;
		}

		public static bool Button(Rect position, string text)
		{
			return Released(position);
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			return Released(position);
		}

		public static bool Button(Rect position, Texture image, GUIStyle style)
		{
			return Released(position);
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
		}

		public static void Box(Rect position, string text)
		{
		}

		public static void Box(Rect position, string text, GUIStyle style)
		{
		}

		public static void DrawTexture(Rect position, Texture image)
		{
		}

		/// <summary>True when the pointer goes up this frame inside the rect (in GUI space).</summary>
		static bool Released(Rect position)
		{
			if (!Input.GetMouseButtonUp(0)) return false;
			Vector3 point = new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0);
			return position.Contains(matrix.inverse.MultiplyPoint3x4(point));
		}
	}

	public static class GUIUtility
	{
		/// <summary>Turns what is drawn next by angle degrees about the pivot (GUI space).</summary>
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			Vector3 pivot = pivotPoint;
			GUI.matrix = Matrix4x4.TRS(pivot, Quaternion.Euler(0, 0, angle), Vector3.one)
				* Matrix4x4.TRS(-pivot, Quaternion.identity, Vector3.one) * GUI.matrix;
		}
	}
}

// Stand-in for the game engine's Input, Touch and KeyCode (UnityEngine), written from this
// project's callers. A finger is also the mouse, as on a phone; the driver (Engine) hands it in.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public Vector2 position;
		public float deltaTime;
		public TouchPhase phase;
	}

	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276
	}

	public static class Input
	{
		static Touch[] _touches = new Touch[0];
		static readonly List<KeyCode> keysDown = new List<KeyCode>();
		static bool mouse, mousePast;

		public static bool multiTouchEnabled = true;
		public static Vector3 mousePosition;

		public static Touch[] touches
		{
			get { return (Touch[])_touches.Clone(); }
		}

		public static int touchCount
		{
			get { return _touches.Length; }
		}

		/// <summary>A key handed in on consecutive frames is held.</summary>
		public static bool GetKey(KeyCode key)
		{
			return keysDown.Contains(key);
		}

		public static bool GetMouseButton(int button)
		{
			return button == 0 && mouse;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && mouse && !mousePast;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && !mouse && mousePast;
		}

		/// <summary>Works out this frame's touches and edges from where the driver left the fingers.</summary>
		internal static void NextFrame(List<Vector2> fingers, List<KeyCode> keys)
		{
			List<Touch> next = new List<Touch>();
			int count = Mathf.Max(fingers.Count, _touches.Length);
			for (int i = 0; i < count; i++)
			{
				bool had = i < _touches.Length && _touches[i].phase != TouchPhase.Ended;
				Touch t = new Touch();
				t.deltaTime = Time.deltaTime;
				if (i < fingers.Count)
				{
					t.position = fingers[i];
					t.phase = !had ? TouchPhase.Began : fingers[i] == _touches[i].position ? TouchPhase.Stationary : TouchPhase.Moved;
				}
				else if (had)
				{
					t.position = _touches[i].position;
					t.phase = TouchPhase.Ended;
				}
				else continue;
				next.Add(t);
			}
			_touches = next.ToArray();
			mousePast = mouse;
			mouse = fingers.Count > 0;
			if (mouse) mousePosition = fingers[0];
			keysDown.Clear();
			keysDown.AddRange(keys);
		}
	}
}

// Driver of the engine stand-in: it does the part of the game engine that runs frames, loads
// scenes and hands in input. The example (the start) and the tests use it; the game never does.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Timer
		{
			public MonoBehaviour owner;
			public string method;
			public float due;
			public float rate;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Timer> invokes = new List<Timer>();
		static readonly List<Object> destroys = new List<Object>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static string pendingLevel;

		// Input as the driver left it, and as this frame sees it.
		static readonly List<Vector2> fingers = new List<Vector2>();
		static readonly List<KeyCode> keys = new List<KeyCode>();
		static GameObject mouseTarget;

		internal static int frameCount;

		/// <summary>
		/// Script execution order, as the engine's project settings give it: components of these types
		/// run before (negative) or after (positive) the others, which run in the order added.
		/// </summary>
		public static readonly Dictionary<Type, int> executionOrder = new Dictionary<Type, int>();

		/// <summary>Told of every finished WWW request, so a driver can see what the game asked for.</summary>
		public static Action<WWW> onRequest;

		/// <summary>File that PlayerPrefs are kept in.</summary>
		public static string PlayerPrefsPath = "playerprefs.txt";

		public static void RegisterScene(string name, Action builder)
		{
			scenes[name] = builder;
		}

		/// <summary>Clears every object of the current scene (but those kept on load) and builds the named one at once.</summary>
		public static void LoadScene(string name)
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && !go.keepOnLoad && go.transform.parent == null) go.DestroyNow();
			destroys.Clear();
			Application.loadedLevelName = name;
			scenes[name]();
		}

		internal static void RequestLoad(string name)
		{
			pendingLevel = name;
		}

		/// <summary>Puts one finger, or more, at these screen points (origin bottom left) and runs a frame.</summary>
		public static void Down(params Vector2[] points)
		{
			fingers.Clear();
			fingers.AddRange(points);
			Step();
		}

		/// <summary>Lifts every finger and runs a frame.</summary>
		public static void Up()
		{
			fingers.Clear();
			Step();
		}

		public static void Tap(Vector2 point)
		{
			Down(point);
			Up();
		}

		/// <summary>Presses a key for one frame.</summary>
		public static void Key(KeyCode key)
		{
			keys.Add(key);
			Step();
		}

		/// <summary>Runs frames for this many seconds.</summary>
		public static void Wait(float seconds)
		{
			int frames = Mathf.RoundToInt(seconds * FrameRate);
			for (int i = 0; i < frames; i++) Step();
		}

		static int FrameRate
		{
			get { return Application.targetFrameRate > 0 ? Application.targetFrameRate : 40; }
		}

		/// <summary>Runs one frame, in the order the engine does.</summary>
		public static void Step()
		{
			frameCount++;
			Time.deltaTime = 1f / FrameRate;
			Time.time += Time.deltaTime;
			Input.NextFrame(fingers, keys);
			keys.Clear();

			for (bool again = true; again;)
			{
				again = false;
				foreach (Component c in components.ToArray())
				{
					if (c.started || c.destroyed || !(c is MonoBehaviour) || !c.gameObject.active) continue;
					c.started = true;
					again = true;
					object r = Call(c, "Start", null);
					if (r is System.Collections.IEnumerator) ((MonoBehaviour)c).StartCoroutine((System.Collections.IEnumerator)r);
				}
			}

			foreach (Component c in Ordered())
			{
				if (c.destroyed || !c.gameObject.active) continue;
				if (c is Behaviour && !((Behaviour)c).enabled) continue;
				if (c is MonoBehaviour) { if (c.started) Call(c, "Update", null); }
				else c.EngineUpdate();
			}

			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.owner.destroyed || co.done) { co.done = true; continue; }
				if (co.Ready()) co.Advance();
			}
			coroutines.RemoveAll(co => co.done);

			foreach (Timer t in invokes.ToArray())
			{
				if (t.owner.destroyed) { invokes.Remove(t); continue; }
				if (Time.time < t.due) continue;
				t.due += t.rate > 0 ? t.rate : Time.deltaTime;
				Call(t.owner, t.method, null);
			}

			if (Input.GetMouseButtonDown(0)) mouseTarget = PointerTarget();
			if (Input.GetMouseButtonUp(0) && mouseTarget != null)
			{
				mouseTarget.SendMessage("OnMouseUp");
				mouseTarget = null;
			}
			else if (Input.GetMouseButtonDown(0) && mouseTarget != null) mouseTarget.SendMessage("OnMouseDown");

			foreach (Component c in components.ToArray())
			{
				if (c is MonoBehaviour && c.started && !c.destroyed && c.gameObject.active && ((Behaviour)c).enabled)
				{
					GUI.BeginFrame();
					Call(c, "OnGUI", null);
				}
			}

			foreach (Object d in destroys.ToArray()) d.DestroyNow();
			destroys.Clear();

			if (pendingLevel != null)
			{
				string name = pendingLevel;
				pendingLevel = null;
				LoadScene(name);
			}
		}

		static IEnumerable<Component> Ordered()
		{
			Component[] all = components.ToArray();
			if (executionOrder.Count == 0) return all;
			int order;
			return System.Linq.Enumerable.OrderBy(all, c => executionOrder.TryGetValue(c.GetType(), out order) ? order : 0);
		}

		/// <summary>The nearest collider under the pointer, seen from the main camera.</summary>
		static GameObject PointerTarget()
		{
			Camera cam = Camera.main;
			if (cam == null) return null;
			Ray ray = cam.ScreenPointToRay(Input.mousePosition);
			GameObject best = null;
			float nearest = float.PositiveInfinity;
			foreach (Component c in components.ToArray())
			{
				Collider col = c as Collider;
				if (col == null || col.destroyed || !col.gameObject.active) continue;
				RaycastHit hit;
				if (col.Raycast(ray, out hit, nearest))
				{
					nearest = hit.distance;
					best = col.gameObject;
				}
			}
			return best;
		}

		internal static void QueueDestroy(Object o)
		{
			destroys.Add(o);
		}

		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

		/// <summary>Calls a method by name, private ones too, the most derived first; null when absent.</summary>
		internal static object Call(object target, string methodName, object value)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(target.GetType(), methodName);
			MethodInfo found;
			if (!methods.TryGetValue(key, out found))
			{
				for (Type t = target.GetType(); found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == methodName && m.GetParameters().Length <= 1) { found = m; break; }
				methods[key] = found;
			}
			if (found == null) return null;
			return found.Invoke(target, found.GetParameters().Length == 0 ? null : new object[] { value });
		}

	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
	}

	public struct Resolution
	{
		public int width;
		public int height;
	}

	public static class Screen
	{
		public static int width = 640;
		public static int height = 960;

		public static Resolution currentResolution
		{
			get { return new Resolution { width = width, height = height }; }
		}
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	public static class Application
	{
		public static string dataPath = ".";
		public static int targetFrameRate = -1;
		public static string loadedLevelName = string.Empty;
		public static NetworkReachability internetReachability = NetworkReachability.NotReachable;

		public static void LoadLevel(string name)
		{
			Engine.RequestLoad(name);
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("open url: " + url);
		}
	}
}

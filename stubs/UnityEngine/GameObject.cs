// Stand-in for the game engine's GameObject (UnityEngine), written from this project's callers.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool _active = true;
		Transform _transform;
		internal bool keepOnLoad;

		/// <summary>
		/// Any string is kept here, while the engine throws when a tag that is not defined is
		/// assigned.
		/// </summary>
		public string tag = "Untagged";

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			_transform = AddComponent<Transform>();
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public Transform transform
		{
			get { return _transform; }
		}

		/// <summary>The object's own flag, as in the engine of this era: children keep theirs.</summary>
		public bool active
		{
			get { return _active; }
			set { _active = value; }
		}

		public void SetActiveRecursively(bool state)
		{
			_active = state;
			foreach (Transform c in transform.children.ToArray()) c.gameObject.SetActiveRecursively(state);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			c.Awaken();
			return c;
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			Engine.components.Add(c);
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
				if (c is T && !c.destroyed) return c as T;
			return null;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				if (c.GetType().Name == type && !c.destroyed) return c;
			return null;
		}

		/// <summary>
		/// Components on inactive objects are gathered too, while by default the engine leaves
		/// inactive objects out.
		/// </summary>
		public T[] GetComponentsInChildren<T>() where T : class
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
				if (c is T && !c.destroyed) found.Add(c as T);
			foreach (Transform t in transform.children)
				found.AddRange(t.gameObject.GetComponentsInChildren<T>());
			return found.ToArray();
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null);
		}

		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) Engine.Call(c, methodName, value);
		}

		/// <summary>
		/// The leading slash is trimmed away, so "/Name" also finds a matching object below the
		/// root, while in the engine it finds root objects only.
		/// </summary>
		public static GameObject Find(string name)
		{
			string[] path = name.Trim('/').Split('/');
			foreach (GameObject go in Engine.objects)
			{
				if (go.destroyed || go.name != path[0]) continue;
				if (path.Length == 1 ? go.active : go.transform.parent == null)
				{
					Transform t = path.Length == 1 ? go.transform : go.transform.Find(string.Join("/", path, 1, path.Length - 1));
					if (t != null && t.gameObject.active) return t.gameObject;
				}
			}
			return null;
		}

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike the engine, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Engine.objects)
				if (!go.destroyed && go.active && go.tag == tag) return go;
			return null;
		}

		/// <summary>
		/// A tag that is not defined gives an empty array here, while the engine throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.objects.FindAll(go => !go.destroyed && go.active && go.tag == tag).ToArray();
		}

		internal override void DestroyNow()
		{
			if (destroyed) return;
			Transform t = transform;
			foreach (Transform c in t.children.ToArray()) c.gameObject.DestroyNow();
			if (t.parent != null) t.parent.children.Remove(t);
			foreach (Component c in components.ToArray()) c.DestroyNow();
			base.DestroyNow();
			Engine.objects.Remove(this);
		}

		/// <summary>Deep copy of this object and its children; references inside the copy point at the copy.</summary>
		internal GameObject Clone()
		{
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy = CloneTree(map, null);
			foreach (object o in map.Values)
			{
				Component c = o as Component;
				if (c == null) continue;
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object v = f.GetValue(c);
						if (v != null && map.TryGetValue(v, out object r)) f.SetValue(c, r);
					}
			}
			foreach (object o in map.Values)
			{
				Component c = o as Component;
				if (c != null && !(c is Transform)) c.Awaken();
			}
			copy.name = name + "(Clone)";
			return copy;
		}

		GameObject CloneTree(Dictionary<object, object> map, Transform parent)
		{
			GameObject copy = new GameObject(name);
			copy.tag = tag;
			copy._active = _active;
			map[this] = copy;
			Transform t = copy.transform;
			t.CopyPose(transform, parent);
			map[transform] = t;
			foreach (Component c in components)
			{
				if (c is Transform || c.destroyed) continue;
				Component cc = (Component)c.Copy();
				copy.Attach(cc);
				map[c] = cc;
			}
			foreach (Transform child in transform.children)
				child.gameObject.CloneTree(map, t);
			return copy;
		}
	}
}

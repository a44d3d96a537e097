// Stand-in for the game engine's Object (UnityEngine), written from this project's callers.
// A destroyed object compares equal to null, as in the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string _name = string.Empty;

		public virtual string name
		{
			get { return _name; }
			set { _name = value; }
		}

		public override bool Equals(object o)
		{
			return this == (o as Object);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}

		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		/// <summary>Copy made by Instantiate; assets with arrays override it to copy them too.</summary>
		protected internal virtual Object Copy()
		{
			Object o = (Object)MemberwiseClone();
			o.destroyed = false;
			return o;
		}

		/// <summary>Marks the object gone at once; components and game objects undo their links.</summary>
		internal virtual void DestroyNow()
		{
			destroyed = true;
		}

		public static void Destroy(Object o)
		{
			if (!IsNull(o)) Engine.QueueDestroy(o);
		}

		public static void DestroyImmediate(Object o)
		{
			if (!IsNull(o)) o.DestroyNow();
		}

		/// <summary>Keeps a root object when the next scene is loaded.</summary>
		public static void DontDestroyOnLoad(Object o)
		{
			((GameObject)o).keepOnLoad = true;
		}

		public static Object Instantiate(Object original)
		{
			GameObject go = original as GameObject;
			if (go != null) return go.Clone();
			Object o = original.Copy();
			o.name = original.name + "(Clone)";
			return o;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object o = Instantiate(original);
			Transform t = o is GameObject ? ((GameObject)o).transform : (o as Component)?.transform;
			if (t != null)
			{
				t.position = position;
				t.rotation = rotation;
			}
			return o;
		}
	}
}

// Stand-in for the game engine's Component, Behaviour and MonoBehaviour (UnityEngine), written
// from this project's callers.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal bool started;

		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public Camera camera { get { return gameObject.camera; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Light light { get { return gameObject.light; } }
		public ParticleEmitter particleEmitter { get { return gameObject.particleEmitter; } }
		public GUIText guiText { get { return gameObject.guiText; } }

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public T[] GetComponentsInChildren<T>() where T : class { return gameObject.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }

		/// <summary>Called inside AddComponent (and for copies made by Instantiate).</summary>
		internal virtual void Awaken()
		{
		}

		/// <summary>Called once a frame after Update for built-in components that move by themselves.</summary>
		internal virtual void EngineUpdate()
		{
		}

		protected internal override Object Copy()
		{
			Component c = (Component)base.Copy();
			c.started = false;
			return c;
		}

		internal override void DestroyNow()
		{
			if (destroyed) return;
			base.DestroyNow();
			// OnDestroy is called here whether or not the object was ever active, unlike the
			// engine, which calls it only on objects that have been active.
			Engine.Call(this, "OnDestroy", null);
			gameObject.components.Remove(this);
			Engine.components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class YieldInstruction
	{
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>A running coroutine: a stack of enumerators and what the top one waits for.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waiting;
		internal float resumeTime;
		internal int frame;
		internal bool done;

		/// <summary>True when what the coroutine waits for has come.</summary>
		internal bool Ready()
		{
			if (frame >= Engine.frameCount) return false;
			if (waiting is WaitForSeconds) return Time.time >= resumeTime;
			if (waiting is WWW) return ((WWW)waiting).isDone;
			if (waiting is Coroutine) return ((Coroutine)waiting).done;
			return true;
		}

		/// <summary>Runs the enumerators until the next wait, or to the end.</summary>
		internal void Advance()
		{
			frame = Engine.frameCount;
			while (stack.Count > 0)
			{
				IEnumerator e = stack.Peek();
				if (!e.MoveNext())
				{
					stack.Pop();
					continue;
				}
				waiting = e.Current;
				if (waiting is IEnumerator)
				{
					stack.Push((IEnumerator)waiting);
					continue;
				}
				if (waiting is WaitForSeconds) resumeTime = Time.time + ((WaitForSeconds)waiting).seconds;
				return;
			}
			done = true;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// No check is made that the object is active, so a coroutine starts even on an inactive
		/// object, unlike the engine, which refuses to start one there and logs an error.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine();
			c.owner = this;
			c.stack.Push(routine);
			c.Advance();
			if (!c.done) Engine.coroutines.Add(c);
			return c;
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Timer { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}

		internal override void Awaken()
		{
			Engine.Call(this, "Awake", null);
		}
	}
}

// Stand-in for the game engine's Particle, ParticleEmitter and ParticleRenderer (UnityEngine),
// written from this project's callers. The emitter keeps its particles: while emit is on it adds
// minEmission..maxEmission a second at its position; each frame every particle moves by its
// velocity and loses the frame's time from its energy, and those with no energy left go.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Particle
	{
		public Vector3 position;
		public Vector3 velocity;
		public float energy;
		public float startEnergy;
		public float size;
		public float rotation;
		public float angularVelocity;
		public Color color;
	}

	public class ParticleEmitter : Component
	{
		List<Particle> list = new List<Particle>();
		float due;

		public bool emit = true;
		public float minSize = 0.1f;
		public float maxSize = 0.1f;
		public float minEnergy = 3;
		public float maxEnergy = 3;
		public float minEmission = 50;
		public float maxEmission = 50;

		/// <summary>A copy of the live particles; changes count once the array is assigned back.</summary>
		public Particle[] particles
		{
			get { return list.ToArray(); }
			set { list = new List<Particle>(value); }
		}

		public void ClearParticles()
		{
			list.Clear();
		}

		internal override void EngineUpdate()
		{
			float dt = Time.deltaTime;
			if (emit)
			{
				due += Random.Range(minEmission, maxEmission) * dt;
				for (; due >= 1; due--)
				{
					Particle p = new Particle();
					p.position = transform.position;
					p.energy = p.startEnergy = Random.Range(minEnergy, maxEnergy);
					p.size = Random.Range(minSize, maxSize);
					p.color = Color.white;
					list.Add(p);
				}
			}
			for (int i = 0; i < list.Count; i++)
			{
				Particle p = list[i];
				p.position += p.velocity * dt;
				p.rotation += p.angularVelocity * dt;
				p.energy -= dt;
				list[i] = p;
			}
			list.RemoveAll(p => p.energy <= 0);
		}

		protected internal override Object Copy()
		{
			ParticleEmitter e = (ParticleEmitter)base.Copy();
			e.list = new List<Particle>(list);
			return e;
		}
	}

	public class ParticleRenderer : Renderer
	{
	}
}

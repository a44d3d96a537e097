/*
 * Sets the season's particle look and keeps particles in bounds. Level_Start clears the emitter
 * and sets its material and size range by season. Bounds runs every 0.5 s from Start. It removes
 * particles beyond y ±100 and turns back particles past x ±27 that are moving outward.
 */
using System;
using UnityEngine;

public class CubeParticles : MonoBehaviour
{
	private Particle[] _particles_stack;
	private Vector3 _particles_velocity;

	/// <summary>
	/// Minimum and maximum particle size for each season value.
	/// </summary>
	private static Range[] SIZE = new Range[] {
		new Range(3, 6),
		new Range(5, 10),
		new Range(1, 3),
		new Range(1, 3)
	};

	public Material[] materials = new Material[4];

	// Use this for initialization
	void Start ()
	{
		InvokeRepeating ("Bounds", 0, 0.5f);
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void Level_Start ()
	{
		particleEmitter.ClearParticles ();

		particleEmitter.renderer.material = materials[(int) Player.level.season];
		particleEmitter.minSize = SIZE [(int) Player.level.season].from;
		particleEmitter.maxSize = SIZE [(int) Player.level.season].to;
	}

	private void Bounds ()
	{
		_particles_stack = particleEmitter.particles;
		
		for (int i=0; i < _particles_stack.Length; i++)
		{
			if (_particles_stack[i].position.y > 100 || _particles_stack[i].position.y < -100)
			{
				// A negative energy makes the emitter drop the particle.
				_particles_stack[i].energy = -1;
			}
			else if (
			(_particles_stack[i].position.x > 27 && _particles_stack[i].velocity.x > 0) || 
			(_particles_stack[i].position.x < -27 && _particles_stack[i].velocity.x < 0))
			{
				_particles_velocity = _particles_stack[i].velocity;
				_particles_velocity.x *= -1;
				_particles_stack[i].velocity = _particles_velocity;
			}
		}
		
		// Edits to the fetched array only take effect once it is assigned back.
		particleEmitter.particles = _particles_stack;
	}
}

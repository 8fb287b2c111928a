/*
 * Drives a structure's break-up: Start gives each particle an outward velocity from a point below
 * the object, SetState releases particles in array order as the given rate drops, and FixedUpdate
 * steps released ones until each life ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class StructureExplosionAnimation : AObject
{
	public StructureParticle[] particles;
	public Vector3 gravity = Vector3.down * 9.8f;
	public Vector3 center = Vector3.down;
	public Interval force = new Interval(1, 5);
	public Interval lifeTime = new Interval(2, 3);
	public float rotateAngle = 180;
	List<StructureParticle> activeParticles = new List<StructureParticle>();
	int currentState;
	
	void Start()
	{
		Vector3 point = position + center;
		for (int i = 0; i < particles.Length; ++i)
		{
			StructureParticle part = particles[i];
			part.Init((part.position - point).normalized * force.random, lifeTime.random, gravity, rotateAngle);
		}
	}

	void FixedUpdate()
	{
		float deltaTime = Time.deltaTime;
		for (int i = 0; i < activeParticles.Count; )
		{
			if (activeParticles[i].UpdateParticle(deltaTime))
				++i;
			else
				activeParticles.RemoveAt(i);
		}
	}

	public void SetState(float rate, bool animate = true)
	{
		// Released count grows as rate falls; e.g. 10 particles at rate 0.7 gives 3, and
		// currentState keeps earlier ones from being added again.
		int num = (int)(particles.Length * Mathf.Clamp01(1 - rate));
		for (int i = currentState; i < num; ++i)
		{
			if (animate)
				activeParticles.Add(particles[i]);
			else
				particles[i].show = false;
		}

		currentState = num;
	}
}

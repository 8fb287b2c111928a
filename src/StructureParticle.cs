/*
 * A debris piece integrated by hand: Init sets impulse, spin axis, lifetime and gravity, and each
 * UpdateParticle advances a life timer, then moves and spins the piece until it lands or expires.
 */
using UnityEngine;

public class StructureParticle : AObject
{
	public float groundHeigth;
	public float mass = 1;
	
	float lifeTime;
	float rotateAngle;
	Vector3 gravity;
	Vector3 impulse;
	Vector3 rotateDirection;
	float timer;

	public bool UpdateParticle(float deltaTime)
	{
		if (UpdateLifeTimer(deltaTime))
		{
			UpdatePosition(deltaTime);
			UpdateRotation(deltaTime);
			return true;
		}

		return false;
	}

	void UpdatePosition(float deltaTime)
	{
		if (impulse != Vector3.zero)
		{
			// Gravity is scaled by mass; e.g. mass 2, gravity -9.8 and deltaTime 0.02 add about
			// -0.39 to impulse.y per step.
			impulse += gravity * mass * deltaTime;
			Vector3 newPosition = position + impulse * deltaTime;
			if (newPosition.y < groundHeigth)
			{
				newPosition.y = groundHeigth;
				// A zero impulse also stops all later movement and rotation.
				impulse = Vector3.zero;
			}
			position = newPosition;
		}
	}

	void UpdateRotation(float deltaTime)
	{
		if (rotateAngle > 0 && impulse != Vector3.zero)
		{
			goTransform.Rotate(rotateDirection * (rotateAngle / mass) * deltaTime, Space.World);
		}
	}

	bool UpdateLifeTimer(float deltaTime)
	{
		if (timer < lifeTime)
		{
			timer += deltaTime;
			if (timer > lifeTime)
			{
				// Returning false tells StructureExplosionAnimation to drop the piece.
				show = false;
				return false;
			}

			return true;
		}

		return false;
	}

	public void Init(Vector3 force, float lifeTime, Vector3 gravity, float rotateAngle)
	{
		impulse = force;
		rotateDirection = Random.rotation * force;
		this.lifeTime = lifeTime;
		this.gravity = gravity;
		this.rotateAngle = rotateAngle;
	}
}

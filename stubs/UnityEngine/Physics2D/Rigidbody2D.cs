// Stand-in for Unity's UnityEngine.Rigidbody2D: velocity, forces and gravity move the body in the
// fixed step (a kinematic one by its velocity only); Physics2D keeps it out of solid colliders
// that have no body or a kinematic one, with friction, and that is all the collision response
// there is.
using System;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public float mass = 1f;
		public float gravityScale = 1f;
		public bool isKinematic;
		[NonSerialized] public Vector2 velocity;
		// Degrees per second about z.
		[NonSerialized] internal float angularVelocity;
		[NonSerialized] Vector2 force;
		[NonSerialized] float torque;

		// Force mode: it acts over the next fixed step.
		public void AddForce(Vector2 force)
		{
			this.force += force;
		}

		public void AddForceAtPosition(Vector2 force, Vector2 position)
		{
			this.force += force;
			Vector2 arm = position - (Vector2)transform.position;
			torque += arm.x * force.y - arm.y * force.x;
		}

		public void AddTorque(float torque)
		{
			this.torque += torque;
		}

		// A kinematic body still moves by its velocity, but gravity and forces leave it alone.
		internal void Step(float deltaTime)
		{
			if (!isKinematic) {
				velocity += (Physics2D.gravity * gravityScale + force / mass) * deltaTime;
				angularVelocity += torque / Inertia() * Mathf.Rad2Deg * deltaTime;
			}
			force = Vector2.zero;
			torque = 0f;
			transform.position += (Vector3)(velocity * deltaTime);
			if (angularVelocity != 0f) {
				transform.rotation = Quaternion.Euler(0f, 0f, angularVelocity * deltaTime) * transform.rotation;
			}
		}

		// A solid box the size of the body's first collider.
		internal float Inertia()
		{
			Collider2D shape = GetComponentInChildren<Collider2D>();
			Vector3 size = shape != null ? shape.bounds.size : Vector3.zero;
			float inertia = mass * (size.x * size.x + size.y * size.y) / 12f;
			return inertia > 0f ? inertia : mass;
		}
	}
}

// Stand-in for Unity's 2D joints: they hold the values the game sets; a slider joint also holds its
// connected body to its line, a distance joint holds its two bodies at its distance, a hinge holds
// its anchor on the connected one, and a spring pulls its own body toward its connected anchor
// (Physics2D's step calls them); no other joint is solved.
using System;

namespace UnityEngine
{
	public class Joint2D : Behaviour
	{
		public Rigidbody2D connectedBody;
	}

	public class AnchoredJoint2D : Joint2D
	{
		public Vector2 anchor;
		public Vector2 connectedAnchor;
	}

	public class HingeJoint2D : AnchoredJoint2D
	{
		// This body's anchor and the connected anchor (a world point when no body is connected) are
		// brought to the same speed, then to the same place, by an impulse that moves each body by
		// its inverse mass and turns it about its centre by its inverse inertia (a kinematic body
		// by none).
		internal void Hold()
		{
			Rigidbody2D body = GetComponent<Rigidbody2D>();
			for (int pass = 0; pass < 2; pass++) {
				Vector2 point = transform.TransformPoint(anchor);
				Vector2 target = connectedBody != null ? (Vector2)connectedBody.transform.TransformPoint(connectedAnchor) : connectedAnchor;
				Vector2 arm = point - (Vector2)transform.position;
				Vector2 otherArm = connectedBody != null ? target - (Vector2)connectedBody.transform.position : Vector2.zero;
				Vector2 apart = pass == 0 ? Speed(connectedBody, otherArm) - Speed(body, arm) : target - point;
				// How far the anchors close per unit of impulse, as a symmetric 2x2 matrix.
				float[] k = new float[3];
				Add(body, arm, k);
				Add(connectedBody, otherArm, k);
				float det = k[0] * k[2] - k[1] * k[1];
				if (det == 0f) {
					return;
				}
				Vector2 impulse = new Vector2((k[2] * apart.x - k[1] * apart.y) / det, (k[0] * apart.y - k[1] * apart.x) / det);
				Apply(body, arm, impulse, pass == 1);
				Apply(connectedBody, otherArm, -impulse, pass == 1);
			}
		}

		static bool Moves(Rigidbody2D body)
		{
			return body != null && !body.isKinematic;
		}

		// The speed of the body's point at arm from its centre.
		static Vector2 Speed(Rigidbody2D body, Vector2 arm)
		{
			if (body == null) {
				return Vector2.zero;
			}
			float spin = body.angularVelocity * Mathf.Deg2Rad;
			return body.velocity + new Vector2(0f - arm.y, arm.x) * spin;
		}

		static void Add(Rigidbody2D body, Vector2 arm, float[] k)
		{
			if (!Moves(body)) {
				return;
			}
			float mass = 1f / body.mass;
			float turn = 1f / body.Inertia();
			k[0] += mass + turn * arm.y * arm.y;
			k[1] -= turn * arm.x * arm.y;
			k[2] += mass + turn * arm.x * arm.x;
		}

		// An impulse at the body's point at arm: on its speed, or (moving) on its place.
		static void Apply(Rigidbody2D body, Vector2 arm, Vector2 impulse, bool moving)
		{
			if (!Moves(body)) {
				return;
			}
			Vector2 shift = impulse / body.mass;
			float turn = (arm.x * impulse.y - arm.y * impulse.x) / body.Inertia() * Mathf.Rad2Deg;
			if (moving) {
				body.transform.position += (Vector3)shift;
				body.transform.rotation = Quaternion.Euler(0f, 0f, turn) * body.transform.rotation;
			} else {
				body.velocity += shift;
				body.angularVelocity += turn;
			}
		}
	}

	public class DistanceJoint2D : AnchoredJoint2D
	{
		public float distance;
		public bool maxDistanceOnly;

		// This body's anchor and the connected anchor (a world point when no body is connected) are
		// moved back to 'distance' apart (with maxDistanceOnly only when further), each body by its
		// share of their inverse masses (a kinematic body by none), and each loses its speed against
		// the joint.
		internal void Hold()
		{
			Rigidbody2D body = GetComponent<Rigidbody2D>();
			Vector2 point = transform.TransformPoint(anchor);
			Vector2 target = connectedBody != null ? (Vector2)connectedBody.transform.TransformPoint(connectedAnchor) : connectedAnchor;
			Vector2 off = target - point;
			float length = off.magnitude;
			float own = Share(body);
			float other = Share(connectedBody);
			if (length == 0f || (maxDistanceOnly && length <= distance) || own + other == 0f) {
				return;
			}
			// Toward the connected anchor when too far, away from it when too near.
			Vector2 pull = off * ((length - distance) / length / (own + other));
			Vector2 along = pull.normalized;
			if (own > 0f) {
				body.transform.position += (Vector3)(pull * own);
				body.velocity -= along * Mathf.Min(0f, body.velocity.x * along.x + body.velocity.y * along.y);
			}
			if (other > 0f) {
				connectedBody.transform.position -= (Vector3)(pull * other);
				connectedBody.velocity -= along * Mathf.Max(0f, connectedBody.velocity.x * along.x + connectedBody.velocity.y * along.y);
			}
		}

		static float Share(Rigidbody2D body)
		{
			return body != null && !body.isKinematic ? 1f / body.mass : 0f;
		}
	}

	public class SpringJoint2D : AnchoredJoint2D
	{
		public float distance;
		public float dampingRatio;
		public float frequency;

		// A damped spring of rest length 'distance' between this body's anchor and the connected
		// anchor (a world point when no body is connected): a force on this body over the next step.
		internal void Pull()
		{
			Rigidbody2D body = GetComponent<Rigidbody2D>();
			if (body == null) {
				return;
			}
			Vector2 point = transform.TransformPoint(anchor);
			Vector2 target = connectedBody != null ? (Vector2)connectedBody.transform.TransformPoint(connectedAnchor) : connectedAnchor;
			Vector2 off = target - point;
			float length = off.magnitude;
			Vector2 along = length > 0f ? off / length : Vector2.zero;
			float omega = 2f * Mathf.PI * frequency;
			Vector2 velocity = (connectedBody != null ? connectedBody.velocity : Vector2.zero) - body.velocity;
			float stretch = length - distance;
			float speed = velocity.x * along.x + velocity.y * along.y;
			body.AddForce(along * body.mass * (omega * omega * stretch + 2f * dampingRatio * omega * speed));
		}
	}

	public class SliderJoint2D : AnchoredJoint2D
	{
		public float angle;

		// The connected body's anchor is moved onto the line through this joint's anchor at its
		// angle (both in this object's space), and the body's velocity turned along the line.
		internal void Hold()
		{
			if (connectedBody == null) {
				return;
			}
			float radians = angle * Mathf.Deg2Rad;
			Vector2 along = transform.TransformDirection(new Vector3((float)Math.Cos(radians), (float)Math.Sin(radians), 0f));
			Vector2 origin = transform.TransformPoint(anchor);
			Vector2 point = connectedBody.transform.TransformPoint(connectedAnchor);
			Vector2 off = point - origin;
			connectedBody.transform.position += (Vector3)(origin + along * (off.x * along.x + off.y * along.y) - point);
			Vector2 velocity = connectedBody.velocity;
			connectedBody.velocity = along * (velocity.x * along.x + velocity.y * along.y);
		}
	}
}

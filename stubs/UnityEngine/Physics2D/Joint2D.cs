// Stand-in for Unity's 2D joints: they hold the values the game sets; a slider joint also holds its
// connected body to its line (Physics2D's step calls it); no other joint is solved.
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
	}

	public class DistanceJoint2D : AnchoredJoint2D
	{
	}

	public class SpringJoint2D : AnchoredJoint2D
	{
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

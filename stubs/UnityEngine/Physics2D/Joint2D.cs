// Stand-in for Unity's 2D joints: they hold the values the game sets; nothing is solved.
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
	}
}

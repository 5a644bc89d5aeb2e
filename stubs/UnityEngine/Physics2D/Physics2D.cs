// Stand-in for Unity's UnityEngine.Physics2D: plain bounds tests, no solver.
namespace UnityEngine
{
	public static class Physics2D
	{
		internal static void Step(float deltaTime)
		{
		}
	}

	public class Rigidbody2D : Component
	{
	}

	public class Collider2D : Component
	{
	}
}

// Stand-in for Unity's UnityEngine.Animator: parameters, states and clips that the host builds.
namespace UnityEngine
{
	public class Animator : Behaviour
	{
		internal static void UpdateAll(float deltaTime, float unscaledDeltaTime)
		{
		}
	}
}

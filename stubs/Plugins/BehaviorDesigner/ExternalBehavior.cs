// Stand-in for Behavior Designer's ExternalBehavior: a behavior tree asset. The game only names
// the type (SharedBtList carries a list of them); nothing of it is read or run.
namespace BehaviorDesigner.Runtime
{
	public class ExternalBehavior : UnityEngine.Object
	{
	}
}

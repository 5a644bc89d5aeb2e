// Stand-in for Behavior Designer's TaskStatus: what a task's step returns, and where a task stands.
namespace BehaviorDesigner.Runtime.Tasks
{
	public enum TaskStatus
	{
		Inactive,
		Failure,
		Success,
		Running
	}
}

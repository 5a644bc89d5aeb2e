// Stand-in for Behavior Designer's BehaviorManager: steps behavior trees. Every behavior of the
// game is stepped by its own script (Tick from an Update or FixedUpdate), as with the manager's
// manual update mode, so the manager steps none by itself.
using System.Collections.Generic;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
	public class BehaviorManager : MonoBehaviour
	{
		public static BehaviorManager instance;

		void Awake()
		{
			instance = this;
		}

		// One step of an enabled behavior: its tree wakes on the first, then runs from the root
		// until a task is still running or the root has finished; a finished tree starts again on
		// the next step.
		public void Tick(Behavior behavior)
		{
			if (behavior == null || !behavior.executing || behavior.RootTask == null) {
				return;
			}
			if (!behavior.awake) {
				behavior.Wake();
			}
			behavior.RootTask.Run();
		}

		// The running tasks of a behavior, from its root down to the task it waits on.
		public List<Task> GetActiveTasks(Behavior behavior)
		{
			return behavior.Tasks().FindAll(task => task.status == TaskStatus.Running);
		}

		// Completes a running task from outside (what it waited on is over): it ends with the
		// given status on its behavior's next step.
		public void Interrupt(Task task, TaskStatus status)
		{
			if (task.status == TaskStatus.Running) {
				task.interruption = status;
			}
		}
	}
}

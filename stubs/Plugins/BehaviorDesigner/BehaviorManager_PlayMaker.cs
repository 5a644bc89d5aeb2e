// Stand-in for Behavior Designer's PlayMaker bridge: an FSM reports its outcome to the behavior
// trees on its own object, whose task waiting on it then ends with that status.
using System.Collections.Generic;
using BehaviorDesigner.Runtime.Tasks;
using HutongGames.PlayMaker;

namespace BehaviorDesigner.Runtime
{
	public static class BehaviorManager_PlayMaker
	{
		public static void PlayMakerFinished(BehaviorManager manager, Fsm fsm, TaskStatus status)
		{
			foreach (Behavior behavior in fsm.GameObject.GetComponents<Behavior>()) {
				List<Task> running = manager.GetActiveTasks(behavior);
				if (running.Count > 0) {
					manager.Interrupt(running[running.Count - 1], status);
				}
			}
		}
	}
}

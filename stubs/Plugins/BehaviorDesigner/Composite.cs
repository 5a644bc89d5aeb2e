// Stand-in for Behavior Designer's Composite, Sequence and Selector: tasks that run their children
// in order within one step, a Sequence while they succeed, a Selector while they fail; a running
// child holds them there until the next step. A composite's conditional abort re-checks its
// conditional children while a task after them runs (Self: a later child of its own;
// LowerPriority: a later child of its parent; Both: either): one that now ends otherwise stops
// that task, and the run goes on from the composite's child or from the composite.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
	public enum AbortType
	{
		None,
		Self,
		LowerPriority,
		Both
	}

	[Serializable]
	public abstract class Composite : Task
	{
		[SerializeField] List<Task> children = new List<Task>();
		[SerializeField] AbortType abortType;
		[NonSerialized] int current;

		public List<Task> Children {
			get { return children; }
		}

		// The child status that moves on to the next child; any other ends the composite with it.
		internal abstract TaskStatus ContinueOn { get; }

		public override void OnStart()
		{
			current = 0;
		}

		internal override TaskStatus Execute()
		{
			if (current < children.Count && children[current].status == TaskStatus.Running) {
				Abort();
			}
			for (; current < children.Count; current++) {
				TaskStatus result = children[current].Run();
				if (result != ContinueOn) {
					return result;
				}
			}
			return ContinueOn;
		}

		// Before a running child steps on: the first earlier child whose conditions changed takes
		// over from it.
		void Abort()
		{
			for (int i = 0; i < current; i++) {
				Composite composite = children[i] as Composite;
				if ((Aborts(this, AbortType.Self) && Changed(children[i]))
					|| (Aborts(composite, AbortType.LowerPriority) && composite.ConditionsChanged())) {
					children[current].Stop();
					current = i;
					return;
				}
			}
		}

		static bool Aborts(Composite composite, AbortType type)
		{
			return composite != null && (composite.abortType == type || composite.abortType == AbortType.Both);
		}

		// The conditional children that ran in the composite's last run, run again.
		bool ConditionsChanged()
		{
			for (int i = 0; i <= current && i < children.Count; i++) {
				if (Changed(children[i])) {
					return true;
				}
			}
			return false;
		}

		// A conditional that ran is run again: true when it ends otherwise than it last did.
		static bool Changed(Task task)
		{
			TaskStatus last = task.status;
			return task is Conditional && task.Run() != last;
		}

		internal override void Stop()
		{
			foreach (Task child in children) {
				child.Stop();
			}
			base.Stop();
		}
	}

	[Serializable]
	public class Sequence : Composite
	{
		internal override TaskStatus ContinueOn {
			get { return TaskStatus.Success; }
		}
	}

	[Serializable]
	public class Selector : Composite
	{
		internal override TaskStatus ContinueOn {
			get { return TaskStatus.Failure; }
		}
	}
}

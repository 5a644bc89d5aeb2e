// Stand-in for Behavior Designer's Composite, Sequence and Selector: tasks that run their children
// in order within one step, a Sequence while they succeed, a Selector while they fail; a running
// child holds them there until the next step.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
	[Serializable]
	public abstract class Composite : Task
	{
		[SerializeField] List<Task> children = new List<Task>();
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
			for (; current < children.Count; current++) {
				TaskStatus result = children[current].Run();
				if (result != ContinueOn) {
					return result;
				}
			}
			return ContinueOn;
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

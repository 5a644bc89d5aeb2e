// Stand-in for Behavior Designer's Task, Action and Conditional: a node of a behavior tree. Its
// behavior wakes it once (OnAwake); each run starts it (OnStart), steps it (OnUpdate) while it
// returns Running, and ends it (OnEnd).
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
	[Serializable]
	public abstract class Task
	{
		[NonSerialized] protected GameObject gameObject;
		[NonSerialized] protected Transform transform;
		[NonSerialized] internal TaskStatus status;
		[NonSerialized] internal TaskStatus interruption;

		public virtual void OnAwake()
		{
		}

		public virtual void OnStart()
		{
		}

		public virtual TaskStatus OnUpdate()
		{
			return TaskStatus.Success;
		}

		public virtual void OnEnd()
		{
		}

		// Sent by the editor when a task is added or reset; never at run time.
		public virtual void OnReset()
		{
		}

		protected T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		protected GameObject GetDefaultGameObject(GameObject target)
		{
			return target == null ? gameObject : target;
		}

		internal void SetOwner(Behavior owner)
		{
			gameObject = owner.gameObject;
			transform = owner.transform;
		}

		// One step: a task that is not running starts first; it ends when the step returns anything
		// but Running, or with the status it was interrupted with.
		internal TaskStatus Run()
		{
			if (status != TaskStatus.Running) {
				status = TaskStatus.Running;
				OnStart();
			}
			TaskStatus result = interruption != TaskStatus.Inactive ? interruption : Execute();
			interruption = TaskStatus.Inactive;
			if (result != TaskStatus.Running) {
				Stop();
				status = result;
			}
			return result;
		}

		internal virtual TaskStatus Execute()
		{
			return OnUpdate();
		}

		internal virtual void Stop()
		{
			if (status == TaskStatus.Running) {
				status = TaskStatus.Inactive;
				OnEnd();
			}
		}
	}

	public abstract class Action : Task
	{
	}

	public abstract class Conditional : Task
	{
	}
}

// Stand-in for Behavior Designer's stock tasks that the game's tree layouts use: the Inverter
// decorator (a parent of one child, whose Success it ends with as Failure and the other way
// round), the conditionals that compare a shared variable with a value (Success when equal,
// null with null too) and the action that sends a message with a shared variable's value to an
// object (its own if none is given).
using System;

namespace BehaviorDesigner.Runtime.Tasks
{
	[Serializable]
	public class Inverter : Composite
	{
		internal override TaskStatus ContinueOn {
			get { return TaskStatus.Success; }
		}

		internal override TaskStatus Execute()
		{
			TaskStatus result = base.Execute();
			if (result == TaskStatus.Running) {
				return result;
			}
			return result == TaskStatus.Success ? TaskStatus.Failure : TaskStatus.Success;
		}
	}
}

namespace BehaviorDesigner.Runtime.Tasks.Basic.SharedVariables
{
	public class CompareSharedBool : Conditional
	{
		public SharedBool variable;
		public SharedBool compareTo;

		public override TaskStatus OnUpdate()
		{
			return variable.Value == compareTo.Value ? TaskStatus.Success : TaskStatus.Failure;
		}
	}

	public class CompareSharedTransform : Conditional
	{
		public SharedTransform variable;
		public SharedTransform compareTo;

		public override TaskStatus OnUpdate()
		{
			return variable.Value == compareTo.Value ? TaskStatus.Success : TaskStatus.Failure;
		}
	}
}

namespace BehaviorDesigner.Runtime.Tasks.Basic.UnityGameObject
{
	public class SendMessage : Action
	{
		public SharedGameObject targetGameObject;
		public SharedString message;
		public SharedVariable value;

		public override TaskStatus OnUpdate()
		{
			GetDefaultGameObject(targetGameObject.Value).SendMessage(message.Value, value.GetValue());
			return TaskStatus.Success;
		}
	}
}

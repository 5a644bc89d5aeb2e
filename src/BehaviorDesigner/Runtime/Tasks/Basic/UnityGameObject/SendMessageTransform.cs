/*
 * Sends a named message to a chosen Transform, or to the task's own Transform when none is set,
 * and then returns Success. OnReset clears the target and empties the message.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Basic.UnityGameObject
{
	[TaskDescription("Sends a message to the target Transform. Returns Success.")]
	[TaskCategory("Basic/Transform")]
	public class SendMessageTransform : Action
	{
		[Tooltip("The Transform that the task operates on. If null the task Transform is used.")]
		public SharedTransform targetTransform;
		[Tooltip("The message to send")]
		public SharedString message;
		
		public override TaskStatus OnUpdate()
		{
			// Falls back to the owning task's transform when the shared target holds null.
			var transform = targetTransform.Value != null ? targetTransform.Value : this.transform;
			transform.SendMessage(message.Value);
			return TaskStatus.Success;
		}

		public override void OnReset()
		{
			targetTransform = null;
			message = string.Empty;
		}
	}
}

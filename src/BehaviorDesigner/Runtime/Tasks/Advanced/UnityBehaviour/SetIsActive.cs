/*
 * Activates or deactivates either a named child or the task's own game object, chosen once at
 * awake, according to a shared flag each tick.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Advanced.UnityBehaviour
{
	[TaskDescription("Attempts to set a GameObject by strings at run-time if it exists"), TaskCategory("Advanced/GameObject")]
	public class SetIsActive : Action
	{
		[SerializeField, Tooltip("Attempts to find a child object if supplied")]
		private SharedString childObject;

		[RequiredField, Tooltip("Disable or enable the component"), SerializeField]
		private SharedBool setEnabled;

		GameObject go;

		public override void OnAwake()
		{
			// A null name selects the task's own object.
			if (childObject.Value != null)
			{
				Transform child = transform.FindChild(childObject.Value);
				// If no child matches, go stays null and every update then succeeds without
				// changing anything.
				go = child != null ? child.gameObject : null;
			}
			else
				go = transform.gameObject;
		}

		public override TaskStatus OnUpdate()
		{
			if (go != null)
				go.SetActive(setEnabled.Value);

			return TaskStatus.Success;
		}

		public override void OnReset()
		{
			childObject = null;
			setEnabled = null;
		}
	}
}

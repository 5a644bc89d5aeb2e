/*
 * Succeeds while the CombatApi has its on flag set; that component is found at awake through the
 * object named CombatApi(Clone). If that object is absent, an error is logged and every update
 * fails.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskDescription("Check if combat is currently active")]
	[TaskCategory("World State")]
	public class IsCombat : Conditional
	{

		CombatApi combat;

		public override void OnAwake ()
		{
			GameObject combatObject = GameObject.Find("CombatApi(Clone)");

			if ( combatObject == null)
			{
				Debug.LogError("Failed to find CombatApi");
				return;
			}

			combat = combatObject.GetComponent<CombatApi>();
		}

		override public TaskStatus OnUpdate ()
		{
			if(combat != null)
			{
				if (combat.on)
				{
					return TaskStatus.Success;
				}
			}
			
			
			return TaskStatus.Failure;
		}
	}
}

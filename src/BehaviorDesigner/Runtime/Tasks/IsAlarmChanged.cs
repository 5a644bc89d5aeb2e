/*
 * Treats the alarm as raised whenever EncounterContainer's static activeUnits collection is
 * non-empty, and succeeds when that differs from the shared alarmStatus bool.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
namespace BehaviorDesigner.Runtime.Tasks
{
	[TaskCategory("Advanced/Enemy")]
    [TaskDescription("Check if the alarm has changed from its previous value?")]
    public class IsAlarmChanged : Conditional
    {
		[SerializeField]
		private SharedBool alarmStatus;
        override public TaskStatus OnUpdate()
        {
			bool currStatus = EncounterContainer.activeUnits.Count > 0;
			
			if( currStatus != alarmStatus.Value)
			{
				return TaskStatus.Success;
			}
			return TaskStatus.Failure;
        }
    }
}

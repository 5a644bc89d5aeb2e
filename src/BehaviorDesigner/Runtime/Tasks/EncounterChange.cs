/*
 * Condition that compares a shared bool with the alarm state of the EncounterContainer on this
 * object's parent and succeeds when they differ. The container is found once at awake.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskCategory("Advanced/Enemy")]
    [TaskDescription("Check if the alarm has been triggered on the encounter area")]
    public class EncounterChange : Conditional
    {
        private EncounterContainer encounter;

        [SerializeField]
        private SharedBool status;

        public override void OnAwake()
        {
            // The parent must carry an EncounterContainer; without one OnUpdate fails.
            encounter = transform.parent.GetComponent<EncounterContainer>();
            if (encounter == null)
            {
                Debug.LogWarning(string.Format("No EncounterContainer detected wrapping '{0}', fix this", gameObject.name));
            }
        }

        override public TaskStatus OnUpdate()
        {
            if (encounter == null)
                return TaskStatus.Failure;
            // Example: status false while the alarm is raised gives Success, showing that the
            // stored value is out of date; equal values give Failure.
            if (status.Value != encounter.IsAlarm())
            {
                return TaskStatus.Success;
            }
            return TaskStatus.Failure;
            

        }
    }
}

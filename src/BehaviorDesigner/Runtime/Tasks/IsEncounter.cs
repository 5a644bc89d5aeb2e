/*
 * Succeeds while the EncounterContainer on this object's parent reports its alarm raised. The
 * container is looked up once at awake; when it is absent, a warning names the object and every
 * update fails.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskCategory("Advanced/Enemy")]
    [TaskDescription("Check if the alarm has been triggered on the encounter area")]
    public class IsEncounter : Conditional
    {
        private EncounterContainer encounter;

     

   

        public override void OnAwake()
        {
            
            // transform.parent is used directly, so the object needs a parent when it awakes.
            encounter = transform.parent.GetComponent<EncounterContainer>();
            if(encounter == null)
            {
                Debug.LogWarning(string.Format("No EncounterContainer detected wrapping '{0}', fix this", gameObject.name));
            }
        }

        override public TaskStatus OnUpdate()
        {
            if(encounter != null && encounter.IsAlarm())
            {
                return TaskStatus.Success;
            }
            return TaskStatus.Failure;
            

        }
    }
}

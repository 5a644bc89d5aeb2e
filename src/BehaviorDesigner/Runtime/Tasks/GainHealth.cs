/*
 * Succeeds when the Stats health on this object is above the shared prevHealth value, so equal or
 * lower health fails. Stats is cached at awake.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskCategory("Advanced/Health")]
    [TaskDescription("Only triggers if health has been gained")]
    public class GainHealth : Conditional
    {
        private Stats stats;
        public SharedInt prevHealth;

        override public void OnAwake()
        {
            stats = transform.GetComponent<Stats>();
        }

        override public TaskStatus OnUpdate()
        {
            if(prevHealth.Value < stats.health)
            {
                return TaskStatus.Success;
            }
            return TaskStatus.Failure;
        }

    }
}

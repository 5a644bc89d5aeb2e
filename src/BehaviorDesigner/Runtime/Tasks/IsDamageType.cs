/*
 * Succeeds when the Stats on this object last recorded a damage type equal to the configured one.
 * A missing Stats component makes every update fail rather than throw.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskCategory("Advanced/Health")]
    [TaskDescription("Check if combat is currently active")]
    public class IsDamageType : Conditional
    {

        private Stats stats;

        [SerializeField]
        private DamageType damageType;

        override public void OnAwake()
        {
            stats = transform.GetComponent<Stats>();

        }

        override public TaskStatus OnUpdate()
        {
            if (stats != null)
            {
                // prevDamageType is read on every tick, so the condition keeps succeeding until
                // Stats records a different type.
                if (stats.prevDamageType == damageType)
                {
                    return TaskStatus.Success;
                }
            }


            return TaskStatus.Failure;
        }
    }
}

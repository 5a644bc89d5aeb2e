/*
 * Heals a unit's Stats by a shared amount, clamping the result to healthMax. It falls back to the
 * task's own transform when no target is set, and fails with a logged error if the chosen object
 * has no Stats.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Advanced.Pathfinding
{
    [TaskCategory("Advanced/Health")]
    [TaskDescription("Give X amount of health to a specific object. Takes into account maximum health values")]
    public class GiveHealth : Action
    {

        [SerializeField]
        [Tooltip("Unit to give health. Leave blank for self")]
        [RequiredField]
        private SharedTransform targetTransform;

        [SerializeField]
        [Tooltip("Amount of health to heal, caped by max health on unit")]
        [RequiredField]
        private SharedInt health;


        override public TaskStatus OnUpdate()
        {
            Transform target = targetTransform != null && targetTransform.Value != null ? targetTransform.Value : transform;
            Stats stats = target.GetComponent<Stats>();

            if (stats == null)
            {
                Debug.LogError("Target object does not have a Stats component");
                return TaskStatus.Failure;
            }

            int newHealth = stats.health;
            newHealth += health.Value;
            // Example: health 8, healthMax 10 and amount 5 give 13, which is clamped to 10. Only
            // the upper bound is clamped, so a negative amount is applied as it is.
            if(newHealth > stats.healthMax)
            {
                newHealth = stats.healthMax ;
            }
            stats.health = newHealth;
            return TaskStatus.Success;
        }

        override public void OnReset()
        {
            targetTransform = null;
            health = 1;
        }
    }
}

/*
 * Succeeds while the Stats on this object has its fire flag set and fails otherwise; Stats is
 * cached at awake.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
public class IsBurning : Conditional
{
    private Stats stats;

    override public void OnAwake()
    {
        stats = transform.GetComponent<Stats>();
    }

    override public TaskStatus OnUpdate()
    {
        if(stats.fire)
        {
            return TaskStatus.Success;
        }

        return TaskStatus.Failure;
    }
}

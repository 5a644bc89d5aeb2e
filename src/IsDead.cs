using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

/// <summary>
/// Zero and negative health both count as dead.
/// </summary>
public class IsDead : Conditional
{
    private Stats stats;

    override public void OnAwake()
    {
        // cache the components
        stats = transform.GetComponent<Stats>();
    }
    override public TaskStatus OnUpdate()
    {
        // return success if our health is zero
        if (stats.health <= 0)
        {
            return TaskStatus.Success;
        }
        
        return TaskStatus.Failure;
    }

}

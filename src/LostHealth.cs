/*
 * Mirror of GainHealth: succeeds when the Stats health on this object has dropped below the shared
 * prevHealth value, so equal or higher health fails.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;
public class LostHealth : Conditional
{
    private Stats stats;
    public SharedInt prevHealth;

    override public void OnAwake()
    {
        stats = transform.GetComponent<Stats>();
    }

    override public TaskStatus OnUpdate()
    {
        if(prevHealth.Value > stats.health)
        {
            return TaskStatus.Success;
        }

        return TaskStatus.Failure;
    }
}

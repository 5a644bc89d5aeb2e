/*
 * Reads health from the Stats on a shared GameObject or Transform and stores it either raw or as a
 * fraction of healthMax. Fails if neither field yields a Stats component.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
public class GetHealth : Action
{
    [SerializeField]
    private SharedGameObject go;
    [SerializeField]
    private SharedTransform trans;
    [Tooltip("Returns a percentage value of health / maxHealth")]
    [SerializeField]
    private bool getPercent;

    [SerializeField]
    private SharedFloat storeResult;

    override public TaskStatus OnUpdate()
    {
        Stats stats = null;

        if (go.Value != null)
        {
            stats = go.Value.GetComponent<Stats>();
        }

        // The transform is checked second, so when both are set its Stats wins.
        if (trans.Value != null)
        {
            stats = trans.Value.GetComponent<Stats>();
        }

        if ( stats == null)
        {
            return TaskStatus.Failure;
        }
        
        if (getPercent)
        {
            // Example: health 3 of healthMax 4 stores 0.75; without the casts, integer division
            // would give 0.
            storeResult.Value = (float)stats.health / (float)stats.healthMax;
        }
        else
        {
            storeResult.Value = stats.health;
        }

        return TaskStatus.Success;
    }
}

/*
 * A conditional that checks entities from EntityTypeApi's friendly or enemy list. It succeeds for
 * the first entity that is very close, or that a line cast reaches within the view distance, and
 * stores that entity in target. If no entity qualifies, it fails.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using System.Collections.Generic;
using UnityEngine;


public class WithinSight : Conditional {
	[SerializeField] SharedFloat viewDistance;
	[SerializeField] LayerMask whatIsTarget;

	// Choose from a list of targets
	[SerializeField] bool targetEnemy;
	[SerializeField] bool targetFriendly;

    private EntityTypeApi entityType;
	CharacterAPI character;
	List<GameObject> possibleTargets;

	// The target object
	public SharedTransform target;

	// Proximal detection
	float minimalDistance = 2f;

	public override void OnAwake()
	{
		possibleTargets = new List<GameObject>();
		character = transform.GetComponent<CharacterAPI>();
		entityType = GameObjectExt.FindClone("_Shared/EntityTypeApi").GetComponent<EntityTypeApi>();
	}

	public override TaskStatus OnUpdate()
	{
		UpdateTargets();
		for (int i = 0, l = possibleTargets.Count; i < l; ++i) {
		    if (withinSight(possibleTargets[i].transform)) {
		        target.Value = possibleTargets[i].transform;
				return TaskStatus.Success;
			}
		}
		return TaskStatus.Failure;
	}

	/// <summary>
	/// targetFriendly wins when both flags are set; with neither set, possibleTargets keeps its
	/// last list, which starts empty.
	/// </summary>
	void UpdateTargets() {
		// Get a list of GameObjects from friendly or enemy lists
		if (targetFriendly) {
			possibleTargets = entityType.GetType(EntityType.friendly);
		} else if (targetEnemy) {
			possibleTargets = entityType.GetType(EntityType.enemy);
		}
	}

	bool withinSight(Transform targetTransform)
    {
        // Anything closer than minimalDistance counts as seen without a line cast.
        if (Vector3.Distance(targetTransform.position, transform.position) < minimalDistance) {
            return true;
        }
        RaycastHit2D hit = Physics2D.Linecast(transform.position, targetTransform.position, character.whatIsVisible);
        // The line cast stops at the first collider on the character's visible layers, so the
        // target counts only when nothing on those layers lies in between.
        if (hit.transform == targetTransform && hit.distance <= viewDistance.Value) {
            return true;
        }
        return false;
    }
}

/*
 * Finds the tagged game object nearest to this one and stores its transform. It fails when nothing
 * carries the tag or when the nearest object lies beyond maxDistance. The search scans every
 * tagged object on each tick.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Advanced.UnityGameObject
{
	[TaskCategory("Advanced/GameObject"), TaskDescription("Gets the nearest element with a specific tag. Returns failure if no tag exists")]
	public class GetNearestTag : Action
	{
		[SerializeField, Tooltip("String of the desired tag"), RequiredField]
		private SharedString tag;

		[SerializeField, Tooltip("Items beyond this distance will be ignored"), RequiredField]
		private SharedFloat maxDistance;

		[SerializeField, RequiredField]
		private SharedTransform storeTransform;

		public override TaskStatus OnUpdate()
		{
			var hits = GameObject.FindGameObjectsWithTag(tag.Value);

			// Fails when nothing carries the tag.
			if (hits.Length == 0)
				return TaskStatus.Failure;

			var nearest = hits[0];
			// Starting from the first hit, a later hit replaces the candidate only when strictly
			// closer, so ties keep the earlier object; distances 4, 2, 2 pick the second.
			for (int i = 1; i < hits.Length; i++)
			{
				float nearestDistance = Vector3.Distance(transform.position, nearest.transform.position);
				float distance = Vector3.Distance(transform.position, hits[i].transform.position);

				if (distance < nearestDistance)
					nearest = hits[i];
			}

			// Items beyond maxDistance are ignored: with the nearest beyond it, none is in range.
			if (Vector3.Distance(transform.position, nearest.transform.position) > maxDistance.Value)
				return TaskStatus.Failure;

			storeTransform.Value = nearest.transform;

			return TaskStatus.Success;
		}

		public override void OnReset()
		{
			tag = null;
			// Only the value is reset here, so the shared variable object must already exist.
			maxDistance.Value = 10.0f;
			storeTransform = null;
		}
	}
}

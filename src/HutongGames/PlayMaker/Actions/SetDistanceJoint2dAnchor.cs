/*
 * Moves a DistanceJoint2D's connected anchor to the current world position of a second object. It
 * resolves both owner targets, checks for the joint and then finishes in the same step.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Physics 2d")]
	[Tooltip("Allows you to sync a distance joint to a particular point")]
	// ReSharper disable once CheckNamespace
	public class SetDistanceJoint2dAnchor : FsmStateAction {
		[RequiredField]
		public FsmOwnerDefault gameObjectWithJoint;

		[RequiredField]
		[Tooltip("Target location to connect the joint's anchor, empty object recommended")]
		public FsmOwnerDefault gameObjectAnchor;

		public override void Reset()
		{
			gameObjectWithJoint = null;
			gameObjectAnchor = null;
		}

		public override void OnEnter()
		{
			SetDistanceJointAnchor();
			Finish();
		}
		
		private void  SetDistanceJointAnchor(){
			var jointGO = Fsm.GetOwnerDefaultTarget(gameObjectWithJoint);
			var joint = jointGO.GetComponent<DistanceJoint2D>();
			var anchor = Fsm.GetOwnerDefaultTarget(gameObjectAnchor);
			
			// A missing joint only logs an error, and the action still finishes.
			if (joint == null) {
				LogError ("Missing distance joint component");
				return;
			}

			// Assigning the Vector3 position to the Vector2 anchor drops z. Later movement of the
			// anchor object is not followed.
			joint.connectedAnchor = anchor.transform.position;
		}
	}
}

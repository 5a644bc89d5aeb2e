/*
 * Casts a 2D physics ray and reports hits and misses as separate events. The ray starts at an
 * optional object's position plus fromPosition and points along a direction in world space or the
 * object's local space. Layer and depth filters limit what it can hit. OnEnter caches the origin
 * transform and casts once. With repeatInterval above zero, OnUpdate counts frames down and casts
 * again each time the counter reaches zero, and DoRaycast reloads the counter. Hit data is written
 * only on a hit, while storeDidHit is set every cast. Optional debug drawing shows the cast line.
 */
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions {
	[ActionCategory("Physics 2d")]
	[Tooltip("Same as RayCast2d execept capable of detecting the lack of a RayCast hit")]
	public class RayCast2dExt : FsmStateAction {
		
		[ActionSection("Setup")]
		
		[Tooltip("Start ray at game object position. \nOr use From Position parameter.")]
		public FsmOwnerDefault fromGameObject;
		
		[Tooltip("Start ray at a vector2 world position. \nOr use Game Object parameter.")]
		public FsmVector2 fromPosition;
		
		[Tooltip("A vector2 direction vector")]
		public FsmVector2 direction;

		[Tooltip("Cast the ray in world or local space. Note if no Game Object is specified, the direction is in world space.")]
		public Space space;

		[Tooltip("The length of the ray. Set to -1 for infinity.")]
		public FsmFloat distance;
		
		[Tooltip("Only include objects with a Z coordinate (depth) greater than this value. leave to none for no effect")]
		public FsmInt minDepth;

		[Tooltip("Only include objects with a Z coordinate (depth) less than this value. leave to none")]
		public FsmInt maxDepth;

		[ActionSection("Result")]

		[UIHint(HutongGames.PlayMaker.UIHint.Variable)]
		[Tooltip("Event to send if the ray hits an object.")]
		public FsmEvent hitEvent;

		[UIHint(HutongGames.PlayMaker.UIHint.Variable)]
		[Tooltip("Event to send if the ray doesn't hit an object.")]
		public FsmEvent missEvent;

		[UIHint(HutongGames.PlayMaker.UIHint.Variable)]
		[Tooltip("Set a bool variable to true if hit something, otherwise false.")]
		public FsmBool storeDidHit;

		[UIHint(HutongGames.PlayMaker.UIHint.Variable)]
		[Tooltip("Store the game object hit in a variable.")]
		public FsmGameObject storeHitObject;

		[UIHint(HutongGames.PlayMaker.UIHint.Variable)]
		[Tooltip("Get the 2d position of the ray hit point and store it in a variable.")]
		public FsmVector2 storeHitPoint;

		[UIHint(HutongGames.PlayMaker.UIHint.Variable)]
		[Tooltip("Get the 2d normal at the hit point and store it in a variable.")]
		public FsmVector2 storeHitNormal;
		
		[UIHint(HutongGames.PlayMaker.UIHint.Variable)]
		[Tooltip("Get the distance along the ray to the hit point and store it in a variable.")]
		public FsmFloat storeHitDistance;

		[ActionSection("Filter")]

		[Tooltip("Set how often to cast a ray. 0 = once, don't repeat; 1 = everyFrame; 2 = every other frame... \nSince raycasts can get expensive use the highest repeat interval you can get away with.")]
		public FsmInt repeatInterval;

		[UIHint(HutongGames.PlayMaker.UIHint.Layer)]
		[Tooltip("Pick only from these layers.")]
		public FsmInt[] layerMask;

		[Tooltip("Invert the mask, so you pick from all layers except those defined above.")]
		public FsmBool invertMask;

		[ActionSection("Debug")]

		[Tooltip("The color to use for the debug line.")]
		public FsmColor debugColor;

		[Tooltip("Draw a debug line. Note: Check Gizmos in the Game View to see it in game.")]
		public FsmBool debug;

		/// <summary>
		/// Transform that supplies the origin offset and the local-space rotation. It stays null
		/// when no game object resolves, which makes the ray purely world-space.
		/// </summary>
		private Transform _trans;
		/// <summary>
		/// Frames left until the next cast. DoRaycast reloads it from repeatInterval.
		/// </summary>
		private int repeat;

		public override void Reset() {
			fromGameObject = null;
			fromPosition = new FsmVector2 {UseVariable = true};
			direction = new FsmVector2 {UseVariable = true};
			space = Space.Self;
			minDepth = new FsmInt { UseVariable = true };
			maxDepth = new FsmInt { UseVariable = true };
			distance = 100;
			hitEvent = null;
			storeDidHit = null;
			storeHitObject = null;
			storeHitPoint = null;
			storeHitNormal = null;
			storeHitDistance = null;
			repeatInterval = 1;
			layerMask = new FsmInt[0];
			invertMask = false;
			debugColor = Color.yellow;
			debug = false;
		}

		public override void OnEnter() {
			var go = Fsm.GetOwnerDefaultTarget(fromGameObject);
			if (go != null) {
				_trans = go.transform;
			}
			DoRaycast();

			// An interval of 0 means a single cast on entry, after which the action ends.
			if (repeatInterval.Value == 0) {
				Finish();
			}
		}

		public override void OnUpdate() {
			// With an interval of 2, DoRaycast sets repeat to 2. The first update takes it to 1
			// and the second to 0 and casts, so the ray fires every other frame.
			repeat--;
			if (repeat == 0) {
				DoRaycast();
			}
		}


		private void DoRaycast() {
			// The counter reloads before any early return, so a zero distance still keeps the
			// repeat timing.
			repeat = repeatInterval.Value;

			// A distance of exactly 0 casts nothing: no events are sent and no stored values
			// change.
			if (distance.Value == 0) return;

			// fromPosition acts as an offset added to the object's x and y. With no object it is
			// the absolute world origin.
			var orgVector = fromPosition.Value;
			if (_trans != null) {
				orgVector.x += _trans.position.x;
				orgVector.y += _trans.position.y;
			}

			// Any negative distance, such as -1, becomes an unbounded ray. Positive values are
			// used as given.
			float dist = Mathf.Infinity;
			if (distance.Value > 0)
				dist = distance.Value;

			var dirVector = direction.Value.normalized;
			// In Self space the raw direction is rotated by the transform, so (1,0) points along
			// the object's local right. Only x and y are kept.
			if (_trans != null && space == Space.Self) {
				var worldDirection = _trans.TransformDirection(new Vector3(direction.Value.x, direction.Value.y, 0));
				dirVector.x = worldDirection.x;
				dirVector.y = worldDirection.y;
			}

			RaycastHit2D hit;

			//Raycast
			if (minDepth.IsNone && maxDepth.IsNone) {
				hit = Physics2D.Raycast(orgVector,dirVector,dist,ActionHelpers.LayerArrayToLayerMask(layerMask,invertMask.Value));
			}
			else {
				// An unset bound becomes an infinite limit. Setting only minDepth = 0 therefore
				// filters to z from 0 upward with no upper cap.
				var minD = minDepth.IsNone ? Mathf.NegativeInfinity : minDepth.Value;
				var maxD = maxDepth.IsNone ? Mathf.Infinity : maxDepth.Value;

				// The layer array becomes one LayerMask. invertMask selects every layer except the
				// listed ones.
				hit = Physics2D.Raycast(orgVector,dirVector,dist,ActionHelpers.LayerArrayToLayerMask(layerMask,invertMask.Value),minD,maxD);
			}

			//Record last RaycastHit for potential future use
			PlayMakerUnity2d.RecordLastRaycastHitInfo(Fsm, hit);

			// A cast with no hit returns a result whose collider is null, which is why the
			// collider decides hit versus miss.
			var hitFlag = hit.collider != null;
			storeDidHit.Value = hitFlag;
			if (hitFlag) {
				storeHitObject.Value = hit.collider.gameObject;
				storeHitPoint.Value = hit.point;
				storeHitNormal.Value = hit.normal;
				storeHitDistance.Value = hit.distance;

				// Hit details are written before the event fires, so states reached by the event
				// can read them.
				Fsm.Event(hitEvent);
			}
			else {
				// On a miss the earlier hit object, point, normal and distance are left unchanged.
				Fsm.Event (missEvent);
			}

			if (debug.Value) {
				// Unbounded rays are drawn 1000 units long.
				var drawDistance = Mathf.Min(dist, 1000);		// can't use infinity
				var start = new Vector3(orgVector.x, orgVector.y, 0);
				var dir = new Vector3(dirVector.x, dirVector.y, 0);
				var end = start + dir * drawDistance;
				Debug.DrawLine(start, end, debugColor.Value);
			}
		}
	}
}

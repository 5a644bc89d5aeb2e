using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Pathfinding;
using Astar;
using Companion;

namespace Ai {
	/// <summary>
	/// Moves its object along the paths of the platform map: it walks to each point, and hands each
	/// jump, ladder and stair link to its controller. The tree's tasks and the FSM's actions set its
	/// destination, stop it and teleport it. Movers set the position, so no dynamic Rigidbody2D.
	/// </summary>
	[RequireComponent(typeof(PlatformSeeker), typeof(MoveController), typeof(Flipper))]
	[RequireComponent(typeof(JumpController), typeof(LadderController), typeof(StairController))]
	public class AiMovePlatform : MonoBehaviour {
		[HideInInspector] public bool stop;
		[HideInInspector] public bool teleporting;
		[SerializeField] private MovementType movementType;
		[Tooltip("DownwardRaycast heads for the ground under the destination, Exact for the destination itself")]
		[SerializeField] private TargetFollowType followType;
		[SerializeField] private LayerMask whatIsGround;
		[SerializeField] private Anim.State animTeleportOut, animTeleportIn;

		private PlatformSeeker seeker;
		private MoveController move;
		private JumpController jump;
		private LadderController ladder;
		private StairController stairs;
		private Flipper flipper;

		private Vector3 destination;
		private GraphNode goal;
		private LinkPath path;
		private List<LinkPoint> points;
		private int index;
		private Vector3 origin;
		private bool linking, repath;

		void Awake() {
			seeker = GetComponent<PlatformSeeker>();
			move = GetComponent<MoveController>();
			jump = GetComponent<JumpController>();
			ladder = GetComponent<LadderController>();
			stairs = GetComponent<StairController>();
			flipper = GetComponent<Flipper>();
		}

		void OnEnable() {
			stop = false;
		}

		// Movers set the position and no gravity acts: a companion put down in the air (at the
		// player's side) stands on the ground under it, as a teleport does.
		void Start() {
			transform.position = GetTarget(transform.position);
		}

		/// <summary>
		/// Called every tick: a new path only when the destination is on another node than the
		/// path it has (or had when it failed); while a link runs, once it ends.
		/// </summary>
		public void SetDestination(Vector3 destination) {
			this.destination = destination;
			if (!enabled || teleporting) {
				return;
			}
			stop = false;
			GraphNode node = AstarPath.active.graphs[0].GetNearest(GetEnd());
			if (path != null && !path.error && node == goal) {
				return;
			}
			goal = node;
			if (linking) {
				repath = true;
				return;
			}
			FindPath();
		}

		void FindPath() {
			repath = false;
			path = seeker.GetPath(transform.position + Vector3.up * 0.5f, GetEnd(), OnLinkPath);
		}

		// As the path starts from the cell over its feet, it ends in the cell over the target.
		Vector3 GetEnd() {
			return GetTarget(destination) + Vector3.up * 0.5f;
		}

		void OnLinkPath(LinkPath p) {
			points = p.error ? null : p.points;
			index = 1;
			origin = transform.position;
		}

		Vector3 GetTarget(Vector3 position) {
			if (followType == TargetFollowType.DownwardRaycast) {
				RaycastHit2D hit = Physics2D.Raycast(position, Vector2.up * -1, Mathf.Infinity, whatIsGround);
				if (hit.collider != null) {
					return hit.point;
				}
			}
			return position;
		}

		/// <summary>
		/// Immediate also freezes a jump, a ladder or stairs where it is, in mid-air too; else a
		/// running link ends and the mover stays there.
		/// </summary>
		public void Stop(bool immediate) {
			stop = true;
			points = null;
			path = null;
			repath = false;
			if (immediate) {
				jump.Stop();
				ladder.Stop();
				stairs.Stop();
				linking = false;
			}
		}

		public void Teleport(Vector3 position, Callback callback) {
			Stop(true);
			teleporting = true;
			StartCoroutine(TeleportTo(position, callback));
		}

		IEnumerator TeleportTo(Vector3 position, Callback callback) {
			animTeleportOut.Play(move.anim);
			yield return null;
			while (!animTeleportOut.IsComplete(move.anim)) {
				yield return null;
			}
			transform.position = GetTarget(position);
			movementType = MovementType.Ground;
			animTeleportIn.Play(move.anim);
			yield return null;
			while (!animTeleportIn.IsComplete(move.anim)) {
				yield return null;
			}
			teleporting = false;
			stop = false;
			callback();
		}

		void FixedUpdate() {
			if (stop || teleporting || linking || points == null) {
				return;
			}
			if (index >= points.Count) {
				points = null;
				return;
			}
			LinkPoint point = points[index];
			if (point.type == LinkType.Move || point.type == LinkType.Undefined) {
				Walk(point.pos);
				return;
			}
			// A link that can't start ends the path; one that ends at once has already gone on.
			linking = true;
			if (!StartLink(point)) {
				linking = false;
				points = null;
			}
		}

		bool StartLink(LinkPoint point) {
			switch (point.type) {
				case LinkType.LadderOn:
					movementType = MovementType.Ladder;
					return ladder.SetJumpOn(point.pos, OnLinkDone);
				case LinkType.LadderOff:
					movementType = MovementType.Ground;
					return ladder.SetJumpOff(point.pos, OnLinkDone);
				case LinkType.StairOn:
				case LinkType.StairOff:
					// The steps go the way it faces, up or down to the stair's other end.
					flipper.FaceTarget(point.pos);
					movementType = MovementType.Stairs;
					return stairs.SetSteps(point.pos, OnStairsDone);
				default:
					return jump.SetPos(point.pos, OnLinkDone);
			}
		}

		void Walk(Vector3 target) {
			bool reached = movementType == MovementType.Ladder
				? Mathf.Abs(target.y - transform.position.y) <= 0.1f
				: !move.IsPassed(origin, target) || Mathf.Abs(target.x - transform.position.x) < 0.01f;
			if (reached) {
				Next();
				return;
			}
			flipper.FaceTarget(target);
			if (movementType == MovementType.Ladder) {
				move.LadderMove(target);
			} else if (movementType == MovementType.Stairs) {
				move.SmoothMoveStairs(target);
			} else {
				move.SmoothMove(target);
			}
		}

		void Next() {
			index++;
			origin = transform.position;
		}

		void OnStairsDone() {
			movementType = MovementType.Ground;
			OnLinkDone();
		}

		void OnLinkDone() {
			linking = false;
			if (stop || !enabled) {
				return;
			}
			Next();
			if (repath) {
				FindPath();
			}
		}
	}
}

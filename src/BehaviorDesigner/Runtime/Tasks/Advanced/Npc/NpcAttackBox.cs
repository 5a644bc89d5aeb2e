/*
 * Runs an NPC attack. OnStart arms the first child HitBox with force and damage, launches the body
 * along its heading and plays an animator state taken from the shared graphics object. OnUpdate
 * then keeps the task running until that state has been entered and then left.
 */
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks.Advanced.Npc
{
	[TaskCategory("Advanced/Npc"), TaskDescription("Executes an attack animation with attack properties")]
	public class NpcAttackBox : Action
	{
		Animator anim;
		HitBox hitbox;
		Flipper flip;
		UnityEngine.Rigidbody2D r2d;

		[SerializeField]
		private SharedGameObject graphics;
		[SerializeField]
		private SharedVector2 npcVelocity;
		[SerializeField]
		private SharedVector2 hitVelocity;
		[SerializeField]
		private SharedInt baseDamage = 1;
		[SerializeField]
		private SharedString animatorState;

		private bool startedPlaying;

		public override void OnAwake()
		{
			// Inactive children are included; only the first HitBox found is used.
			var hits = transform.GetComponentsInChildren<HitBox>(true);
			if (hits.Length > 0)
				hitbox = hits[0];

			anim = graphics.Value.GetComponent<Animator>();
			flip = transform.GetComponent<Flipper>();
			r2d = GetComponent<UnityEngine.Rigidbody2D>();
		}

		public override void OnStart()
		{
			hitbox.Clear();
			hitbox.hitForce = hitVelocity.Value;
			hitbox.damage = baseDamage.Value;

			var velocity = npcVelocity.Value;
			// The heading's sign mirrors the x launch speed, so npcVelocity (4, 2) with a heading
			// of -1 becomes (-4, 2); y is kept.
			velocity.x = velocity.x * flip.GetHeading();
			r2d.velocity = velocity;

			anim.Play(animatorState.Value, -1, 0f);

			startedPlaying = false;
		}

		public override TaskStatus OnUpdate()
		{
			AnimatorStateInfo state = anim.GetCurrentAnimatorStateInfo(0);

			// Play takes effect on a later animator update, so exit is not tested until the state
			// has been seen once.
			if (!startedPlaying)
			{
				// Wait until the animation enters its state
				if (state.IsName(animatorState.Value))
					startedPlaying = true;

				return TaskStatus.Running;
			}

			// Once playing, if the name changes the movement ends
			if (!state.IsName(animatorState.Value))
				return TaskStatus.Success;

			return TaskStatus.Running;
		}
	}
}

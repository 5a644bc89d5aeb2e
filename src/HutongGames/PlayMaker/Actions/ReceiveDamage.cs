/*
 * Applies damage from an FSM state. It calls Stats.ReceiveDamage on the target with the configured
 * amount, knockback force and the source object's transform, then finishes.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
	[ActionCategory("Stats")]
	[Tooltip("Deal damage to a target")]
	public class ReceiveDamage : FsmStateAction {

		[RequiredField, CheckForComponent(typeof(Stats)), Tooltip("Who will damage be dealt to?")]
		public FsmGameObject target;

		[RequiredField, Tooltip("How much damage to deal?")]
		public FsmInt damage;

		[RequiredField, Tooltip("How much force applied to who was hit?")]
		public FsmVector2 force;

		[RequiredField, Tooltip("Where has the damage been received from?")]
		public FsmGameObject source;

		public override void Reset()
		{
			target = null;
			force = null;
			damage = 1;
			source = null;
		}

		public override void OnEnter()
		{
			var stat = target.Value.GetComponent<Stats>();
			// A target without Stats takes no damage, and the action still finishes.
			if (stat != null) {
				// The source must resolve to a GameObject, because its transform is read here.
				stat.ReceiveDamage(damage.Value, force.Value, source.Value.transform, true, DamageSource.Default);
			}
			Finish();
		}
	}
}

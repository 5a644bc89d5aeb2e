/*
 * Deprecated attack action. On start it resets the first child hit box, loads it with knockback
 * force and damage, launches the NPC with a velocity mirrored to its facing, and restarts the
 * attack animation. OnUpdate then uses the same two-phase wait as AnimationPlay, reporting Success
 * once layer 0 has entered and then left the state.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

namespace BehaviorDesigner.Runtime.Tasks.Advanced.Npc
{
    [TaskCategory("Advanced/Npc")]
    [TaskDescription("DEPRECATED. Do not use.")]
    public class NpcAttack : Action
    {

        private Animator anim;
        private TriggerHitBox hitbox;
        private CharacterAPI npc;

        [SerializeField]
        private Vector2 npcVelocity;

        [SerializeField]
        private Vector2 hitVelocity;

        [SerializeField]
        private int baseDamage = 1;

        [SerializeField]
        private string animatorState;
        private bool startedPlaying;

   

        override public void OnAwake()
        {
            // The true argument includes inactive children, so a hit box that is disabled between
            // attacks is still found; only the first match is kept.
            TriggerHitBox[] foundHitBox = transform.GetComponentsInChildren<TriggerHitBox>(true);

            if (foundHitBox.Length > 0)
            {
                hitbox = foundHitBox[0];
            }
            anim = transform.GetComponent<Animator>();
            npc = transform.GetComponent<CharacterAPI>();
        }


        override public void OnStart()
        {

            hitbox.Clear();
            hitbox.force = hitVelocity;
            hitbox.damage = baseDamage;
            npc.LocalVelocity(npcVelocity);
            // Layer -1 with normalized time 0 restarts the state from its first frame even if it
            // is already playing.
            anim.Play(animatorState, -1, 0);
            startedPlaying = false;

        }

        override public TaskStatus OnUpdate()
        {
            var animInfo = anim.GetCurrentAnimatorStateInfo(0);

            if (!startedPlaying)
            {
                if (animInfo.IsName(animatorState))
                {
                    startedPlaying = true;

                }


                return TaskStatus.Running;

            }


            if (!animInfo.IsName(animatorState))
            {
                return TaskStatus.Success;
            }

            return TaskStatus.Running;


        }



    }
}

/*
 * Starts an interest point's routine. It reads the InterestWaypoint on the shared transform,
 * optionally turns the companion to the facing the waypoint requires, plays the waypoint's
 * animator state and enables its PlayMakerFSM. OnUpdate succeeds at once, so the animation and FSM
 * keep running after the task finishes.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

namespace BehaviorDesigner.Runtime.Tasks.Advanced.Pathfinding
{
    [TaskDescription("Runs animation and corresponding details for the passed interest point")]
    [TaskCategory("Advanced/Pathfinding")]
    public class PlayInterest : Action
    {
        private InterestWaypoint waypointData;
        [SerializeField]
        private SharedTransform interestPoint;

        private Animator anim;
        private CompanionApi character;

        override public void OnAwake()
        {
            anim = transform.GetComponent<Animator>();
            character = transform.GetComponent<CompanionApi>();
        }


        override public void OnStart()
        {


            waypointData = interestPoint.Value.GetComponent<InterestWaypoint>();



            if (waypointData.forceFacingDirection)
            {
                // SetFlip is called only on a mismatch: direction -1 with Right required, or 1
                // with Left required. Any other pair leaves facing as it is.
                int direction = character.Direction();


                if (direction == -1 && waypointData.direction == FacingDirection.Right)
                {
                    character.SetFlip();

                }
                else if (direction == 1 && waypointData.direction == FacingDirection.Left)
                {
                    character.SetFlip();
                }
            }


            anim.Play(waypointData.animatorStateName);
            PlayMakerFSM playmaker = interestPoint.Value.GetComponent<PlayMakerFSM>();

            if (playmaker != null)
            {
                playmaker.enabled = true;
            }


        }



        override public TaskStatus OnUpdate()
        {
            return TaskStatus.Success;

        }
    }
}

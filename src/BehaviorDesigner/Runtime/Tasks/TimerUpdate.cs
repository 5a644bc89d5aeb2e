/*
 * Counts a shared float down by the game time that passes between calls. It keeps the last call's
 * time in prevTime and always succeeds.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
namespace BehaviorDesigner.Runtime.Tasks
{
    [TaskDescription("Update a float value by subtracting the passed time since this task was last called")]
    [TaskCategory("Actions")]
    public class TimerUpdate : Action
    {
        [RequiredField]
        [Tooltip("Currently active float that represents time")]
        [SerializeField]
        private SharedFloat timer;
        private float prevTime;

        override public void OnAwake()
        {
            // prevTime starts at awake, so the first update also subtracts time from before the
            // task first ran: awake at 2s and a first update at 5s removes 3.
            prevTime = Time.time;
        }

        override public TaskStatus OnUpdate()
        {
            timer.Value -= Time.time - prevTime;
            prevTime = Time.time;
            return TaskStatus.Success;
        }
    }
}

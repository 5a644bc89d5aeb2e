/*
 * A Behavior Designer task that sends one named event to every FSM in PlayMaker's static list,
 * then succeeds at once. Its shared name resets to "FsmEvent".
 */
using System.Collections.Generic;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.PlayMaker
{
    [TaskDescription("Broadcasts an event to all PlayMaker FSMs. The task will return success immediately.")]
    [HelpURL("http://www.opsive.com/assets/BehaviorDesigner/documentation.php?id=67")]
    [TaskIcon("PlayMakerIcon.png")]
    [TaskCategory("PlayMaker")]
    public class BroadcastEvent : Action
    {
        [Tooltip("The name of the event to broadcast to the all of the PlayMaker FSMs")]
        public SharedString eventName;

        public override TaskStatus OnUpdate()
        {
            List<PlayMakerFSM> fsmList = PlayMakerFSM.FsmList;
            // Events go out only when the list exists and the name passes the empty-string check.
            // Either way the task returns Success, so it never waits or fails.
            if (fsmList != null && !eventName.Equals(string.Empty))
            {
                for (int i = 0; i < fsmList.Count; ++i)
                {
                    fsmList[i].SendEvent(eventName.Value);
                }
            }
            return TaskStatus.Success;
        }

        // reset the public variables
        public override void OnReset()
        {
            eventName = "FsmEvent";
        }
    }
}

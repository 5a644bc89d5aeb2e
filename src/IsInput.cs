/*
 * Succeeds only on the frame that player 0 first presses the named Rewired button, through
 * GetButtonDown; holding the button gives Failure on later ticks.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Rewired;

public class IsInput : Conditional
{
    [SerializeField]
    private string buttonName;
    private Player p;

    override public void OnAwake()
    {
        p = ReInput.players.GetPlayer(0);
    }

    override public TaskStatus OnUpdate()
    {
        if( p.GetButtonDown(buttonName))
        {
            return TaskStatus.Success;
        }

        return TaskStatus.Failure;
    }
}

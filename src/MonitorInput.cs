/*
 * Shows an interaction prompt while the Player-tagged object is within distance of this one, and
 * succeeds when player 0 presses Interact while the prompt is visible; otherwise it stays Running.
 * The player object is looked up on each start. The on flag tracks the prompt's visibility across
 * updates.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Rewired;
public class MonitorInput : Action
{
    private InteractKey icon;
    private GameObject target;

    [SerializeField]
    private float distance = 2f;

    private bool on;
    Player p;
    override public void OnAwake()
    {
        p = ReInput.players.GetPlayer(0);

        icon = transform.GetComponentInChildren<InteractKey>();
        if (!icon)
        {
            Debug.LogError("Icon required for MonitorInput");
        }
    }

    override public void OnStart()
    {
        target = GameObject.FindGameObjectWithTag("Player");
    }

    override public TaskStatus OnUpdate()
    {
        float currDistance = Vector3.Distance(transform.position, target.transform.position);

        // Both comparisons are strict, so a distance exactly equal to the limit changes nothing
        // and keeps the current state.
        if(!on && currDistance  < distance)
        {
            icon.OnShow();
            on = true;
        }
        else if( on && currDistance > distance)
        {
            icon.OnHide();
            on = false;
        }

        if(on && p.GetButtonDown("Interact"))
        {
            // The prompt is hidden, so a later run shows it again in range.
            icon.OnHide();
            on = false;
            return TaskStatus.Success;
        }

        return TaskStatus.Running;
    }
}

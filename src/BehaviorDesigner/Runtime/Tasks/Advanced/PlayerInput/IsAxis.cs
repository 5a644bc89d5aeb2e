/*
 * Condition that reads player 0's Horizontal or Vertical axis through Rewired on each tick and can
 * take its absolute value first. It compares the result with a shared threshold and returns
 * Success when the chosen comparison holds, Failure otherwise. The player is resolved once at
 * awake.
 */
using UnityEngine;
using Rewired;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime.Tasks.Advanced.PlayerInput
{
    /// <summary>
    /// The enum names act as operators on the axis value: GreaterThan tests &gt;=, LessThan tests
    /// &lt;=, and EqualTo tests exact equality.
    /// </summary>
    [TaskDescription("Detect specific input thresholds for an axis input")]
    [TaskCategory("Advanced/Player Input")]
    public class IsAxis : Conditional
    {
        [Tooltip("Monitor the x or y axis value")]
        [SerializeField] InputAxis axis;
        
        [SerializeField]
        [Tooltip("Value from 0 - 1 for detecting a specific input number")]
        private SharedFloat inputThreshold;
        [SerializeField]
        [Tooltip("Comparison operator to determine if the comparison is a success")]
        private FloatComparison comparison;

        [Tooltip("Change the detected input value to a positive number")]
        [SerializeField]
        private SharedBool forceAbsolute;

        /// <summary>
        /// Held as a field only between the read and the comparison; it is overwritten on every
        /// update.
        /// </summary>
        private float axisVal;
        private Rewired.Player p;
        public override void OnAwake()
        {
            p = ReInput.players.GetPlayer(0);
        }

        override public TaskStatus OnUpdate()
        {
            // Any axis value other than Horizontal reads Vertical.
            if(axis == InputAxis.Horizontal)
            {
                axisVal = p.GetAxis("Horizontal");
            }
            else
            {
                axisVal = p.GetAxis("Vertical");
            }

            // Example: an axis value of -0.8 with forceAbsolute becomes 0.8, which passes
            // GreaterThan against a 0.5 threshold. Without it, that check fails and LessThan would
            // pass.
            if(forceAbsolute.Value) { axisVal = Mathf.Abs(axisVal); }
            
            if(comparison == FloatComparison.GreaterThan)
            {
                if (axisVal >= inputThreshold.Value)
                {
                    return TaskStatus.Success;
                }
            }
            else if(comparison == FloatComparison.LessThan)
            {
                if (axisVal <= inputThreshold.Value)
                {
                    return TaskStatus.Success;
                }
            }
            else if(axisVal == inputThreshold.Value)
            {
                return TaskStatus.Success;
            }
            return TaskStatus.Failure;
        }
    }
}

/*
 * Behavior tree action that plays an Animator state and stays Running until that state has been
 * entered and then left. The state name comes from a shared variable, which falls back to the
 * serialized name at awake. The Animator is looked up on each start, so the target can change
 * between runs.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;

public class AnimationPlay : Action
{
    [SerializeField]
    [Tooltip("Animator component GameObject, defaults to self")]
    private SharedGameObject targetGameObject;
    [SerializeField]
    private string animatorStateName;

    [SerializeField]
    private SharedString stateName;
    


    private Animator anim;
    private bool startedPlaying;

    //Set initial state name var if one was not set
    override public void OnAwake()
    {
        if (stateName.Value == null)
        {
            stateName.Value = animatorStateName;
        }
    }

    override public void OnStart()
    {
        anim = GetDefaultGameObject(targetGameObject.Value).GetComponent<Animator>();
        anim.Play(stateName.Value);
        startedPlaying = false;
    }

    override public TaskStatus OnUpdate()
    {
        var animInfo = anim.GetCurrentAnimatorStateInfo(0);

        // Play takes effect on a later frame, so this first phase waits for layer 0 to report the
        // state; checking for its absence straight away would succeed at once.
        if (!startedPlaying)
        {
            if (animInfo.IsName(stateName.Value))
            {
                startedPlaying = true;

            }


            return TaskStatus.Running;

        }


        if (!animInfo.IsName(stateName.Value))
        {
            return TaskStatus.Success;
        }

        return TaskStatus.Running;


    }
}

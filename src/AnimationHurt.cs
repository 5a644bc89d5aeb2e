using BehaviorDesigner.Runtime;
using UnityEngine;

using BehaviorDesigner.Runtime.Tasks;

public class AnimationHurt : Action
{
    // An optional name to identify the AnimatorState to check for
    [SerializeField]
    private string animatorStateName;

    // Animator cache
    private Animator anim;

    // Has the state been played yet?
    private bool startedPlaying;

	[SerializeField]
	SharedInt prevHealth;
	Stats stats;

    public override void OnAwake()
    {
        anim = transform.GetComponent<Animator>();
		stats = transform.GetComponent<Stats>();
    }

    public override void OnStart()
    {
        StartAnimation();
    }

    // Animate for as long as the animator state and the name are the same
    public override TaskStatus OnUpdate()
    {
        // Wait until the animation enters its state
        AnimatorStateInfo state = anim.GetCurrentAnimatorStateInfo(0);
        if (!startedPlaying)
        {
            // Holds Running until the animator reports the hurt state, since Play takes effect on
            // a later frame.
            if (state.IsName(animatorStateName))
               startedPlaying = true;

            return TaskStatus.Running;
        }

		//Done playing
        if (!state.IsName(animatorStateName))
        {
            return TaskStatus.Success;
		}

		// Any change from the recorded health ends the hurt early so a new hit can restart it.
		if (prevHealth.Value != stats.health)
		{
			return TaskStatus.Success;
		}

        return TaskStatus.Running;
    }

    // Plays the animation
    private void StartAnimation()
    {
        // Layer -1 and time 0 restart the clip from the beginning on each start.
        anim.Play(animatorStateName, -1, 0f);
        startedPlaying = false;
    }
}

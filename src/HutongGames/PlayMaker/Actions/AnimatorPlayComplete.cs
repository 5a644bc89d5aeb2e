/*
 * Plays a named Animator state, then waits until that state has been entered and left again before
 * sending sendEvent and finishing. OnEnter finds the Animator and starts playback. OnUpdate uses
 * startedPlaying to tell the frames before the switch to the new state from the frames after it
 * ends.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions 
{
	[ActionCategory("Animator")]
	[Tooltip("Plays an animation off the animator until its completion. Fires an event as a followup.")]
	public class AnimatorPlayComplete : FsmStateAction
	{
		[CheckForComponent(typeof(Animator))]
		[Tooltip("The target. An Animator component and a PlayMakerAnimatorProxy component are required")]
		[RequiredField]
		public FsmOwnerDefault gameObject;
		
		[Tooltip("The name of the state that will be played.")]
		public FsmString stateName;
		
		[Tooltip("The layer where the state is.")]
		public FsmInt layer;
		
		[Tooltip("The normalized time at which the state will play")]
		public FsmFloat normalizedTime;
		
		[Tooltip("Where to send the event.")]
		public FsmEventTarget eventTarget;
		
		[RequiredField]
		[Tooltip("The event to send. NOTE: Events must be marked Global to send between FSMs.")]
		public FsmEvent sendEvent;
		
		private Animator _animator;   
		private bool startedPlaying = false; 
		
		public override void Reset()
		{
			gameObject = null;
			stateName = null;
			layer = new FsmInt { UseVariable = true};
			normalizedTime = new FsmFloat { UseVariable = true};
		}
		public override void OnEnter()
		{
			var go = Fsm.GetOwnerDefaultTarget(gameObject);
			if (go == null) 
			{
				Finish ();
				Debug.LogWarning("GameObject is missing");
				return;
			}		
			
			_animator = go.GetComponent<Animator>();
			if (_animator == null)
			{ 
				Finish();
				Debug.LogWarning("Animator component is missing");
				return;		
			}	
			
			// Unset inputs become Animator.Play's default arguments: -1 for the layer and negative
			// infinity for the normalized time.
			int _layer = layer.IsNone ? -1 : layer.Value;
			float _normalizedTime = normalizedTime.IsNone ? Mathf.NegativeInfinity : normalizedTime.Value;
			
			// Cleared on every entry because the action instance is reused. A true left over from
			// the last run would fire the event on the first frame, while the state is not yet
			// current.
			startedPlaying = false;
			_animator.Play(stateName.Value, _layer, _normalizedTime);		
		}  
		public override void OnUpdate()
		{
			// The layer played is watched; an unset layer plays and is watched on layer 0.
			var stateInfo = _animator.GetCurrentAnimatorStateInfo(layer.IsNone ? 0 : layer.Value);
			
			// Play takes effect on a later frame, so the current state may still be the previous
			// one. Waiting for the name first stops that old state from being read as finished.
			if (!startedPlaying)
			{
				if(stateInfo.IsName(stateName.Value))
				{
					startedPlaying = true;
				}
				return;
			}	
			
			// Fires as soon as the named state is no longer the current state on the watched
			// layer.
			if(!stateInfo.IsName(stateName.Value))
			{
				Fsm.Event(eventTarget, sendEvent);
				Finish();
			}
			
		}
	}
}

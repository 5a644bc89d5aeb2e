// Stand-in for PlayMaker's FsmState: a named state of an FSM, its actions (run in order) and its
// transitions (event name -> state name).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	[Serializable]
	public class FsmState
	{
		[SerializeField] string name;
		[SerializeField] internal List<FsmStateAction> actions = new List<FsmStateAction>();
		[SerializeField] List<FsmTransition> transitions = new List<FsmTransition>();
		[NonSerialized] Fsm fsm;

		public FsmState(string name)
		{
			this.name = name;
		}

		public string Name {
			get { return name; }
		}

		public Fsm Fsm {
			get { return fsm; }
		}

		// Host-facing layout: on eventName the FSM goes to the state named toState.
		public FsmState AddTransition(string eventName, string toState)
		{
			transitions.Add(new FsmTransition { eventName = eventName, toState = toState });
			return this;
		}

		internal void AddAction(FsmStateAction action)
		{
			action.CreateMissingFields();
			actions.Add(action);
			action.Init(this);
		}

		internal void Init(Fsm fsm)
		{
			this.fsm = fsm;
			foreach (FsmStateAction action in actions) {
				action.Init(this);
			}
		}

		internal string TransitionTarget(string eventName)
		{
			return FsmTransition.Find(transitions, eventName);
		}

		// OnEnter of each action in order, until one moves the FSM on.
		internal void Enter()
		{
			foreach (FsmStateAction action in actions) {
				action.finished = false;
			}
			foreach (FsmStateAction action in actions) {
				action.OnEnter();
				if (fsm.HasLeft(this)) {
					return;
				}
			}
			SendFinishedIfDone();
		}

		// OnUpdate of each unfinished action in order, until one moves the FSM on.
		internal void Update()
		{
			if (AllFinished()) {
				return;
			}
			foreach (FsmStateAction action in actions) {
				if (!action.finished) {
					action.OnUpdate();
					if (fsm.HasLeft(this)) {
						return;
					}
				}
			}
			SendFinishedIfDone();
		}

		internal void Trigger2D(Trigger2DType type, Collider2D other)
		{
			foreach (FsmStateAction action in actions) {
				action.DoTrigger2D(type, other);
			}
		}

		void SendFinishedIfDone()
		{
			if (AllFinished()) {
				fsm.Event(FsmEvent.Finished);
			}
		}

		bool AllFinished()
		{
			return actions.TrueForAll(a => a.finished);
		}
	}

	[Serializable]
	internal class FsmTransition
	{
		public string eventName;
		public string toState;

		internal static string Find(List<FsmTransition> transitions, string eventName)
		{
			FsmTransition found = transitions.Find(t => t.eventName == eventName);
			return found != null ? found.toState : null;
		}
	}
}

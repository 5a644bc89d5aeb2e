// Stand-in for PlayMaker's Fsm: a state machine laid out by the host (AddState, transitions,
// variables), started at its first state. Entering a state runs its actions' OnEnter, Update their
// OnUpdate; an event with a transition from the active state ends the running
// action loop of the state when the current action returns, and the target state is entered
// at once; when all actions of a state have finished, FINISHED is sent.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	[Serializable]
	public class Fsm
	{
		// More transitions than this in one go is an endless loop of states.
		const int MaxLoopCount = 1000;

		[SerializeField] string name = "FSM";
		[SerializeField] string startState;
		[SerializeField] List<FsmState> states = new List<FsmState>();
		[SerializeField] FsmVariables variables = new FsmVariables();

		[NonSerialized] internal MonoBehaviour owner;
		[NonSerialized] FsmState activeState;
		[NonSerialized] FsmState nextState;
		[NonSerialized] bool running;
		[NonSerialized] bool started;

		public string Name {
			get { return name; }
			set { name = value; }
		}

		public FsmVariables Variables {
			get { return variables; }
		}

		public GameObject GameObject {
			get { return owner.gameObject; }
		}

		public string ActiveStateName {
			get { return activeState != null ? activeState.Name : ""; }
		}

		internal bool Started {
			get { return started; }
		}

		internal bool Running {
			get { return activeState != null; }
		}

		// Host-facing layout: a state with its actions, in order; the first state added is the
		// start state.
		public FsmState AddState(string stateName, params FsmStateAction[] actions)
		{
			FsmState state = new FsmState(stateName);
			state.Init(this);
			foreach (FsmStateAction action in actions) {
				state.AddAction(action);
			}
			states.Add(state);
			if (states.Count == 1) {
				startState = stateName;
			}
			return state;
		}


		// Binds the states and actions to this FSM.
		internal void Init(MonoBehaviour owner)
		{
			this.owner = owner;
			foreach (FsmState state in states) {
				state.Init(this);
			}
		}

		internal void Start()
		{
			started = true;
			GoTo(states.Find(s => s.Name == startState));
		}

		internal void Stop()
		{
			activeState = null;
			nextState = null;
		}

		internal void Update()
		{
			if (activeState == null) {
				return;
			}
			running = true;
			try {
				activeState.Update();
			} finally {
				running = false;
			}
			EnterNextStates();
		}

		internal bool HasLeft(FsmState state)
		{
			return activeState != state || nextState != null;
		}

		// A 2D trigger of the owner: the active state's actions hear it, then its system event is
		// sent; the first event wins.
		internal void Trigger2D(Trigger2DType type, Collider2D other, string systemEvent)
		{
			if (activeState == null) {
				return;
			}
			running = true;
			try {
				activeState.Trigger2D(type, other);
				Event(systemEvent);
			} finally {
				running = false;
			}
			EnterNextStates();
		}

		public void Event(FsmEvent fsmEvent)
		{
			if (fsmEvent != null) {
				Event(fsmEvent.Name);
			}
		}

		// An event the active state has no transition for (or sent while the FSM is stopped) is
		// ignored; the first event of an action loop wins.
		public void Event(string eventName)
		{
			if (activeState == null || nextState != null) {
				return;
			}
			string target = activeState.TransitionTarget(eventName);
			if (target != null) {
				GoTo(states.Find(s => s.Name == target));
			}
		}

		public void Event(FsmEventTarget eventTarget, FsmEvent fsmEvent)
		{
			switch (eventTarget.target) {
			case FsmEventTarget.EventTarget.Self:
				Event(fsmEvent);
				break;
			case FsmEventTarget.EventTarget.GameObject:
				GameObject go = GetOwnerDefaultTarget(eventTarget.gameObject);
				if (go != null) {
					foreach (PlayMakerFSM fsm in go.GetComponents<PlayMakerFSM>()) {
						fsm.Fsm.Event(fsmEvent);
					}
				}
				break;
			case FsmEventTarget.EventTarget.BroadcastAll:
				foreach (PlayMakerFSM fsm in PlayMakerFSM.FsmList) {
					fsm.Fsm.Event(fsmEvent);
				}
				break;
			}
		}

		public GameObject GetOwnerDefaultTarget(FsmOwnerDefault ownerDefault)
		{
			return ownerDefault.OwnerOption == OwnerDefaultOption.UseOwner ? GameObject : ownerDefault.GameObject.Value;
		}

		public FsmGameObject GetFsmGameObject(string varName)
		{
			return variables.GetFsmGameObject(varName);
		}

		void GoTo(FsmState state)
		{
			nextState = state;
			if (!running) {
				EnterNextStates();
			}
		}

		// Enters states while their actions move the FSM on.
		void EnterNextStates()
		{
			running = true;
			try {
				for (int count = 0; nextState != null; count++) {
					if (count == MaxLoopCount) {
						Debug.LogError(GameObject.name + " : " + name + " : Loop count exceeded " + MaxLoopCount + " at state " + nextState.Name);
						nextState = null;
						break;
					}
					activeState = nextState;
					nextState = null;
					activeState.Enter();
				}
			} finally {
				running = false;
			}
		}
	}
}

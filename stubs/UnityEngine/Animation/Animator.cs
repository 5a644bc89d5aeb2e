// Stand-in for Unity's UnityEngine.Animator: parameters by name and the current state of a
// controller that the host builds; each frame the state takes the first of its transitions whose
// condition holds, its time advances (by real frame time in UnscaledTime mode, so it runs at time
// scale 0), its animation events are sent as messages, and at its end the state moves to the one
// that follows. No curves: nothing is animated.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		RuntimeAnimatorController m_Controller;
		public AnimatorUpdateMode updateMode;

		[NonSerialized] bool initialized;
		[NonSerialized] Dictionary<string, object> parameters;
		[NonSerialized] RuntimeAnimatorController.State current;
		[NonSerialized] float time;
		[NonSerialized] bool endSent;
		// Counts state changes, so that a step stops when an event's receiver plays another state.
		[NonSerialized] int changes;

		// Setting a controller starts it over: its default state and parameter values.
		public RuntimeAnimatorController runtimeAnimatorController {
			get { return m_Controller; }
			set {
				m_Controller = value;
				initialized = false;
			}
		}

		void Init()
		{
			if (initialized) {
				return;
			}
			initialized = true;
			parameters = new Dictionary<string, object>();
			Enter(null, 0f);
			if (m_Controller != null) {
				foreach (KeyValuePair<string, object> p in m_Controller.parameters) {
					parameters[p.Key] = p.Value;
				}
				if (m_Controller.states.Count > 0) {
					Enter(m_Controller.states[0], 0f);
				}
			}
		}

		public void SetBool(string name, bool value)
		{
			Init();
			parameters[name] = value;
		}

		public bool GetBool(string name)
		{
			Init();
			object value;
			return parameters.TryGetValue(name, out value) && value is bool && (bool)value;
		}

		public void SetFloat(string name, float value)
		{
			Init();
			parameters[name] = value;
		}

		public float GetFloat(string name)
		{
			Init();
			object value;
			return parameters.TryGetValue(name, out value) && value is float ? (float)value : 0f;
		}

		// The controller's only layer stands for any layer. With no time given, a state that is
		// already playing goes on; another one starts at its beginning.
		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
		{
			Init();
			if (m_Controller == null) {
				return;
			}
			RuntimeAnimatorController.State state = m_Controller.Find(stateName);
			if (state == null) {
				Debug.LogWarning("Animator.GotoState: State could not be found: " + stateName);
				return;
			}
			if (float.IsNegativeInfinity(normalizedTime)) {
				if (state == current) {
					return;
				}
				normalizedTime = 0f;
			}
			Enter(state, normalizedTime * state.length);
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			Init();
			return new AnimatorStateInfo(current);
		}

		internal static void UpdateAll(float deltaTime, float unscaledDeltaTime)
		{
			List<Animator> animators = new List<Animator>();
			foreach (GameObject go in Scene.AllGameObjects(false)) {
				foreach (Component c in go.components) {
					Animator animator = c as Animator;
					if (animator != null) {
						animators.Add(animator);
					}
				}
			}
			foreach (Animator animator in animators) {
				if (animator.isActiveAndEnabled && !animator.destroyed) {
					animator.Advance(animator.updateMode == AnimatorUpdateMode.UnscaledTime ? unscaledDeltaTime : deltaTime);
				}
			}
		}

		// Sends the events met in this step: those from the state's time up to the new time, and
		// those at its end once, in the step that reaches the end.
		void Advance(float deltaTime)
		{
			Init();
			if (current != null) {
				foreach (RuntimeAnimatorController.Transition t in current.transitions) {
					object value;
					if (parameters.TryGetValue(t.parameter, out value) && value is bool && (bool)value == t.value) {
						Enter(m_Controller.Find(t.to), 0f);
						break;
					}
				}
			}
			float remaining = deltaTime;
			for (int guard = 0; current != null && guard < 1000; guard++) {
				RuntimeAnimatorController.State state = current;
				float end = state.length;
				float from = time;
				float to = Mathf.Min(from + remaining, end);
				bool reachesEnd = from + remaining >= end && !endSent;
				remaining = from + remaining - to;
				time = to;
				int before = changes;
				foreach (RuntimeAnimatorController.Event e in state.events) {
					if ((e.time >= from && e.time < to) || (reachesEnd && e.time >= end)) {
						Messages.Send(gameObject, e.functionName, null, false, SendMessageOptions.DontRequireReceiver);
						if (changes != before || destroyed || !isActiveAndEnabled) {
							return;
						}
					}
				}
				if (!reachesEnd) {
					return;
				}
				endSent = true;
				if (state.next == null) {
					return;
				}
				RuntimeAnimatorController.State next = m_Controller.Find(state.next);
				if (next == null) {
					Debug.LogWarning("Animator: the state that follows " + state.name + " could not be found: " + state.next);
					return;
				}
				Enter(next, 0f);
				if (remaining <= 0f && next.length > 0f) {
					return;
				}
			}
		}

		void Enter(RuntimeAnimatorController.State state, float stateTime)
		{
			current = state;
			time = stateTime;
			endSent = false;
			changes++;
		}
	}

	public enum AnimatorUpdateMode
	{
		Normal,
		UnscaledTime = 2
	}

	public struct AnimatorStateInfo
	{
		RuntimeAnimatorController.State state;

		internal AnimatorStateInfo(RuntimeAnimatorController.State state)
		{
			this.state = state;
		}

		// The state's name, or its path in the base layer ("Base Layer.Idle").
		public bool IsName(string name)
		{
			return state != null && (name == state.name || name == "Base Layer." + state.name);
		}
	}
}

// Stand-in for Unity's UnityEngine.RuntimeAnimatorController: in Unity an asset made in the
// editor; here the host builds it in code. Its states have a length in seconds, animation events
// and the name of the state that follows at the end (none: the state holds at its end; its own
// name: it loops), and transitions to other states when a bool parameter has a value. The first
// state added is the default one. Parameters may have start values.
using System.Collections.Generic;

namespace UnityEngine
{
	public class RuntimeAnimatorController : Object
	{
		internal List<State> states = new List<State>();
		internal Dictionary<string, object> parameters = new Dictionary<string, object>();

		public State AddState(string name, float length, string next = null)
		{
			State state = new State();
			state.name = name;
			state.length = length;
			state.next = next;
			states.Add(state);
			return state;
		}

		public void AddParameter(string name, bool value)
		{
			parameters[name] = value;
		}

		public void AddParameter(string name, float value)
		{
			parameters[name] = value;
		}

		// By name or by path in the base layer ("Base Layer.Idle").
		internal State Find(string name)
		{
			foreach (State state in states) {
				if (state.name == name || "Base Layer." + state.name == name) {
					return state;
				}
			}
			return null;
		}

		public class State
		{
			public string name;
			public float length;
			public string next;
			internal List<Event> events = new List<Event>();
			internal List<Transition> transitions = new List<Transition>();

			// The method of that name on the animator's object is called at that time of the state.
			public State AddEvent(float time, string functionName)
			{
				events.Add(new Event { time = time, functionName = functionName });
				return this;
			}

			// Leaves this state for that one, at its start, while the parameter has that value.
			public State AddTransition(string to, string parameter, bool value)
			{
				transitions.Add(new Transition { to = to, parameter = parameter, value = value });
				return this;
			}
		}

		internal class Transition
		{
			public string to;
			public string parameter;
			public bool value;
		}

		internal class Event
		{
			public float time;
			public string functionName;
		}
	}
}
